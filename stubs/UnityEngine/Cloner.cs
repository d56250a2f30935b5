// Stand-in for Unity's Instantiate and serialization: a deep copy of a hierarchy in which references
// inside the copy point at the copy, and only the fields Unity serializes are carried over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object for Instantiate in two passes. CloneTree builds the new GameObjects,
    /// transforms and empty components, and records each source-to-copy pair in one map. CopyValue
    /// then fills the serialized fields of every copied component, swapping any mapped reference
    /// for its copy. WakeHierarchy sends Awake and OnEnable only after both passes.
    /// </summary>
    internal static class Cloner
    {
        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && SerializableType(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        /// <summary>The types Unity's serializer keeps: plain values, engine objects, List and arrays of them, [Serializable] classes.</summary>
        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            // A List or array whose elements are themselves a List or array passes this check,
            // though Unity does not serialize such nested collections.
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine";
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (Type x = t; x != null && x != typeof(Object) && x != typeof(object); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original is GameObject g ? g : (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
                foreach (var f in SerializedFields(original.GetType())) f.SetValue(copy, CopyValue(f.GetValue(original), new Dictionary<Object, Object>()));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcRoot.transform, null, map);
            root.gameObject.name = srcRoot.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc && !(sc is Transform))
                    foreach (var f in SerializedFields(sc.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(sc), map));
            if (parent != null)
            {
                Vector3 wp = srcRoot.transform.position; Quaternion wr = srcRoot.transform.rotation;
                root.SetParentRaw(parent);
                if (worldStays) { root.position = wp; root.rotation = wr; }
            }
            Engine.WakeHierarchy(root);
            return map[original];
        }

        static Transform CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            var sg = src.gameObject;
            bool building = Engine.BuildingAsset;
            Engine.BuildingAsset = false;
            var ng = new GameObject(sg.name) { tag = sg.tag, layer = sg.layer };
            Engine.BuildingAsset = building;
            ng.activeSelf_ = sg.activeSelf_;
            if (src is RectTransform srt)
            {
                ng.ReplaceTransform(new RectTransform());
                var nrt = (RectTransform)ng.transform;
                nrt.sizeDelta = srt.sizeDelta; nrt.anchorMin = srt.anchorMin; nrt.anchorMax = srt.anchorMax; nrt.pivot = srt.pivot;
                nrt.offsetMin = srt.offsetMin; nrt.offsetMax = srt.offsetMax;
            }
            var t = ng.transform;
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            if (parent != null) t.SetParentRaw(parent);
            map[sg] = ng; map[src] = t;
            foreach (var c in sg.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                ng.Attach(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                map[c] = nc;
            }
            foreach (var child in src.children.ToList()) if (!child.gameObject.destroyed) CloneTree(child, t, map);
            return t;
        }

        internal static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null value stays null here, even for a field of a [Serializable] class type,
                // which Unity's serializer fills with a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(CopyValue(e, map));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return null;
            var copy = Activator.CreateInstance(t, true);
            foreach (var f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }
    }
}
