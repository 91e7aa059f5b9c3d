// Engine stand-in: Unity's PlayerPrefs. Values live in memory; when the host names a file they are
// read from it and written back on every change, so progress survives a restart.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
                    values[pair.Key] = pair.Value;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, "i:", out string text) ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, "f:", out string text) ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:", out string text) ? text : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        private static bool Get(string key, string type, out string text)
        {
            text = values.TryGetValue(key, out string stored) && stored.StartsWith(type) ? stored.Substring(2) : null;
            return text != null;
        }

        private static void Set(string key, string stored)
        {
            values[key] = stored;
            Save();
        }
    }
}
