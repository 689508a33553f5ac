// Stand-in for UnityEngine's Application, Debug, SystemInfo, PlayerPrefs, Random, Resources, Screen, Handheld (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Debug
    {
        /// <summary>
        /// Messages reach only Engine.LogHook and are dropped when no hook is set; Unity's Debug
        /// always writes them to its log.
        /// </summary>
        static void Out(LogType t, object m) { var h = Engine.LogHook; if (h != null) h(t, m == null ? "Null" : m.ToString()); }
        public static void Log(object m) { Out(LogType.Log, m); }
        public static void LogWarning(object m) { Out(LogType.Warning, m); }
        public static void LogError(object m) { Out(LogType.Error, m); }
        public static void LogException(Exception e) { Out(LogType.Exception, e); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// The value is dropped; Unity keeps it and caps the frame rate with it.
        /// </summary>
        public static int targetFrameRate { set { } }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static string streamingAssetsPath { get { return Path.GetFullPath(Engine.StreamingAssetsPath); } }
        public static string dataPath { get { return Path.GetFullPath(Engine.DataPath); } }
        public static string persistentDataPath { get { string p = Path.GetFullPath(Engine.PersistentDataPath); Directory.CreateDirectory(p); return p; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation(); op.complete = () => Engine.LoadNow(name); Engine.ops.Add(op); return op;
        }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-" + Environment.MachineName.ToLowerInvariant(); } }
        public static int systemMemorySize { get { return 4096; } }
        public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string file;
        static Dictionary<string, string> D
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (data == null || file != f)
                {
                    file = f; data = new Dictionary<string, string>();
                    if (File.Exists(f)) foreach (string l in File.ReadAllLines(f)) { int i = l.IndexOf('\t'); if (i > 0) data[Uri.UnescapeDataString(l.Substring(0, i))] = Uri.UnescapeDataString(l.Substring(i + 1)); }
                }
                return data;
            }
        }
        internal static void Reload() { data = null; }
        public static void Save() { var d = D; File.WriteAllLines(file, d.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)).ToArray()); }
        /// <summary>
        /// Every set rewrites the whole file at once; Unity's PlayerPrefs keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string k, string v) { D[k] = v; Save(); }
        public static void SetInt(string k, int v) { Set(k, "i" + v); }
        public static void SetString(string k, string v) { Set(k, "s" + v); }
        static string Get(string k, char type) { string v; return D.TryGetValue(k, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }
        public static int GetInt(string k, int d = 0) { string v = Get(k, 'i'); int r; return v != null && int.TryParse(v, out r) ? r : d; }
        public static string GetString(string k, string d = "") { return Get(k, 's') ?? d; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            Object o;
            if (Engine.Assets.TryGetValue(path, out o) && o) return type.IsInstanceOfType(o) ? o : (o is GameObject && typeof(Component).IsAssignableFrom(type) ? ((GameObject)o).GetComponent(type) : null);
            if (type == typeof(Object))
            {
                Type at;
                if (Engine.AssetTypes.TryGetValue(path, out at)) type = at;
                else foreach (var kv in Engine.AssetTypes) if (kv.Key.EndsWith("/") && path.StartsWith(kv.Key)) type = kv.Value;
            }
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out o) && o) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // A missing asset yields an Engine.Placeholder object, or a new instance of a concrete
            // type, and is cached; Unity's Resources.Load returns null for a missing asset.
            if (type == typeof(Object) || type == typeof(GameObject)) o = Engine.Placeholder(name);
            else if (typeof(Component).IsAssignableFrom(type)) o = Engine.Placeholder(name).GetComponent(type);
            if (o is GameObject) ((GameObject)o).isResource = true; else if (o is Component) ((Component)o).go.isResource = true;
            else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o._name = name; }
            if (o) cache[key] = o;
            return o;
        }
        public static Object[] LoadAll(string path, Type type)
        {
            string p = path.TrimEnd('/') + "/";
            return Engine.Assets.Where(kv => (kv.Key.StartsWith(p) || path == "") && type.IsInstanceOfType(kv.Value)).OrderBy(kv => kv.Key).Select(kv => kv.Value).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _progress = 1, _done = true }; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable values of 640 by 960 at 320 dpi; Unity reads them from the
        /// real display.
        /// </summary>
        public static int width = 640, height = 960;
        public static float dpi = 320;
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs the path and reports success; Unity plays the movie on mobile devices.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bg, FullScreenMovieControlMode c = FullScreenMovieControlMode.Full, FullScreenMovieScalingMode s = FullScreenMovieScalingMode.AspectFit)
        { Debug.Log("PlayFullScreenMovie " + path); return true; }
    }
}
namespace UnityEngine.SceneManagement
{
    // The namespace that AchievementController's using names; nothing in it is called.
    public enum LoadSceneMode { Single, Additive }
}
