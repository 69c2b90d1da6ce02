// Stand-in for LitJson.JsonMapper: parses with System.Text.Json into JsonData, or into a class, list or array filled by member name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            // JsonDocument.Parse with default options rejects comments and single-quoted strings,
            // which LitJson's own reader accepts by default.
            using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
        }

        public static T ToObject<T>(string json) { return (T)Map(typeof(T), ToObject(json)); }

        static JsonData Read(JsonElement e)
        {
            JsonData d = new JsonData();
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    d.inst = new OrderedDictionary<string, JsonData>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Read(p.Value);
                    break;
                case JsonValueKind.Array:
                    d.inst = new List<JsonData>();
                    foreach (JsonElement x in e.EnumerateArray()) d.Add(Read(x));
                    break;
                case JsonValueKind.String: d.inst = e.GetString(); break;
                case JsonValueKind.Number: d.inst = e.TryGetInt32(out int i) ? i : e.TryGetInt64(out long l) ? l : (object)e.GetDouble(); break;
                case JsonValueKind.True: d.inst = true; break;
                case JsonValueKind.False: d.inst = false; break;
                default: return null;
            }
            return d;
        }

        static object Map(Type t, JsonData d)
        {
            if (d == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(JsonData)) return d;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, d.Count);
                for (int i = 0; i < a.Length; i++) a.SetValue(Map(et, d[i]), i);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                Type et = t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                for (int i = 0; i < d.Count; i++) list.Add(Map(et, d[i]));
                return list;
            }
            if (t == typeof(string)) return d.ToString();
            if (t.IsEnum) return d.inst is string s ? Enum.Parse(t, s) : Enum.ToObject(t, d.inst);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(d.inst, t, CultureInfo.InvariantCulture);
            object o = Activator.CreateInstance(t);
            foreach (string key in d.Keys)
            {
                FieldInfo f = t.GetField(key, BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo p = t.GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
                if (f != null) f.SetValue(o, Map(f.FieldType, d[key]));
                else if (p != null && p.CanWrite) p.SetValue(o, Map(p.PropertyType, d[key]));
            }
            return o;
        }
    }
}
