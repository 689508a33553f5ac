// Stand-in for UnityEngine's immediate-mode GUI: GUI.Button, which the host can press (own code, written from the game's calls).
namespace UnityEngine
{
    public static class GUI
    {
        // The texts of the buttons drawn in the last OnGUI pass, and the one the host pressed (Engine.PressGUIButton).
        internal static readonly System.Collections.Generic.HashSet<string> drawn = new System.Collections.Generic.HashSet<string>();
        internal static string pressed;
        /// <summary>True once, on the pass after the host pressed a button with this text.</summary>
        public static bool Button(Rect r, string t) { drawn.Add(t); if (t != pressed) return false; pressed = null; return true; }
    }
}
