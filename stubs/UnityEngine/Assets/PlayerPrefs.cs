// Stand-in for UnityEngine.PlayerPrefs: the values live in a JSON file under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        // Each value is stored with its kind first: "i5", "stext". The file is read again when the data folder changes.
        static Dictionary<string, string> Values
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (f != file)
                {
                    file = f;
                    values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;
        }

        static void Set(string key, char kind, string value)
        {
            Values[key] = kind + value;
            Save();
        }

        /// <summary>
        /// Unity's PlayerPrefs also has GetFloat and SetFloat; this stub keeps only int and string
        /// values.
        /// </summary>
        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }

        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Dictionary<string, string> v = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(v));
        }
    }
}
