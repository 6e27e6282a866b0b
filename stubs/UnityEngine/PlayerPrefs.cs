// Stand-in for the Unity engine's PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return strings.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            strings[key] = value;
        }

        /// <summary>
        /// Writes nothing, unlike Unity, which saves the preferences to disk.
        /// </summary>
        public static void Save()
        {
        }

        internal static void Clear()
        {
            strings.Clear();
        }
    }
}
