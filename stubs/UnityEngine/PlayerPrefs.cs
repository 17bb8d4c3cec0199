// Stands in for the Unity engine: UnityEngine.PlayerPrefs. Values are kept in the JSON file named by
// FilePath (read on first use, written on every Set), or in memory when FilePath is null.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; }
            public Dictionary<string, string> Strings { get; set; }
        }

        private static Store store;
        private static string storePath;

        public static string FilePath { get; set; }

        private static Store Values
        {
            get
            {
                // Changing FilePath makes the next access reload from the new file, or start
                // empty, and drops values held for the old path; Unity's PlayerPrefs has no such
                // setting.
                if (store == null || storePath != FilePath)
                {
                    storePath = FilePath;
                    store = null;
                    if (FilePath != null && File.Exists(FilePath))
                        store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
                    if (store == null)
                        store = new Store();
                    if (store.Ints == null)
                        store.Ints = new Dictionary<string, int>();
                    if (store.Strings == null)
                        store.Strings = new Dictionary<string, string>();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.Strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            Values.Strings.Remove(key);
            Values.Ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values.Ints.Remove(key);
            Values.Strings[key] = value;
            Save();
        }

        public static void Save()
        {
            if (FilePath != null)
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
