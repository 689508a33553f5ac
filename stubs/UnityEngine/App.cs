// Stand-in for UnityEngine's Application, Debug, SystemInfo, PlayerPrefs, Random, Resources, Screen, Handheld, SceneManager (own code, written from the game's calls).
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
        static void Out(LogType t, object m) { var h = Engine.LogHook; if (h != null) h(t, m == null ? "Null" : m.ToString()); }
        public static void Log(object m) { Out(LogType.Log, m); }
        public static void Log(object m, Object context) { Out(LogType.Log, m); }
        public static void LogWarning(object m) { Out(LogType.Warning, m); }
        public static void LogWarning(object m, Object context) { Out(LogType.Warning, m); }
        public static void LogError(object m) { Out(LogType.Error, m); }
        public static void LogError(object m, Object context) { Out(LogType.Error, m); }
        public static void LogException(Exception e) { Out(LogType.Exception, e); }
        public static void LogException(Exception e, Object context) { Out(LogType.Exception, e); }
        public static void Assert(bool c) { if (!c) Out(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool c, object m) { if (!c) Out(LogType.Assert, m); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float d = 0, bool depthTest = true) { }
        public static void DrawRay(Vector3 a, Vector3 dir, Color c = default(Color), float d = 0, bool depthTest = true) { }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static string streamingAssetsPath { get { return Path.GetFullPath(Engine.StreamingAssetsPath); } }
        public static string dataPath { get { return Path.GetFullPath(Engine.DataPath); } }
        public static string persistentDataPath { get { string p = Path.GetFullPath(Engine.PersistentDataPath); Directory.CreateDirectory(p); return p; } }
        public static string version { get { return "1.0"; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { LoadLevel(Engine.Scenes.Keys.ElementAtOrDefault(index) ?? index.ToString()); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation(); op.complete = () => Engine.LoadNow(name); Engine.ops.Add(op); return op;
        }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.Scenes.Keys.ElementAtOrDefault(index) ?? index.ToString()); }
        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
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
        static void Set(string k, string v) { D[k] = v; Save(); }
        public static void SetInt(string k, int v) { Set(k, "i" + v); }
        public static void SetFloat(string k, float v) { Set(k, "f" + v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string k, string v) { Set(k, "s" + v); }
        static string Get(string k, char type) { string v; return D.TryGetValue(k, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }
        public static int GetInt(string k, int d = 0) { string v = Get(k, 'i'); int r; return v != null && int.TryParse(v, out r) ? r : d; }
        public static float GetFloat(string k, float d = 0) { string v = Get(k, 'f'); float r; return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : d; }
        public static string GetString(string k, string d = "") { return Get(k, 's') ?? d; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        static int _seed;
        public static int seed { get { return _seed; } set { _seed = value; rng = new System.Random(value); } }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1); return v; } }
        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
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
            if (type == typeof(Object) || type == typeof(GameObject)) o = Engine.Placeholder(name);
            else if (typeof(Component).IsAssignableFrom(type)) o = Engine.Placeholder(name).GetComponent(type);
            if (o is GameObject) ((GameObject)o).isResource = true; else if (o is Component) ((Component)o).go.isResource = true;
            else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o._name = name; }
            if (o) cache[key] = o;
            return o;
        }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string p = path.TrimEnd('/') + "/";
            return Engine.Assets.Where(kv => (kv.Key.StartsWith(p) || path == "") && type.IsInstanceOfType(kv.Value)).OrderBy(kv => kv.Key).Select(kv => kv.Value).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { _asset = Load(path, type), _progress = 1, _done = true }; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _progress = 1, _done = true }; }
    }

    public static class Screen
    {
        public static int width = 640, height = 960;
        public static float dpi = 320;
        public static bool fullScreen { get; set; }
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black); }
        public static bool PlayFullScreenMovie(string path, Color bg, FullScreenMovieControlMode c = FullScreenMovieControlMode.Full, FullScreenMovieScalingMode s = FullScreenMovieScalingMode.AspectFit)
        { Engine.Movies.Add(path); Debug.Log("PlayFullScreenMovie " + path); return true; }
    }
}
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name; public int buildIndex;
    }
    public enum LoadSceneMode { Single, Additive }
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
        public static void LoadScene(int index) { Application.LoadLevel(index); }
        public static void LoadScene(string name, LoadSceneMode mode) { Application.LoadLevel(name); }
        public static AsyncOperation LoadSceneAsync(string name) { return Application.LoadLevelAsync(name); }
        public static AsyncOperation LoadSceneAsync(int index) { return Application.LoadLevelAsync(index); }
    }
}
