// Stand-in for the Unity engine's object model: Object (with Unity's null rule for destroyed objects),
// GameObject, Component, Behaviour, MonoBehaviour (messages found by name, coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => $"{name} ({GetType().Name})";
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => id;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = Dead(a), bn = Dead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// Marks the root of the whole hierarchy as kept, so a child's parents are kept too;
        /// Unity's DontDestroyOnLoad applies only to root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);

        /// <summary>
        /// Only components are searched, so a GameObject or ScriptableObject type is never found
        /// here, whereas Unity searches all loaded objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => Engine.LiveComponents().FirstOrDefault(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.LiveComponents().OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// Empty here: there is no CreateInstance, which Unity provides for making instances.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        /// <summary>True for a loaded prefab asset: it is a template and receives no messages.</summary>
        internal bool isAsset;
        /// <summary>Kept across scene loads (DontDestroyOnLoad).</summary>
        internal bool persistent;
        Transform tr;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            isAsset = Engine.BuildingAsset;
            tr = new Transform();
            Attach(tr);
            Engine.Register(this);
            foreach (var t in types) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && activeSelf_ && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            var before = tr.SelfAndDescendants().Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
            activeSelf_ = value;
            foreach (var (g, was) in before)
            {
                bool now = g.activeInHierarchy;
                if (was == now) continue;
                if (now) Engine.Activate(g);
                else Engine.Deactivate(g);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform) || t == typeof(Transform))
            {
                if (t == typeof(RectTransform) && !(tr is RectTransform)) ReplaceTransform(new RectTransform());
                return tr;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (!Engine.BuildingAsset && !isAsset) Engine.ComponentAdded(c);
            return c;
        }

        internal void ReplaceTransform(Transform n)
        {
            var old = tr;
            n.CopyFrom(old);
            components[components.IndexOf(old)] = n;
            n.go = this;
            tr = n;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => tr.SelfAndDescendants()
            .Where(x => includeInactive || x.gameObject.activeInHierarchy || x.gameObject.isAsset).SelectMany(x => x.gameObject.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        internal void SetEnabledRaw(bool v) => enabled_ = v;
        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (go == null || !go.activeInHierarchy || go.isAsset || !(this is MonoBehaviour mb) || !mb.awoken) return;
                if (value) Engine.Message(mb, "OnEnable");
                else Engine.Message(mb, "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled_ && go != null && go.activeInHierarchy;
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waiting;
        internal bool done;
        internal int yieldFrame = -1;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, float at, float rate)> invokes = new List<(string, float, float)>();


        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.StepCoroutine(co);
            return co;
        }
        public void StopAllCoroutines() { foreach (var co in coroutines) co.done = true; coroutines.Clear(); }

        public void Invoke(string method, float time) => invokes.Add((method, Time.time + time, -1f));
        public void CancelInvoke(string method) => invokes.RemoveAll(i => i.method == method);

    }
}
