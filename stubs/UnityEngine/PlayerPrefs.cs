// Stand-in for the Unity engine, written for this project: player preferences, in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }

        // A missing key, or one holding another type, gives defaultValue.
        public static int GetInt(string key, int defaultValue)
        {
            object value;
            if (s_values.TryGetValue(key, out value) && value is int)
            {
                return (int)value;
            }
            return defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetFloat(string key, float value)
        {
            s_values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            if (s_values.TryGetValue(key, out value) && value is float)
            {
                return (float)value;
            }
            return defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            if (s_values.TryGetValue(key, out value) && value is string)
            {
                return (string)value;
            }
            return defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static void DeleteKey(string key)
        {
            s_values.Remove(key);
        }

        public static void DeleteAll()
        {
            s_values.Clear();
        }

        // Nothing to write: the values live in memory only.
        public static void Save()
        {
        }
    }
}
