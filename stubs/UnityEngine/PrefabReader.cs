// Stand-in for Unity's prefab assets and the object references inside asset files. A prefab is a JSON file read into a
// template GameObject tree that lives in no scene and gets no callbacks; Instantiate copies it. Format:
//   { "name", "active", "tag", "layer" (number or name), "position" ([x, y], [x, y, z] or {"x":..}), "rotation" (z degrees),
//     "scale" (number, [x, y], [x, y, z] or {"x":..}), "rect": true (a RectTransform),
//     "components": [ { "type": "TypeName", "fields": { "name": value } } ], "children": [ ... ] }
// or, for a child, { "prefab": "<path>", ...the same keys as overrides } (a copy of that prefab; a listed component type
// sets the fields of the copy's first component of that type, or is added; a child without "prefab" named like one the
// copy has adds to that one). Field values are read as JsonUtility reads
// them; an object value is { "ref": "child/path:Type" } (path from this prefab's root, "" for the root; no Type: the
// object, or the field's component type) or { "asset": "<path>" }; a UnityEvent value is a list of persistent calls
// [ { "target": "child/path:Type", "method": "F_xxx", "arg": value } ].
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        static readonly string[] _namespaces = { "", "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems.", "UnityEngine.Rendering.Universal." };
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        static readonly HashSet<string> _reading = new HashSet<string>();
        /// <summary>Prefabs whose tree is built while their fields are read (so a reference back to them resolves).</summary>
        static readonly Dictionary<string, GameObject> _built = new Dictionary<string, GameObject>();
        /// <summary>Root that { "ref" } paths start from: the prefab whose fields are being read.</summary>
        static GameObject _root;
        static string _file;
        static bool _assembliesLoaded;

        /// <summary>Reads the prefab file at path (asset key 'key') into a template.</summary>
        internal static GameObject Read(string key, string path)
        {
            if (_built.TryGetValue(key, out var half)) return half;
            if (!_reading.Add(key)) { Debug.LogError($"Prefab {key} contains itself"); return null; }
            var (root0, file0) = (_root, _file);
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
                _file = key;
                var fields = new List<(Component c, JsonElement f)>();
                var made = new List<Component>();
                GameObject root = Build(doc.RootElement, null, fields, made);
                _built[key] = root;
                _root = root;
                foreach (var (c, f) in fields) SetFields(c, f);
                foreach (var c in made.Concat(fields.Select(x => x.c)).Distinct()) (c as ISerializationCallbackReceiver)?.OnAfterDeserialize();
                return root;
            }
            finally
            {
                (_root, _file) = (root0, file0);
                _reading.Remove(key);
                _built.Remove(key);
            }
        }

        static GameObject Build(JsonElement n, Transform parent, List<(Component, JsonElement)> fields, List<Component> made, GameObject into = null)
        {
            GameObject go;
            bool nested = n.TryGetProperty("prefab", out var pp);
            if (into != null) { go = into; nested = true; parent = null; }   // overrides for a child the nested prefab already has
            else if (nested)
            {
                var t = AssetLoader.Load(pp.GetString(), typeof(GameObject)) as GameObject;
                if (t == null) return null;
                go = Cloner.CloneTree(t, out _);
            }
            else go = new GameObject(n.TryGetProperty("name", out var nm) ? nm.GetString() : "GameObject", false, n.TryGetProperty("rect", out var r) && r.ValueKind == JsonValueKind.True);
            if (parent != null) { go.transform._parent = parent; parent._children.Add(go.transform); }

            if (nested && n.TryGetProperty("name", out var nn)) go.name = nn.GetString();
            if (nested && n.TryGetProperty("rect", out var nr) && nr.ValueKind == JsonValueKind.True) go.AddComponent(typeof(RectTransform));
            if (n.TryGetProperty("active", out var a)) go.SetActiveRaw(a.ValueKind != JsonValueKind.False);
            if (n.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (n.TryGetProperty("layer", out var l))
            {
                go.layer = l.ValueKind == JsonValueKind.String ? ProjectSettings.Layer(l.GetString()) : l.GetInt32();
                if (go.layer < 0) { Debug.LogError($"{_file}: no layer {l}"); go.layer = 0; }
            }
            var tr = go.transform;
            if (n.TryGetProperty("position", out var p)) tr.localPosition = Vec(p, 0);
            if (n.TryGetProperty("rotation", out var rot)) tr.localRotation = Quaternion.Euler(rot.ValueKind == JsonValueKind.Number ? new Vector3(0, 0, rot.GetSingle()) : Vec(rot, 0));
            if (n.TryGetProperty("scale", out var s)) tr.localScale = s.ValueKind == JsonValueKind.Number ? Vector3.one * s.GetSingle() : Vec(s, 1);

            if (n.TryGetProperty("components", out var cs))
                foreach (var ce in cs.EnumerateArray())
                {
                    string name = ce.TryGetProperty("type", out var tn) ? tn.GetString() : null;
                    Type type = name == null ? null : FindType(name);
                    if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                    {
                        Debug.LogError($"{_file}: no component type {name}");
                        continue;
                    }
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.AddComponent(type) : nested ? go.GetComponent(type) : null;
                    if (c == null) c = Add(go, type, made);
                    if (ce.TryGetProperty("fields", out var f)) fields.Add((c, f));
                }
            // the components the listed ones require, when not listed
            for (int i = 0; i < go._components.Count; i++)
                foreach (RequireComponent rq in go._components[i].GetType().GetCustomAttributes(typeof(RequireComponent), true))
                    foreach (var need in new[] { rq.m_Type0, rq.m_Type1, rq.m_Type2 })
                        if (need != null && !need.IsAbstract && go.GetComponent(need) == null) Add(go, need, made);
            if (n.TryGetProperty("children", out var ch))
                foreach (var ce in ch.EnumerateArray())
                    // in a nested prefab a child without "prefab" whose name it already has adds to that child
                    if (nested && !ce.TryGetProperty("prefab", out _) && ce.TryGetProperty("name", out var cn) && go.transform.Find(cn.GetString()) is Transform same) Build(ce, null, fields, made, same.gameObject);
                    else Build(ce, go.transform, fields, made);
            return go;
        }

        /// <summary>Adds a component without callbacks; unset serialized fields get values.</summary>
        static Component Add(GameObject go, Type type, List<Component> made)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            go.AddComponentRaw(c);
            made.Add(c);
            FillDefaults(c, 0);
            return c;
        }

        static Vector3 Vec(JsonElement e, float z)
        {
            if (e.ValueKind == JsonValueKind.Array)
            {
                var v = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                return new Vector3(v.Length > 0 ? v[0] : 0, v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : z);
            }
            float F(string k) => e.TryGetProperty(k, out var x) ? x.GetSingle() : k == "z" ? z : 0;
            return new Vector3(F("x"), F("y"), F("z"));
        }

        /// <summary>Sets fields by name (serialized fields, else public settable properties).</summary>
        static void SetFields(Component c, JsonElement fields)
        {
            Type t = c.GetType();
            foreach (var p in fields.EnumerateObject())
            {
                var f = Cloner.SerializedFields(t).Find(x => x.Name == p.Name);
                if (f != null) { f.SetValue(c, JsonUtility.ReadValue(p.Value, f.FieldType, f.GetValue(c), 1)); continue; }
                var pi = t.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (pi != null && pi.GetSetMethod() != null)
                {
                    bool keep = pi.CanRead && !pi.PropertyType.IsValueType && !typeof(Object).IsAssignableFrom(pi.PropertyType);
                    pi.SetValue(c, JsonUtility.ReadValue(p.Value, pi.PropertyType, keep ? pi.GetValue(c) : null, 1));
                    continue;
                }
                Debug.LogError($"{_file}: {t.Name} on {c.gameObject.name} has no field {p.Name}");
            }
        }

        /// <summary>Gives unset serialized fields the values Unity's serializer gives them: "" for strings, empty lists
        /// and arrays, new instances of [Serializable] classes (also inside those, a few levels deep).</summary>
        internal static void FillDefaults(object o, int depth)
        {
            if (depth > 7 || o.GetType().Assembly == typeof(PrefabReader).Assembly) return;
            foreach (var f in Cloner.SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (t.IsPrimitive || t.IsEnum || typeof(Object).IsAssignableFrom(t)) continue;
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) v = Activator.CreateInstance(t, true);
                    else continue;
                    f.SetValue(o, v);
                }
                if (!(v is string) && !(v is IList)) { FillDefaults(v, depth + 1); if (t.IsValueType) f.SetValue(o, v); }
            }
        }

        /// <summary>An object reference in an asset file: { "ref": "child/path:Type" } inside a prefab, { "asset": "path" }
        /// (optional "type": the type name to read a data asset or take from a prefab's root; "name": a placeholder's name).</summary>
        internal static object ResolveObject(JsonElement e, Type t)
        {
            if (e.ValueKind != JsonValueKind.Object) return null;
            if (e.TryGetProperty("ref", out var r)) return Ref(r.GetString(), t);
            if (!e.TryGetProperty("asset", out var a)) return null;
            string path = a.GetString(), tn = e.TryGetProperty("type", out var x) ? x.GetString() : null;
            Type want = t;
            if (tn != null && !path.EndsWith(".prefab") && FindType(tn) is Type named && t.IsAssignableFrom(named)) want = named;
            var root0 = _root;
            _root = null;   // a data asset read here has no prefab to refer into
            Object o;
            try { o = AssetLoader.Load(path, want, e.TryGetProperty("name", out var nm) ? nm.GetString() : null); }
            finally { _root = root0; }
            return o is GameObject go ? Pick(go, tn, t, path) : t.IsInstanceOfType(o) ? o : null;
        }

        static object Ref(string spec, Type t)
        {
            if (_root == null) { Debug.LogError($"A reference {spec} outside a prefab"); return null; }
            int colon = spec.LastIndexOf(':');
            string path = colon < 0 ? spec : spec.Substring(0, colon), tn = colon < 0 ? null : spec.Substring(colon + 1);
            Transform tr = path == "" || path == "." ? _root.transform : _root.transform.Find(path);
            if (tr == null) { Debug.LogError($"{_file}: no child {path}"); return null; }
            return Pick(tr.gameObject, tn, t, spec);
        }

        /// <summary>The object itself, its transform or a component of it, as the type name (or else the wanted type) says.</summary>
        static object Pick(GameObject go, string tn, Type t, string what)
        {
            object o;
            if (string.IsNullOrEmpty(tn) || tn == "GameObject") o = typeof(Component).IsAssignableFrom(t) && string.IsNullOrEmpty(tn) ? go.GetComponent(t) : go;
            else if (tn == "Transform") o = go.transform;
            else o = FindType(tn) is Type ct ? go.GetComponent(ct) : null;
            if (o != null && t.IsInstanceOfType(o)) return o;
            Debug.LogError($"{_file}: {what} is no {t.Name}");
            return null;
        }

        /// <summary>Persistent calls of a UnityEvent: [ { "target": "child/path:Type", "method": name, "arg": value } ].</summary>
        internal static object ReadEvent(JsonElement e, Type t, object existing)
        {
            var ev = (UnityEventBase)(existing ?? Activator.CreateInstance(t, true));
            Type[] evArgs = UnityEventBase.ArgTypes(t);
            foreach (var ce in e.EnumerateArray())
            {
                var target = !ce.TryGetProperty("target", out var te) ? null
                    : (te.ValueKind == JsonValueKind.String ? Ref(te.GetString(), typeof(Object)) : ResolveObject(te, typeof(Object))) as Object;
                string method = ce.TryGetProperty("method", out var me) ? me.GetString() : null;
                if (target == null || method == null) { Debug.LogError($"{_file}: a persistent call needs a target and a method"); continue; }
                var call = new PersistentCall { target = target, method = method, mode = PersistentListenerMode.Void };
                Type tt = target.GetType();
                if (ce.TryGetProperty("arg", out var arg))
                {
                    var m = new[] { PersistentListenerMode.Object, PersistentListenerMode.Int, PersistentListenerMode.Float, PersistentListenerMode.String, PersistentListenerMode.Bool }
                        .Select(md => (md, mi: PersistentCall.Find(tt, method, md, evArgs))).FirstOrDefault(x => x.mi != null);
                    if (m.mi == null) { Debug.LogError($"{_file}: {tt.Name} has no method {method} with one argument"); continue; }
                    call.mode = m.md;
                    Type pt = m.mi.GetParameters()[0].ParameterType;
                    object v = JsonUtility.ReadValue(arg, pt, null, 1);
                    switch (v)
                    {
                        case Object u: call.objectArg = u; break;
                        case bool b: call.boolArg = b; break;
                        case float fl: call.floatArg = fl; break;
                        case string st: call.stringArg = st; break;
                        case Enum en: call.intArg = Convert.ToInt32(en); break;
                        case int i: call.intArg = i; break;
                    }
                }
                else if (evArgs.Length > 0 && PersistentCall.Find(tt, method, PersistentListenerMode.EventDefined, evArgs) != null) call.mode = PersistentListenerMode.EventDefined;
                else if (PersistentCall.Find(tt, method, PersistentListenerMode.Void, evArgs) == null) { Debug.LogError($"{_file}: {tt.Name} has no method {method}()"); continue; }
                ev._calls.Add(call);
            }
            return ev;
        }

        /// <summary>A type by name in the loaded assemblies: the name as given (game types are global), in the engine's
        /// namespaces, else the only UnityEngine.Object type of that short name.</summary>
        internal static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out var t)) return t;
            t = Scan(name);
            if (t == null && !_assembliesLoaded)
            {
                _assembliesLoaded = true;
                foreach (var a in Users())
                    foreach (var r in a.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
                t = Scan(name);
            }
            return _types[name] = t;
        }
        static IEnumerable<Assembly> Users()
        {
            var me = typeof(PrefabReader).Assembly;
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => a == me || a.GetReferencedAssemblies().Any(r => r.Name == me.GetName().Name)).ToArray();
        }
        static Type Scan(string name)
        {
            var users = Users();
            foreach (var ns in _namespaces)
                foreach (var a in users)
                    if (a.GetType(ns + name) is Type t) return t;
            var hits = new List<Type>();
            foreach (var a in users)
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                hits.AddRange(all.Where(x => x.Name == name && typeof(Object).IsAssignableFrom(x)));
            }
            if (hits.Count > 1) Debug.LogError($"Type name {name} is ambiguous");
            return hits.Count == 1 ? hits[0] : null;
        }
    }
}
