// Stand-in for the Unity engine's PlayerPrefs: a plain replacement that keeps the values in a text
// file, one "key<TAB>type<TAB>value" line each, loaded at first use and written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, object> values;

        // The file; setting it drops the values in memory, so the next use loads that file.
        public static string path
        {
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t', 3);
                            if (parts[1] == "int")
                                values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                            else if (parts[1] == "float")
                                values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                            else
                                values[parts[0]] = JsonSerializer.Deserialize<string>(parts[2]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Only this call writes the file; Unity also writes PlayerPrefs to disk by itself when the
        /// application quits, which this stub never does.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                if (pair.Value is int i)
                    lines.Add(pair.Key + "\tint\t" + i.ToString(CultureInfo.InvariantCulture));
                else if (pair.Value is float f)
                    lines.Add(pair.Key + "\tfloat\t" + f.ToString("R", CultureInfo.InvariantCulture));
                else
                    lines.Add(pair.Key + "\tstring\t" + JsonSerializer.Serialize((string)pair.Value));
            }
            File.WriteAllLines(file, lines);
        }
    }
}
