// Stand-in for Unity's built-in components and assets (audio, particles, Animator, camera, canvas, collider,
// materials, textures). No renderer or audio device: they keep the state the game sets and reads. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Avatar : Object { }
    public class Sprite : Object { }
    public class Light : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false once a non-looping clip
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        // An effect stops after its duration (asset data; 1 s of game time here).
        float stopAt = float.NegativeInfinity;
        public bool isStopped { get { return Time.time >= stopAt; } }
        public void Play() { stopAt = Time.time + 1; }
    }

    /// <summary>A sphere trigger: the player loop sends OnTriggerEnter when two come within their radii.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float fieldOfView = 60;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>
    /// Keeps parameters, layer weights and a state per layer whose normalizedTime grows by 1 per second. Which
    /// trigger leads to which state, and which method a clip's end calls, are asset data that the host adds by the
    /// name of the animator's GameObject.
    /// </summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();
        static readonly Dictionary<(string, string), string> events = new Dictionary<(string, string), string>();
        static readonly Dictionary<(string, string), string> exits = new Dictionary<(string, string), string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        readonly HashSet<int> ended = new HashSet<int>();
        public Avatar avatar;
        public float speed = 1;

        static Animator() { Player.AfterFrame += Tick; }

        public static void AddTransition(string objectName, string trigger, string state) { transitions[(objectName, trigger)] = state; }
        public static void AddEvent(string objectName, string state, string method) { events[(objectName, state)] = method; }
        /// <summary>Asset data: when the state's clip ends, the animator goes on to the next state.</summary>
        public static void AddExit(string objectName, string state, string next) { exits[(objectName, state)] = next; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue((gameObject.name, name), out var state)) Play(state, 0, 0);
            else parameters[name] = true;
        }
        public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
        public void Play(string state, int layer, float normalizedTime)
        {
            states[layer] = new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
            ended.Remove(layer);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return states.TryGetValue(layer, out var s) ? s : default; }

        static void Tick(float deltaTime)
        {
            foreach (var a in Player.objects.SelectMany(o => o.components.OfType<Animator>()).ToList())
            {
                if (!a.isActiveAndEnabled) continue;
                foreach (var layer in a.states.Keys.ToList())
                {
                    var s = a.states[layer];
                    s.normalizedTime += deltaTime * a.speed;
                    a.states[layer] = s;
                    if (s.normalizedTime >= 1 && a.ended.Add(layer) && events.TryGetValue((a.gameObject.name, s.state), out var method))
                        a.gameObject.SendMessage(method);
                    if (s.normalizedTime >= 1 && exits.TryGetValue((a.gameObject.name, s.state), out var next)) a.Play(next, layer, 0);
                }
            }
        }
    }

    public class Material : Object
    {
        public Color color;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetTextureOffset(string name, Vector2 offset) { properties[name + "_ST"] = offset; }
        public void SetTexture(string name, Texture texture) { properties[name] = texture; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGBA32 }

    /// <summary>Keeps real pixels; EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D() : this(1, 1, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color[width * height];
        }

        /// <summary>No renderer here: the screen reads as blank (black) pixels.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
        }

        /// <summary>
        /// Empty: pixels live only in the array, while Unity's Apply uploads the texture's changes
        /// to the GPU.
        /// </summary>
        public void Apply() { }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }

        public Color GetPixelBilinear(float u, float v)
        {
            // Returns the nearest pixel without filtering, unlike Unity, which blends the
            // surrounding pixels.
            int x = Math.Clamp((int)(u * width), 0, width - 1), y = Math.Clamp((int)(v * height), 0, height - 1);
            return pixels[y * width + x];
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    foreach (var f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Math.Clamp((int)(f * 255 + 0.5f), 0, 255));
                }
            }
            var zipped = new MemoryStream();
            using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", zipped.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static readonly uint[] crcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in data) c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFF;
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var b = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            png.Write(b);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(body);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(b, Crc(body));
            png.Write(b);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer: writes a blank PNG of the screen's size into the data folder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false).EncodeToPNG());
        }
    }

    /// <summary>
    /// Load here never returns null and always gives a Texture2D, unlike Unity, which returns null
    /// for a path with no asset and gives the asset's own type.
    /// </summary>
    public static class Resources
    {
        /// <summary>No asset files ship with the scripts: every asset loads as a blank placeholder.</summary>
        public static Object Load(string path) { return new Texture2D { name = path }; }
        public static void UnloadUnusedAssets() { }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam and the rectangle's rotation, scale and pivot, subtracting positions
            // only, and always returns true; Unity returns false when the point does not hit the
            // rectangle's plane.
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}
