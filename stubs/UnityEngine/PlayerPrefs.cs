// Stand-in for the Unity engine, written for this project: player preferences, in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }

        // A missing key gives defaultValue.
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return s_values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void DeleteAll()
        {
            s_values.Clear();
        }
    }
}
