// Stands in for Unity's engine part PlayerPrefs (saved settings, kept in Application.persistentDataPath/playerprefs.json, written on each change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [kind ("int", "float", "string"), value]
        static Dictionary<string, string[]> values;
        static string loadedFrom;

        public static string path { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, string[]> Values
        {
            get
            {
                string file = path;
                if (values == null || loadedFrom != file)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : new Dictionary<string, string[]>();
                    loadedFrom = file;
                }
                return values;
            }
        }

        // Forgets what is in memory; the next call reads the file again, as after a restart.
        internal static void Reload() { values = null; }

        static void Set(string key, string kind, string value)
        {
            Values[key] = new[] { kind, value };
            // Writes the file at once on every change in this stub; Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        static string Get(string key, string kind)
        {
            string[] entry;
            return Values.TryGetValue(key, out entry) && entry[0] == kind ? entry[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }
}
