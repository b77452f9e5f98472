// Stand-in for the Unity player's frame loop: scenes by build index, Awake/Start/Update/FixedUpdate, coroutines,
// Invoke, destroys, triggers, and the serialized fields a scene would have set (blank placeholders). The host
// registers the scenes and drives the frames. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour b, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<MonoBehaviour> awaiting = new List<MonoBehaviour>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool building;
        internal static int sceneIndex = -1, pendingScene = -1;
        internal static string sceneName = "";
        internal static float fixedTime;
        /// <summary>Runs after the frame's coroutines with the scaled frame time (tweens, animators).</summary>
        public static event Action<float> AfterFrame;
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

        public static void LoadScene(int index)
        {
            foreach (var root in objects.Where(o => o.transform._parent == null && !Kept(o)).ToList()) DestroyNow(root);
            sceneIndex = index;
            sceneName = scenes[index].name;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var b in awaiting.ToList()) b.ActiveChanged(false);
            awaiting.Clear();
        }

        static bool Kept(GameObject root)
        {
            return root.kept || root.placeholderOwner != null && !root.placeholderOwner.destroyed && Kept(root.placeholderOwner.transform.root.gameObject);
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        public static void Wait(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
        }

        internal static GameObject FindObject(string name) { return objects.FirstOrDefault(o => o.name == name && !o.destroyed); }

        /// <summary>Runs an action after that many seconds of unscaled game time (a stand-in's own delay).</summary>
        internal static void After(float seconds, Action action) { later.Add((Time.realtimeSinceStartup + seconds, action)); }
        static readonly List<(float at, Action action)> later = new List<(float, Action)>();

        public static Component Find(Type type)
        {
            // Unity's FindObjectOfType skips inactive objects by default; this falls back to an
            // inactive one when no active one exists.
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy)
                ?? objects.Where(o => !o.destroyed).SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public static void Frame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            // Each frame lasts a fixed 1/60 s and the real-time clock advances by the same step,
            // whereas Unity measures elapsed wall time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.frameCount++;
            var live = behaviours.ToList();
            // FixedUpdate can reach a behaviour before its Start, whereas Unity runs Start before
            // the first FixedUpdate.
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                foreach (var b in live) if (b.isActiveAndEnabled) b.Message("FixedUpdate");
            foreach (var b in live)
            {
                if (!b.isActiveAndEnabled || b.started) continue;
                b.started = true;
                b.Message("Start");
            }
            // No LateUpdate is ever sent, unlike Unity, which calls it after Update each frame.
            foreach (var b in live) if (b.isActiveAndEnabled && b.started) b.Message("Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.b.destroyed) continue;
                if (inv.repeat >= 0) invokes.Add((inv.b, inv.method, inv.at + Math.Max(inv.repeat, FrameTime), inv.repeat));
                if (inv.b.isActiveAndEnabled) inv.b.Message(inv.method);
            }
            foreach (var l in later.Where(l => l.at <= Time.realtimeSinceStartup).ToList()) { later.Remove(l); l.action(); }
            foreach (var c in coroutines.ToList()) if (!(c.waiting is WaitForEndOfFrame) && c.frame != Time.frameCount && Ready(c)) Step(c);
            AfterFrame?.Invoke(Time.deltaTime);
            Triggers();
            foreach (var c in coroutines.ToList()) if (c.waiting is WaitForEndOfFrame) Step(c);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingScene < 0) pendingScene = AsyncOperation.Next();
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                LoadScene(next);
                AsyncOperation.SceneLoaded(next);
            }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go, bool children = true)
        {
            var list = go.components.OfType<MonoBehaviour>().ToList();
            if (children) foreach (var t in go.transform.children.ToList()) list.AddRange(Behaviours(t.gameObject));
            return list;
        }

        internal static void Added(MonoBehaviour b)
        {
            Fill(b);
            behaviours.Add(b);
            if (building) awaiting.Add(b);
            else b.ActiveChanged(false);
        }

        internal static void Report(Exception e) { Console.Error.WriteLine(e); }

        #region Coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waiting)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            if (c.owner.destroyed) { Finish(c); return; }
            c.frame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); Finish(c); return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.waiting = y;
                if (Ready(c) && (y is AsyncOperation || y is WWW || y is Coroutine)) continue;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        internal static void Schedule(MonoBehaviour b, string method, float time, float repeat) { invokes.Add((b, method, Time.time + time, repeat)); }
        #endregion

        #region Destroy and Instantiate
        internal static void Destroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    bool was = b.isActiveAndEnabled;
                    if (was) b.Message("OnDisable");
                    if (b.awoken) b.Message("OnDestroy");
                    StopCoroutines(b);
                    behaviours.Remove(b);
                }
                c.destroyed = true;
                // Destroying a Transform directly marks it destroyed yet leaves it in place; Unity
                // refuses to destroy a Transform and logs an error.
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (T)Copy(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in Fields(pair.Value.GetType()))
                    if (f.GetValue(pair.Value) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(pair.Value, mapped);
            if (parent == null)
            {
                copy.transform.localPosition = source.transform.position;
                copy.transform.localEulerAngles = source.transform.eulerAngles;
            }
            copy.transform.SetParent(parent);
            copy.placeholderOwner = source.placeholderOwner;
            foreach (var b in map.Values.OfType<MonoBehaviour>().ToList()) { behaviours.Add(b); b.ActiveChanged(false); }
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : "")) { tag = source.tag, layer = source.layer, placeholder = source.placeholder, activeFlag = source.activeFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                // Fields are copied by MemberwiseClone, so private unserialized fields carry over
                // and arrays and other reference fields stay shared with the original, apart from
                // UnityEvents and non-array collections; Unity's Instantiate copies only
                // serialized data, and deeply.
                var cc = (Component)Copy(c);
                cc.gameObject = copy;
                foreach (var f in Fields(cc.GetType()))
                {
                    object v = f.GetValue(cc);
                    if (v is Events.UnityEventBase ev) f.SetValue(cc, ev.Copy());
                    else if (v is ICollection && !(v is Array)) f.SetValue(cc, Activator.CreateInstance(v.GetType(), v));
                }
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object Copy(object o) { return memberwiseClone.Invoke(o, null); }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }
        #endregion

        #region What a scene would have set
        internal static Transform Blank(string name, Transform parent)
        {
            var go = new GameObject(name) { placeholder = true };
            go.transform.SetParent(parent);
            return go.transform;
        }

        static void Fill(MonoBehaviour b)
        {
            foreach (var f in Fields(b.GetType()))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                object v = f.GetValue(b);
                // An array no scene set gets ten placeholder entries and object fields get
                // placeholder objects, where Unity's serializer leaves an empty array and null
                // references.
                if (v is Array arr) { for (int i = 0; i < arr.Length; i++) if (arr.GetValue(i) == null) arr.SetValue(Value(arr.GetType().GetElementType(), f.Name, b), i); continue; }
                if (v == null) f.SetValue(b, Value(f.FieldType, f.Name, b));
            }
        }

        /// <summary>A serializable struct's null fields, as the scene would have set them.</summary>
        static object Members(object o, string name, MonoBehaviour owner)
        {
            foreach (var f in o.GetType().GetFields()) if (f.GetValue(o) == null) f.SetValue(o, Value(f.FieldType, name, owner));
            return o;
        }

        static object Value(Type type, string name, MonoBehaviour owner)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray)
            {
                var arr = Array.CreateInstance(type.GetElementType(), 10);
                for (int i = 0; i < 10; i++) arr.SetValue(Value(type.GetElementType(), name, owner), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name) { placeholder = true, placeholderOwner = owner.gameObject };
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) return Activator.CreateInstance(type, true);
            if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            if (type.IsValueType && type.IsSerializable && !type.IsPrimitive && !type.IsEnum) return Members(Activator.CreateInstance(type), name, owner);
            return null;
        }
        #endregion

        #region Triggers
        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Overlap is judged by sphere radii alone and only OnTriggerEnter is sent;
                    // Unity needs a Rigidbody and a trigger collider and also sends OnTriggerStay
                    // and OnTriggerExit.
                    bool near = (a.transform.position - b.transform.position).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
                    if (!near) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    foreach (var mb in Behaviours(a.gameObject, false)) mb.Message("OnTriggerEnter", b);
                    foreach (var mb in Behaviours(b.gameObject, false)) mb.Message("OnTriggerEnter", a);
                }
        }
        #endregion
    }
}
