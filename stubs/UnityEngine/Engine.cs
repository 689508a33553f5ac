// Host-facing control of the UnityEngine stand-in (not a Unity API): frame loop, scenes, settings, log hook (own code).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Every Debug/print line goes here (type, text); default writes to stdout.</summary>
        public static Action<LogType, string> LogHook = (t, s) => Console.WriteLine(t == LogType.Log ? s : t + ": " + s);
        /// <summary>When true, an exception in game code called by the engine is rethrown (Unity logs it and goes on).</summary>
        public static bool ThrowExceptions;
        public static string StreamingAssetsPath = "Data", DataPath = ".", PersistentDataPath = "Save";
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Assets that Resources.Load returns by name (else a blank placeholder is made).</summary>
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        /// <summary>Asset type an untyped Resources.Load(path) makes for a path (exact name, or a prefix ending in '/'), e.g. AudioClip for sound names; default a placeholder GameObject.</summary>
        public static readonly Dictionary<string, Type> AssetTypes = new Dictionary<string, Type>();

        public static void RegisterScene(string name, Action build) { Scenes[name] = build; }
        /// <summary>Loads a scene now (destroys what is not kept by DontDestroyOnLoad, runs its builder).</summary>
        public static void LoadScene(string name) { LoadNow(name); }
        /// <summary>Runs one frame of dt seconds: Start, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys and loads.</summary>
        public static void Step(float dt = 1f / 30) { Frame(dt); }
        /// <summary>Runs frames of dt for the given simulated seconds.</summary>
        public static void Run(float seconds, float dt = 1f / 30) { for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt); }
        /// <summary>Sends OnApplicationQuit to every active object.</summary>
        public static void Quit() { Broadcast("OnApplicationQuit", null); QuitRequested = true; }
        public static bool QuitRequested { get; internal set; }
        public static IList<GameObject> AllObjects { get { return objects.AsReadOnly(); } }
        public static IEnumerable<GameObject> Roots { get { foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) yield return g; } }

        /// <summary>Input for the next Step (the Down/Up flags last one frame).</summary>
        public static void SetMousePosition(Vector3 p) { Input.mouse = p; }
        public static void MouseButton(int button, bool down) { Input.SetButton(button, down); }
        public static void Key(KeyCode k, bool down) { Input.SetKey(k, down); }
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches ?? new Touch[0]; }
        /// <summary>Presses the GUI.Button with this text that an OnGUI pass of the last frame drew (its next call returns true); false if none did.</summary>
        public static bool PressGUIButton(string text) { if (!GUI.drawn.Contains(text)) return false; GUI.pressed = text; return true; }

        /// <summary>Makes a tree built inactive in code (so nothing in it woke) a prefab asset: out of the scene, active, what Resources.Load(name) returns.</summary>
        public static GameObject Prefab(GameObject root, string name)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) { t.go.isAsset = true; objects.Remove(t.go); }
            root._activeSelf = true; Assets[name] = root;
            return root;
        }

        /// <summary>Gives each unset serialized Object field (public or [SerializeField]) of the tree's components a blank
        /// placeholder (a GameObject / a component on one, not in the scene; a blank asset); null arrays and lists become empty.</summary>
        public static void FillUnsetFields(GameObject root)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true)) if (!(c is Transform)) FillUnsetFields(c);
        }
        public static void FillUnsetFields(Component c)
        {
            for (Type t = c.GetType(); t != null && !EngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    object v = f.GetValue(c); Type ft = f.FieldType;
                    if (v is Object ? (Object)v : v != null) continue;
                    if (ft.IsArray) { if (v == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                    if (!typeof(Object).IsAssignableFrom(ft)) continue;
                    if (ft == typeof(GameObject) || ft == typeof(Object)) f.SetValue(c, Placeholder(f.Name));
                    else if (typeof(Component).IsAssignableFrom(ft)) { if (Concrete(ft) != null || ft == typeof(Transform)) f.SetValue(c, Placeholder(f.Name).GetComponent(ft)); }
                    else if (!ft.IsAbstract && ft.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    { var o = (Object)Activator.CreateInstance(ft, true); o._name = f.Name; f.SetValue(c, o); }
                }
        }

        /// <summary>Drops every object, timer, coroutine, registered asset, clock and input state (for a fresh start, e.g. in tests); keeps Scenes, AssetTypes and the paths.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) { g._destroyed = true; foreach (Component c in g.comps) c._destroyed = true; }
            objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); ops.Clear(); Assets.Clear(); UnityEngine.Resources.cache.Clear();
            pendingLevel = null; QuitRequested = false;
            time = delta = unscaledDelta = realtime = levelTime = 0; timeScale = 1; frame = 0;
            Application.loadedLevelName = ""; Application.loadedLevel = 0; PlayerPrefs.Reload(); Input.Reset();
        }
    }
}
