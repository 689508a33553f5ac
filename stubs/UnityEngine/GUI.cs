// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin) and Gizmos: no-ops returning defaults,
// but for GUI.Button(Rect, string), which the host can press (own code, written from the game's calls).
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIContent
    {
        public string text, tooltip; public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public static GUIContent none { get { return new GUIContent(""); } }
    }
    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public Font font; public int fontSize; public FontStyle fontStyle; public TextAnchor alignment; public bool wordWrap, richText, stretchWidth, stretchHeight;
        public GUIStyle() { }
        public GUIStyle(GUIStyle o) { if (o != null) { font = o.font; fontSize = o.fontSize; fontStyle = o.fontStyle; alignment = o.alignment; wordWrap = o.wordWrap; } }
        public static GUIStyle none { get { return new GUIStyle(); } }
    }
    public class GUISkin : ScriptableObject
    {
        public Font font; public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
    }
    public sealed class GUILayoutOption { }
    public static class GUI
    {
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed; public static int depth; public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void Label(Rect r, string t) { }
        public static void Label(Rect r, string t, GUIStyle s) { }
        public static void Label(Rect r, GUIContent c) { }
        public static void Label(Rect r, Texture t) { }
        public static void Box(Rect r, string t) { }
        public static void Box(Rect r, string t, GUIStyle s) { }
        // The texts of the buttons drawn in the last OnGUI pass, and the one the host pressed (Engine.PressGUIButton).
        internal static readonly System.Collections.Generic.HashSet<string> drawn = new System.Collections.Generic.HashSet<string>();
        internal static string pressed;
        /// <summary>True once, on the pass after the host pressed a button with this text.</summary>
        public static bool Button(Rect r, string t) { drawn.Add(t); if (t != pressed) return false; pressed = null; return true; }
        public static bool Button(Rect r, string t, GUIStyle s) { return false; }
        public static bool Button(Rect r, Texture t) { return false; }
        public static bool Button(Rect r, GUIContent c) { return false; }
        public static string TextField(Rect r, string t) { return t; }
        public static string TextField(Rect r, string t, int max) { return t; }
        public static string TextArea(Rect r, string t) { return t; }
        public static bool Toggle(Rect r, bool v, string t) { return v; }
        public static float HorizontalSlider(Rect r, float v, float a, float b) { return v; }
        public static int Toolbar(Rect r, int s, string[] t) { return s; }
        public static void DrawTexture(Rect r, Texture t) { }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha = true, float aspect = 0) { }
        public static Vector2 BeginScrollView(Rect r, Vector2 p, Rect v) { return p; }
        public static void EndScrollView() { }
    }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static void Label(string t, params GUILayoutOption[] o) { }
        public static void Label(string t, GUIStyle s, params GUILayoutOption[] o) { }
        public static void Box(string t, params GUILayoutOption[] o) { }
        public static bool Button(string t, params GUILayoutOption[] o) { return false; }
        public static bool Button(string t, GUIStyle s, params GUILayoutOption[] o) { return false; }
        public static string TextField(string t, params GUILayoutOption[] o) { return t; }
        public static string TextArea(string t, params GUILayoutOption[] o) { return t; }
        public static bool Toggle(bool v, string t, params GUILayoutOption[] o) { return v; }
        public static float HorizontalSlider(float v, float a, float b, params GUILayoutOption[] o) { return v; }
        public static int Toolbar(int s, string[] t, params GUILayoutOption[] o) { return s; }
        public static Vector2 BeginScrollView(Vector2 p, params GUILayoutOption[] o) { return p; }
        public static void EndScrollView() { }
        public static void Space(float p) { }
    }
    public static class Gizmos
    {
        public static Color color = Color.white; public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
    }
}
