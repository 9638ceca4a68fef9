// Stand-in for Unity's object copying (what Instantiate does): a deep copy of a GameObject tree, its components and
// their serialized fields, with references inside the copy pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

        internal static GameObject CloneTree(GameObject src, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component s, Component d)>();
            GameObject copy = Shell(src, null, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            return copy;
        }

        static GameObject Shell(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name, false, s.transform is RectTransform) { tag = s.tag, layer = s.layer };
            g.SetActiveRaw(s.activeSelf);
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            if (parent != null) { g.transform._parent = parent; parent._children.Add(g.transform); }
            pairs.Add((s.transform, g.transform));
            foreach (var c in s._components)
            {
                if (c is Transform || c._destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.AddComponentRaw(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in s.transform._children) Shell(ch.gameObject, g.transform, map, pairs);
            return g;
        }

        internal static ScriptableObject CloneScriptable(ScriptableObject so)
        {
            var n = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
            CopyFields(so, n, new Dictionary<Object, Object>());
            n.name = so.name + "(Clone)";
            return n;
        }

        /// <summary>Copies the serialized fields of src into dst.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            (src as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth + 1));
            (dst as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        /// <summary>The fields Unity would serialize: public or [SerializeField], of a serializable type.</summary>
        internal static List<FieldInfo> SerializedFields(Type t)
        {
            if (_fields.TryGetValue(t, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type x = t; x != null && x != typeof(object) && x != typeof(Object) && x != typeof(Component) && x != typeof(Transform); x = x.BaseType)
            {
                bool stub = x.Assembly == typeof(Cloner).Assembly;
                foreach (var f in x.GetFields(F))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsNotSerialized || (f.IsInitOnly && !stub)) continue;
                    if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            _fields[t] = list;
            return list;
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            // Nested collections such as List<List<int>> or an array of arrays pass this check and
            // get copied here; Unity does not serialize a list or array whose elements are
            // themselves lists or arrays.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.IsValueType && t.Assembly == typeof(Cloner).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the copy; Unity's serializer does not keep null for
                // fields of its own serializable plain classes and gives the copy a new default
                // instance instead.
                case null: return null;
                case Object u: return map.TryGetValue(u, out var m) ? m : u;
                case string _: return v;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || depth > 10) return v;
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in l) n.Add(CopyValue(e, map, depth + 1));
                return n;
            }
            if (t.IsValueType && t.Assembly == typeof(Cloner).Assembly) return v;
            object o = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
            CopyFields(v, o, map, depth);
            return o;
        }
    }
}
