// Stand-in for the Unity engine: Instantiate's copy of a live hierarchy, with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>();

        internal static GameObject Clone(GameObject src)
        {
            var cloner = new Cloner();
            var copy = cloner.Tree(src, null);
            foreach (var pair in cloner.map)
                if (pair.Key is Component c && !(c is Transform))
                {
                    cloner.CopyFields(c, pair.Value, c.GetType());
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            return copy;
        }

        GameObject Tree(GameObject src, Transform parent)
        {
            var g = new GameObject(src.name) { layer = src.layer, active = src.active };
            if (src.transform is RectTransform) g.transform.BecomeRect();
            g.transform.CopyPose(src.transform);
            if (parent != null) g.transform.SetParent(parent, false);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform t in src.transform) Tree(t.gameObject, g.transform);
            return g;
        }

        void CopyFields(object src, object dst, Type type)
        {
            for (var t = type; t != null && !t.IsAssignableFrom(typeof(MonoBehaviour)); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || Serialized(f)) f.SetValue(dst, Dup(f.GetValue(src)));
            }
        }

        internal static bool Serialized(FieldInfo f)
            => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
               && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)
                   || typeof(IList).IsAssignableFrom(f.FieldType) || Plain(f.FieldType));

        static bool Plain(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;

        object Dup(object v)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (v is Array a)
            {
                var r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Dup(a.GetValue(i)), i);
                return r;
            }
            if (v is IList list && type.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(type);
                foreach (var e in list) r.Add(Dup(e));
                return r;
            }
            // Objects of any other class, such as the elements of a list whose element class is
            // not [Serializable], are shared with the source here; Unity's serialization would not
            // copy such a list at all.
            if (type.Assembly != typeof(Object).Assembly && !Plain(type)) return v;
            var copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, type);
            return copy;
        }
    }
}
