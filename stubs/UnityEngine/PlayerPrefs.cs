// Stand-in for Unity's UnityEngine.PlayerPrefs: int and string settings kept in a JSON file
// (Engine.PlayerPrefsPath), written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;
        static string s_sLoadedPath;

        public static int GetInt(string key)
        {
            int value;
            return Load().Ints.TryGetValue(key, out value) ? value : 0;
        }

        public static string GetString(string key)
        {
            string value;
            return Load().Strings.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Store store = Load();
            store.Strings.Remove(key);
            store.Ints[key] = value;
            Save(store);
        }

        public static void SetString(string key, string value)
        {
            Store store = Load();
            store.Ints.Remove(key);
            store.Strings[key] = value;
            Save(store);
        }

        public static void DeleteKey(string key)
        {
            Store store = Load();
            store.Ints.Remove(key);
            store.Strings.Remove(key);
            Save(store);
        }

        internal static void Forget()
        {
            s_store = null;
            s_sLoadedPath = null;
        }

        static Store Load()
        {
            string sPath = Engine.PlayerPrefsPath;
            if (s_store != null && s_sLoadedPath == sPath)
            {
                return s_store;
            }
            s_store = null;
            if (File.Exists(sPath))
            {
                try
                {
                    s_store = JsonSerializer.Deserialize<Store>(File.ReadAllText(sPath));
                }
                catch (JsonException e)
                {
                    Debug.LogWarning("PlayerPrefs: cannot read " + sPath + ": " + e.Message);
                }
            }
            if (s_store == null)
            {
                s_store = new Store();
            }
            s_store.Ints = s_store.Ints ?? new Dictionary<string, int>();
            s_store.Strings = s_store.Strings ?? new Dictionary<string, string>();
            s_sLoadedPath = sPath;
            return s_store;
        }

        static void Save(Store store)
        {
            // Unity keeps changes in memory until PlayerPrefs.Save or quitting, while this stub
            // writes the whole store to the file on each Set or DeleteKey.
            string sPath = Engine.PlayerPrefsPath;
            string sDir = Path.GetDirectoryName(Path.GetFullPath(sPath));
            Directory.CreateDirectory(sDir);
            File.WriteAllText(sPath, JsonSerializer.Serialize(store));
        }
    }
}
