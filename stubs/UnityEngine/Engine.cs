// Stand-in for the Unity player loop: the host calls Engine.Step() once a frame. It runs Start,
// FixedUpdate, Update, coroutines, Invoke, LateUpdate and deferred Destroy on a fixed-step clock,
// and Engine.Quit() sends OnApplicationQuit. Messages are found by name, private ones on base classes too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every non-asset GameObject in one static list and drives its MonoBehaviours from it.
    /// Activation and AddComponent send Awake and OnEnable through Wake. Step walks the live
    /// behaviours phase by phase. Destroy goes through a timed queue that FlushDestroyed empties at
    /// both ends of a frame. Method lookups are cached per type, name and argument count, misses
    /// included.
    /// </summary>
    public static class Engine
    {
        internal static bool BuildingAsset;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs once a frame after LateUpdate (tween engines hook here).</summary>
        public static event Action AfterFrame;
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }
        public static IEnumerable<Transform> Roots() => objects.Where(g => !g.destroyed && g.transform.parent == null).Select(g => g.transform).ToList();
        internal static IEnumerable<Component> LiveComponents() => objects.Where(g => !g.destroyed).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed).ToList();
        static List<MonoBehaviour> Behaviours() => LiveComponents().OfType<MonoBehaviour>().ToList();

        internal static MethodInfo FindMethod(Type t, string name, int argCount)
        {
            var key = (t, name + "/" + argCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
            return methods[key] = m;
        }

        /// <summary>Calls a message by name as the engine does; an exception is logged and the frame goes on.</summary>
        public static void Message(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? FindMethod(mb.GetType(), name, 0) : null);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Activate(GameObject g)
        {
            if (g.isAsset) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && g.activeInHierarchy) Wake(mb);
        }

        internal static void Deactivate(GameObject g)
        {
            if (g.isAsset) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Message(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
        }

        /// <summary>Runs the messages of a freshly built hierarchy, parents first, as Instantiate does.</summary>
        internal static void WakeHierarchy(Transform root)
        {
            foreach (var t in root.SelfAndDescendants().ToList())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            // An asset is destroyed at once here, whereas Unity's Destroy refuses to destroy
            // assets and logs an error instead.
            if (obj is GameObject g && g.isAsset || obj is Component c && c.gameObject != null && c.gameObject.isAsset) { DestroyNow(obj); return; }
            pendingDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = g.transform.SelfAndDescendants().Reverse().ToList();
                foreach (var t in all)
                {
                    var go = t.gameObject;
                    bool active = go.activeInHierarchy;
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (active && mb.awoken && mb.enabled && !go.isAsset) Message(mb, "OnDisable");
                        if (mb.awoken && !go.isAsset) Message(mb, "OnDestroy");
                        mb.StopAllCoroutines();
                    }
                }
                foreach (var t in all) { foreach (var c in t.gameObject.components) c.destroyed = true; t.gameObject.destroyed = true; }
                var p = g.transform.parent;
                if (p != null) p.children.Remove(g.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject != null && !c.gameObject.isAsset)
                {
                    if (mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Message(mb, "OnDisable");
                    if (mb.awoken) Message(mb, "OnDestroy");
                    mb.StopAllCoroutines();
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.gameObject != null && !mb.gameObject.destroyed;
        static bool Running(MonoBehaviour mb) => Live(mb) && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;

        /// <summary>One frame of the player loop.</summary>
        public static void Step()
        {
            FlushDestroyed();
            Time.Advance();
            foreach (var mb in Behaviours())
                if (Running(mb) && !mb.started) { mb.started = true; Message(mb, "Start"); }
            // FixedUpdate runs exactly once per Step here, while Unity runs it as many times per
            // frame as the fixed timestep fits into the elapsed time, possibly zero.
            foreach (var mb in Behaviours()) if (Running(mb) && mb.started) Message(mb, "FixedUpdate");
            foreach (var mb in Behaviours()) if (Running(mb) && mb.started) Message(mb, "Update");
            foreach (var mb in Behaviours())
            {
                foreach (var co in mb.coroutines.ToList())
                    if (Live(mb) && mb.gameObject.activeInHierarchy && !co.done) StepCoroutine(co);
                var due = mb.invokes.Where(i => i.at <= Time.time + 1e-4f).ToList();
                foreach (var inv in due)
                {
                    mb.invokes.Remove(inv);
                    if (inv.rate >= 0) mb.invokes.Add((inv.method, inv.at + Math.Max(inv.rate, Time.deltaTime), inv.rate));
                    if (Live(mb)) Message(mb, inv.method);
                }
            }
            foreach (var mb in Behaviours()) if (Running(mb) && mb.started) Message(mb, "LateUpdate");
            AfterFrame?.Invoke();
            FlushDestroyed();
            Input.EndFrame();
        }

        /// <summary>Destroys what is due; also at the start of a frame, for what was destroyed between frames.</summary>
        static void FlushDestroyed()
        {
            foreach (var d in pendingDestroy.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void StepCoroutine(Coroutine co)
        {
            while (!co.done)
            {
                switch (co.waiting)
                {
                    case null when co.yieldFrame == Time.frameCount: return;
                    case WaitForSeconds w when Time.time + 1e-4f < co.resumeAt: return;
                    // Both yields resume in the next frame's coroutine pass after Update. Unity
                    // resumes WaitForEndOfFrame at the end of the same frame and
                    // WaitForFixedUpdate after the next FixedUpdate.
                    case YieldInstruction y when y is WaitForEndOfFrame || y is WaitForFixedUpdate: if (co.yieldFrame == Time.frameCount) return; break;
                    case Coroutine c when !c.done: return;
                    case CustomYieldInstruction c when c.keepWaiting: return;
                    case AsyncOperation a when !a.isDone: return;
                }
                co.waiting = null;
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(co); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator e) { co.stack.Push(e); continue; }
                co.waiting = cur;
                co.yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; co.owner.coroutines.Remove(co); }

        /// <summary>Ends the app as Unity does: OnApplicationQuit on every script, then everything is destroyed.</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours()) if (mb.awoken) Message(mb, "OnApplicationQuit");
            foreach (var r in Roots()) DestroyNow(r.gameObject);
            QuitRequested = true;
        }

        /// <summary>Destroys every object and restarts the clock (a fresh player).</summary>
        public static void Reset()
        {
            foreach (var r in Roots()) DestroyNow(r.gameObject);
            objects.Clear();
            pendingDestroy.Clear();
            AfterFrame = null;
            QuitRequested = false;
            Time.Reset();
            Input.Clear();
            AssetFiles.Clear();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Screen.SetResolution(1080, 1920, true);
        }
    }
}
