// Stand-in for Unity's PlayerPrefs (engine stand-in): kept in PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static bool s_Dirty;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = Read();
                }
                return s_Values;
            }
        }

        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return values;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        string type = p.Value.GetProperty("type").GetString();
                        JsonElement v = p.Value.GetProperty("value");
                        if (type == "int")
                        {
                            values[p.Name] = v.GetInt32();
                        }
                        else if (type == "float")
                        {
                            values[p.Name] = v.GetSingle();
                        }
                        else
                        {
                            values[p.Name] = v.GetString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return values;
        }

        /// <summary>Forgets the values in memory; the next use reads the file again.</summary>
        internal static void Unload()
        {
            s_Values = null;
            s_Dirty = false;
        }

        internal static void FlushIfDirty()
        {
            if (s_Dirty)
            {
                Save();
            }
        }

        public static void Save()
        {
            if (s_Values == null)
            {
                return;
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in s_Values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int)
                        {
                            w.WriteString("type", "int");
                            w.WriteNumber("value", (int)kv.Value);
                        }
                        else if (kv.Value is float)
                        {
                            w.WriteString("type", "float");
                            w.WriteNumber("value", (float)kv.Value);
                        }
                        else
                        {
                            w.WriteString("type", "string");
                            w.WriteString("value", (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(path, ms.ToArray());
            }
            s_Dirty = false;
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Set only marks the values dirty, and they reach the file only through Save or
            // FlushIfDirty, whereas Unity also writes its preferences by itself when the
            // application quits.
            s_Dirty = true;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is string)
            {
                return (string)v;
            }
            return defaultValue ?? "";
        }
    }
}
