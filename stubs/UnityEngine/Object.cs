// Stand-in for the Unity engine: the base of engine objects, with Unity's null rule, Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Copy(original, null, position, rotation);

        static Object Copy(Object original, Transform parent, Vector3? pos, Quaternion rot)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject c;
            Engine.hold++;
            try
            {
                c = src.layout != null ? Layout.Build(src.layout, src.name, false) : Cloner.Clone(src);
                c.name = src.name + "(Clone)";
                if (parent != null) c.transform.SetParent(parent, false);
                if (pos != null) { c.transform.position = pos.Value; c.transform.rotation = rot; }
            }
            finally { Engine.hold--; }
            Engine.Refresh(c);
            return original is Component k ? c.components[src.components.IndexOf(k)] : c;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Engine.doomed.Add((obj, Engine.time + t));
        }
        public static void DestroyImmediate(Object obj) => Engine.Kill(obj);
        /// <summary>
        /// This stub marks any GameObject to be kept, even a child; Unity applies this only to root
        /// objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.keep = true;
        }

        public static Object FindObjectOfType(Type type) => Find(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Find(typeof(T)).OfType<T>().ToArray();

        static IEnumerable<Object> Find(Type type)
        {
            foreach (var g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }
    }
}
