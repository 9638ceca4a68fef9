// Stand-in for UnityEngine.JsonUtility: public and [SerializeField] fields of [Serializable] types, lists, arrays, enums
// (as numbers), with ISerializationCallbackReceiver called around it, as Unity's serializer does. Reading also serves the
// stand-in's asset files: an object field holds { "asset": path } or, in a prefab, { "ref": "child/path:Type" }
// (PrefabReader.ResolveObject); a vector or colour may be written as an array ([x, y] or [r, g, b, a]) or "#rrggbb".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson throws for every UnityEngine.Object type, ScriptableObject
            // included, while this stub lets ScriptableObject types through, makes one with
            // CreateInstance and fills it from the JSON.
            if (typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            if (string.IsNullOrEmpty(json)) return;
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            ReadInto(doc.RootElement, target, 0);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            w.WriteStartObject();
            foreach (var f in Cloner.SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            switch (v)
            {
                case null:
                    if (t == typeof(string)) w.WriteStringValue("");
                    else if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", 0); w.WriteEndObject(); }
                    else if (typeof(IList).IsAssignableFrom(t)) { w.WriteStartArray(); w.WriteEndArray(); }
                    else WriteObject(w, Activator.CreateInstance(t, true), depth);
                    return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                case int i: w.WriteNumberValue(i); return;
                case long l: w.WriteNumberValue(l); return;
                case char c: w.WriteNumberValue(c); return;
                case Object u: w.WriteStartObject(); w.WriteNumber("instanceID", u.GetInstanceID()); w.WriteEndObject(); return;
            }
            if (v.GetType().IsPrimitive) { w.WriteNumberValue(Convert.ToDouble(v, CultureInfo.InvariantCulture)); return; }
            if (v is IList list)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                foreach (var e in list) WriteValue(w, e, et, depth + 1);
                w.WriteEndArray();
                return;
            }
            if (depth > 10) { w.WriteNullValue(); return; }
            WriteObject(w, v, depth);
        }

        static void ReadInto(JsonElement e, object target, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Cloner.SerializedFields(target.GetType()))
                if (e.TryGetProperty(f.Name, out var p)) f.SetValue(target, ReadValue(p, f.FieldType, f.GetValue(target), depth + 1));
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        internal static object ReadValue(JsonElement e, Type t, object existing, int depth)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
            if (t.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.String) return Enum.Parse(t, e.GetString());
                return Enum.ToObject(t, e.GetInt64());
            }
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (t.IsPrimitive) return e.ValueKind == JsonValueKind.Number ? Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture) : Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t)) return PrefabReader.ResolveObject(e, t);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t) && e.ValueKind == JsonValueKind.Array) return PrefabReader.ReadEvent(e, t, existing);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array) foreach (var x in e.EnumerateArray()) items.Add(ReadValue(x, et, null, depth + 1));
                if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in items) l.Add(x);
                return l;
            }
            if (t.IsValueType && t.Assembly == typeof(JsonUtility).Assembly && e.ValueKind is JsonValueKind.Array or JsonValueKind.String) return ReadShort(e, t);
            if (e.ValueKind != JsonValueKind.Object || depth > 10) return existing ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            object o = existing != null && !t.IsValueType ? existing : Activator.CreateInstance(t, true);
            ReadInto(e, o, depth);
            return o;
        }

        /// <summary>An engine value written short: its fields in order ([x, y], [r, g, b, a]); a colour also as "#rrggbb(aa)".</summary>
        static object ReadShort(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.String)
            {
                string h = e.GetString().TrimStart('#');
                if (t != typeof(Color) || (h.Length != 6 && h.Length != 8) || !uint.TryParse(h, NumberStyles.HexNumber, null, out uint v)) return Activator.CreateInstance(t);
                if (h.Length == 6) v = v << 8 | 0xff;
                return new Color((v >> 24) / 255f, (v >> 16 & 0xff) / 255f, (v >> 8 & 0xff) / 255f, (v & 0xff) / 255f);
            }
            object o = t == typeof(Color) ? new Color(0, 0, 0, 1) : Activator.CreateInstance(t);
            var fs = Cloner.SerializedFields(t);
            int i = 0;
            foreach (var x in e.EnumerateArray())
            {
                if (i >= fs.Count) break;
                fs[i].SetValue(o, ReadValue(x, fs[i].FieldType, null, 1));
                i++;
            }
            return o;
        }
    }
}
