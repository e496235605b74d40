// Stand-in for the Unity engine (UnityEngine): Application, Time, Input, Debug, PlayerPrefs and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Application, Time, Input, Debug, PlayerPrefs and SceneManager on static
    /// state read from EngineHost.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName; }
        }

        public static string bundleIdentifier
        {
            get { return EngineHost.BundleIdentifier; }
        }

        public static NetworkReachability internetReachability
        {
            get { return EngineHost.ServerUrl != null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void OpenURL(string url)
        {
            // Unlike Unity, which opens the URL in a browser, this stub only records it.
            EngineHost.OpenedUrls.Add(url);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return (float)EngineHost.now; }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static readonly List<string> Entries = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static bool Echo;

        public static bool isDebugBuild
        {
            get { return EngineHost.IsDebugBuild; }
        }

        /// <summary>
        /// Unity writes to its log; here each entry is kept in Entries, and also in Errors for
        /// errors and exceptions. It reaches the console only while Echo is set.
        /// </summary>
        static void Add(string entry, bool error)
        {
            Entries.Add(entry);
            if (error)
            {
                Errors.Add(entry);
            }
            if (Echo)
            {
                Console.WriteLine(entry);
            }
        }

        public static void Log(object message)
        {
            Add("Log: " + (message ?? "Null"), false);
        }

        public static void LogWarning(object message)
        {
            Add("Warning: " + (message ?? "Null"), false);
        }

        public static void LogError(object message)
        {
            Add("Error: " + (message ?? "Null"), true);
        }

        public static void LogException(Exception exception)
        {
            Add("Exception: " + exception, true);
        }
    }

    // Kept in <persistentDataPath>/PlayerPrefs.json, written on every change.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    Load();
                }
                return store;
            }
        }

        internal static void Load()
        {
            loadedFrom = FilePath;
            store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static bool HasKey(string key)
        {
            return Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        static void Remove(string key)
        {
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return Data.Floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Data.Strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.Strings[key] = value;
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Unity finishes loading in a later frame. Here root objects not marked keep are
            // destroyed at once, and the loader runs before this returns.
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in EngineHost.objects.ToArray())
                {
                    if (go.transform.parent == null && !go.keep)
                    {
                        Object.DestroyImmediate(go);
                    }
                }
            }
            if (EngineHost.SceneLoader != null)
            {
                EngineHost.SceneLoader(sceneName);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
