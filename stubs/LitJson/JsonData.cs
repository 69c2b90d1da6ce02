// Stand-in for LitJson.JsonData: one JSON value (object, array, string, number or bool), written through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        internal object inst;

        OrderedDictionary<string, JsonData> Obj
        {
            get
            {
                if (inst == null) inst = new OrderedDictionary<string, JsonData>();
                return inst as OrderedDictionary<string, JsonData> ?? throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            }
        }

        List<JsonData> Arr
        {
            get
            {
                if (inst == null) inst = new List<JsonData>();
                return inst as List<JsonData> ?? throw new InvalidOperationException("Instance of JsonData is not a list");
            }
        }

        public JsonData this[string key]
        {
            get { return Obj[key]; }
            set { Obj[key] = value; }
        }

        public JsonData this[int index]
        {
            get { return Arr[index]; }
            set { Arr[index] = value; }
        }

        public int Count { get { return inst is ICollection c ? c.Count : throw new InvalidOperationException("Instance of JsonData is not a collection"); } }

        public ICollection<string> Keys { get { return Obj.Keys; } }

        public void Add(JsonData value) { Arr.Add(value); }

        public bool Contains(string key) { return inst is OrderedDictionary<string, JsonData> o && o.ContainsKey(key); }

        public void Clear() { (inst as IList)?.Clear(); }

        public string ToJson()
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, this);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, JsonData d)
        {
            switch (d?.inst)
            {
                case string s: w.WriteStringValue(s); break;
                case int i: w.WriteNumberValue(i); break;
                case long l: w.WriteNumberValue(l); break;
                case double f: w.WriteNumberValue(f); break;
                case bool b: w.WriteBooleanValue(b); break;
                case List<JsonData> arr:
                    w.WriteStartArray();
                    foreach (JsonData e in arr) Write(w, e);
                    w.WriteEndArray();
                    break;
                case OrderedDictionary<string, JsonData> obj:
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, JsonData> p in obj) { w.WritePropertyName(p.Key); Write(w, p.Value); }
                    w.WriteEndObject();
                    break;
                default: w.WriteNullValue(); break;
            }
        }

        /// <summary>
        /// An array or object gives its JSON text and an empty value gives an empty string, where
        /// LitJson returns the fixed labels "JsonData array", "JsonData object" and "Uninitialized
        /// JsonData".
        /// </summary>
        public override string ToString()
        {
            switch (inst)
            {
                case null: return "";
                case string s: return s;
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                case ICollection _: return ToJson();
                default: return inst.ToString();
            }
        }

        public static implicit operator JsonData(string v) { return new JsonData { inst = v }; }
        public static implicit operator JsonData(int v) { return new JsonData { inst = v }; }
        public static implicit operator JsonData(long v) { return new JsonData { inst = v }; }
        public static implicit operator JsonData(double v) { return new JsonData { inst = v }; }
        public static implicit operator JsonData(bool v) { return new JsonData { inst = v }; }
    }
}
