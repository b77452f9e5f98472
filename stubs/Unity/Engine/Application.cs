// Stand-in for Unity's application services: Application, scenes, PlayerPrefs (kept in a file in the data folder),
// Debug, settings and screen statics, yield instructions. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>The data folder: setting GAME_DATA, default ./PlayerData.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "PlayerData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>Setting GAME_LANGUAGE (Chinese or English), default Chinese.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.Chinese; }
        }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
    }

    /// <summary>A scene load that switches at the end of the frame once allowSceneActivation is true.</summary>
    public class AsyncOperation
    {
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal int scene = -1;
        bool _allow = true;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation
        {
            get { return _allow; }
            set { _allow = value; }
        }

        internal static AsyncOperation Load(int index)
        {
            var op = new AsyncOperation { scene = index };
            loading.Add(op);
            return op;
        }

        internal static int Next()
        {
            // Returns the first load whose activation is allowed, skipping any that are held back;
            // in Unity, a load with allowSceneActivation false also holds back the loads queued
            // after it.
            foreach (var op in loading) if (op._allow) return op.scene;
            return -1;
        }

        internal static void SceneLoaded(int index)
        {
            foreach (var op in loading) if (op.scene == index && op._allow) op.isDone = true;
            loading.RemoveAll(op => op.isDone);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string file;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || file != path)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static bool Has(string key) { return Values.ContainsKey(key); }
        internal static string Get(string key) { return Values.TryGetValue(key, out var v) ? v.ToString() : null; }
        internal static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every Set rewrites the file at once, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or application quit.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public interface ILogger { bool logEnabled { get; set; } }

    public static class Debug
    {
        sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static Color fogColor { get; set; }
        public static bool fog { get; set; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class SystemInfo
    {
        /// <summary>Setting GAME_DEVICE, default the machine's name.</summary>
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE") ?? Environment.MachineName; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, where width and height follow the actual window or
        /// display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Player.sceneIndex, name = Player.sceneName }; }
        public static void LoadScene(int index) { Player.pendingScene = index; }
        public static AsyncOperation LoadSceneAsync(int index) { return AsyncOperation.Load(index); }
    }
}
