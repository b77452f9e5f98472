// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): hierarchy, components and their messages, run by Player's frame loop. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Unity guarantees each object a distinct instance ID; here it is the runtime hash code,
        /// which two live objects can share.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (!(obj is null)) Player.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The target's root is kept even when the target is a child, whereas Unity keeps only
            // root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Player.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Player.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Player.Clone(original, null);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            // The pose is set after the copy's Awake and OnEnable have run, so unlike Unity those
            // messages still see the original's pose.
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder, kept, activeFlag = true;
        internal GameObject placeholderOwner;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives non-UI objects a plain
            // Transform.
            components.Add(new RectTransform { gameObject = this });
            Player.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            var before = Player.Behaviours(this).Select(b => (b, b.isActiveAndEnabled)).ToList();
            activeFlag = value;
            foreach (var (b, was) in before) b.ActiveChanged(was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Player.Added(mb);
            else if (c is Behaviour b && activeInHierarchy) b.Message("OnEnable");
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // A placeholder makes a missing concrete component on request; Unity returns null.
            return placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? AddComponent(type) : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) return;
                found.AddRange(t.gameObject.components.OfType<T>());
                foreach (var child in t.children.ToList()) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }

        public void SendMessage(string method, object value = null)
        {
            foreach (var b in Player.Behaviours(this, false)) b.Message(method, value);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string method)
        {
            if (!messages.TryGetValue((type, method), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                messages[(type, method)] = m;
            }
            return m;
        }

        /// <summary>Calls a Unity message by name; an exception is printed and the loop goes on, as in Unity.</summary>
        internal object Message(string method, object value = null)
        {
            var m = Find(GetType(), method);
            if (m == null) return null;
            try
            {
                var ps = m.GetParameters();
                object result = m.Invoke(m.IsStatic ? null : this, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
                if (result is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException ex) { Player.Report(ex.InnerException); return null; }
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform _parent;
        Vector3 _localPosition, _localEuler;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>A placeholder at the top stands for scene content, which sits under other objects: it gets a blank parent.</summary>
        public Transform parent
        {
            get
            {
                if (_parent == null && gameObject.placeholder)
                {
                    var top = Player.Blank("GameObject", null).gameObject;
                    top.placeholderOwner = gameObject.placeholderOwner;
                    top.kept = gameObject.kept;
                    SetParent(top.transform);
                }
                return _parent;
            }
            set { SetParent(value); }
        }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            _parent?.children.Remove(this);
            // The local position is kept, so the world position moves, unlike Unity's SetParent,
            // which keeps the world position by default.
            _parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// A placeholder grows blank children up to the index; Unity throws for an index past the
        /// last child.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && index >= children.Count) Player.Blank("GameObject", this);
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                // Missing path parts under a placeholder are made as blanks; Unity's Find returns
                // null.
                if (next == null && t.gameObject.placeholder) next = Player.Blank(part, t);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 position
        {
            // Only the parents' positions are added; Unity also applies their rotation and scale.
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 localEulerAngles { get { return _localEuler; } set { _localEuler = value; } }
        public Vector3 eulerAngles
        {
            // Angles are summed per axis rather than composing rotations as Unity does, which
            // gives other results when parent and child turn about different axes.
            get { return _parent == null ? _localEuler : _parent.eulerAngles + _localEuler; }
            set { _localEuler = _parent == null ? value : value - _parent.eulerAngles; }
        }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.euler; } }

        public void Translate(Vector3 translation) { position = position + translation; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            eulerAngles = new Vector3(pitch, yaw, 0);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Equal to localPosition here; in Unity it is measured from the anchor reference point.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken;
        public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                bool was = isActiveAndEnabled;
                _enabled = value;
                ActiveChanged(was);
            }
        }

        internal void ActiveChanged(bool was)
        {
            if (destroyed) return;
            bool now = isActiveAndEnabled;
            if (this is MonoBehaviour mb && !awoken && gameObject.activeInHierarchy && !Player.building) { awoken = true; Message("Awake"); }
            if (!was && now) Message("OnEnable");
            if (was && !now) Message("OnDisable");
            if (!gameObject.activeInHierarchy) (this as MonoBehaviour)?.StopAllCoroutines();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Player.StopCoroutines(this); }
        public void Invoke(string method, float time) { Player.Schedule(this, method, time, -1); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Player.Schedule(this, method, time, repeatRate); }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waiting;
        internal bool done;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
