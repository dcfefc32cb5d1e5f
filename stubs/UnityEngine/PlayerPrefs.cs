// Stand-in for the Unity engine, written for this project: PlayerPrefs, kept in a JSON file in
// Application.persistentDataPath, written on Save and read again when that folder changes.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";

        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string loadedFrom;

        /// <summary>
        /// Unity's PlayerPrefs has no such member. It drops the cached store, so the next access
        /// reads the file again.
        /// </summary>
        internal static void Reset()
        {
            store = null;
            loadedFrom = null;
        }

        private static Store Current
        {
            get
            {
                string folder = Application.persistentDataPath;
                if (store == null || folder != loadedFrom)
                {
                    loadedFrom = folder;
                    store = new Store();
                    string path = Path.Combine(folder, FileName);
                    if (File.Exists(path))
                    {
                        try
                        {
                            store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
                        }
                        catch (JsonException e)
                        {
                            Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message);
                        }
                    }
                }
                return store;
            }
        }

        // A key holds one kind of value; setting it drops the other kinds.
        private static void Forget(Store s, string key)
        {
            s.ints.Remove(key);
            s.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store s = Current;
            Forget(s, key);
            s.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Store s = Current;
            Forget(s, key);
            s.strings[key] = value;
        }

        public static void DeleteAll()
        {
            Store s = Current;
            s.ints.Clear();
            s.strings.Clear();
        }

        /// <summary>
        /// Only this call writes the file. Unity also writes the preferences when the application
        /// quits, which this stub never does, so changes made without Save are lost.
        /// </summary>
        public static void Save()
        {
            Store s = Current;
            File.WriteAllText(Path.Combine(loadedFrom, FileName), JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
