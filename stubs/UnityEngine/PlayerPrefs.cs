// Stand-in for Unity's PlayerPrefs: ints and floats under string keys, kept in a plain text file
// (one "int|float <tab> key <tab> value" line each) that a person can read and edit, and that
// survives from one run to the next. Each Set writes the file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (string type, string value)> values = new Dictionary<string, (string, string)>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length == 3) values[parts[1]] = (parts[0], parts[2]);
            }
        }

        static void Set(string key, string type, string value)
        {
            values[key] = (type, value);
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Value.type + "\t" + p.Key + "\t" + p.Value.value));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) =>
            values.TryGetValue(key, out var v) && v.type == "int" && int.TryParse(v.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
        public static float GetFloat(string key) =>
            values.TryGetValue(key, out var v) && v.type == "float" && float.TryParse(v.value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
    }
}
