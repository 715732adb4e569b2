// Stand-in for UnityEngine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is kept with its kind ("int", "float", "string"); a getter of another kind sees the default.
        static Dictionary<string, Entry> values;

        internal sealed class Entry
        {
            public string Kind { get; set; }
            public string Value { get; set; }
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, Entry> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, Entry>();
                if (File.Exists(FilePath))
                {
                    try { values = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? values; }
                    catch (JsonException e) { Debug.LogWarning("PlayerPrefs: unreadable file, starting empty: " + e.Message); }
                }
                return values;
            }
        }

        static bool TryGet(string key, string kind, out string value)
        {
            value = null;
            if (!Values.TryGetValue(key, out Entry e) || e.Kind != kind) return false;
            value = e.Value;
            return true;
        }

        static void Set(string key, string kind, string value) => Values[key] = new Entry { Kind = kind, Value = value };

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            TryGet(key, "int", out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));

        public static float GetFloat(string key) => GetFloat(key, 0f);

        public static float GetFloat(string key, float defaultValue) =>
            TryGet(key, "float", out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetString(string key, string value) => Set(key, "string", value ?? "");

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) => TryGet(key, "string", out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        /// <summary>Writes the values to the file (also done by the host on pause and quit).</summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        /// <summary>Forgets the values in memory; the next access reads the file again (as a new process would).</summary>
        internal static void Unload() => values = null;
    }
}
