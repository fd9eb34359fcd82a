// Stand-in for the Unity engine (UnityEngine): the player loop, time, input, screen, application and log.
// Engine is this stand-in's own class (not Unity's): the host and the tests start the world and run frames with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Stand-in only: what the engine host does — start, run frames, feed input, quit.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool quitRequested;
        internal static string dataPath;

        /// <summary>Where Debug.Log and Application.OpenURL print.</summary>
        public static TextWriter Out = Console.Out;
        public static bool Running { get; private set; }

        /// <summary>Starts an empty world whose persistent data lives in the given folder.</summary>
        public static void Start(string persistentDataPath)
        {
            Clear();
            pending.Clear(); down.Clear();
            Time.Reset();
            Input.mousePosition = Vector3.zero;
            quitRequested = false;
            dataPath = persistentDataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
            Running = true;
        }

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            if (!Running) return;
            Time.Advance();
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
            List<MonoBehaviour> all = Behaviours();
            foreach (var b in all)
                if (b.isActiveAndEnabled && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in all) if (b.isActiveAndEnabled && b.started) b.Call("Update");
            foreach (var b in all) if (!b.destroyed) b.StepCoroutines();
            foreach (var b in all) if (b.isActiveAndEnabled && b.started) b.Call("LateUpdate");
            down.Clear();
            if (quitRequested) Quit();
        }

        /// <summary>The application quits: OnApplicationQuit everywhere, PlayerPrefs written, the world emptied.</summary>
        public static void Quit()
        {
            if (!Running) return;
            foreach (var b in Behaviours()) b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
            Clear();
            Running = false;
        }

        static void Clear()
        {
            foreach (var root in objects.Where(g => g.transform.parent == null).ToList()) root.DestroyTree();
        }

        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) { pending.Add(key); }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Notes which behaviours in this tree are now active and enabled (they get Start and Update).</summary>
        internal static void Refresh(GameObject root)
        {
            if (!root.inScene) return;
            foreach (var g in root.Tree())
                foreach (var b in g.components.OfType<Behaviour>())
                    b.enabledState = g.activeInHierarchy && b.enabled && !b.destroyed;
        }
    }

    public static class Time
    {
        const double Step = 1.0 / 60;
        internal static double timeAsDouble, unscaledTimeAsDouble;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)timeAsDouble; } }

        internal static void Reset() { timeAsDouble = unscaledTimeAsDouble = 0; timeScale = 1; deltaTime = 0; }

        internal static void Advance()
        {
            deltaTime = (float)(Step * timeScale);
            timeAsDouble += Step * timeScale;
            unscaledTimeAsDouble += Step;
        }
    }

    public enum KeyCode { Escape = 27, Mouse0 = 323 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return Engine.dataPath; } }
        public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in a file under persistentDataPath: read at start, written by Save and at quit.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(p => string.Join("\t", p.Key, p.Value is int ? "i" : "s",
                Uri.EscapeDataString(p.Value.ToString()))));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] part = line.Split('\t');
                string text = Uri.UnescapeDataString(part[2]);
                values[part[0]] = part[1] == "i" ? int.Parse(text) : (object)text;
            }
        }
    }
}
