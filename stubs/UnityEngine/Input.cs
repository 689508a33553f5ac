// Stand-in for UnityEngine's Input, Touch, TouchPhase, KeyCode (own code, written from the game's calls); state is set by the host through Engine.
using System.Collections.Generic;
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId; public Vector2 position, deltaPosition; public float deltaTime; public int tapCount; public TouchPhase phase;
    }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Menu = 319
    }

    /// <summary>
    /// Nothing is polled from a device, unlike Unity. State changes only through SetKey, SetButton,
    /// mouse and touchList, and GetKeyDown and GetMouseButtonUp stay true until EndFrame runs.
    /// </summary>
    public static class Input
    {
        internal static Vector3 mouse;
        internal static Touch[] touchList = new Touch[0];
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        internal static void SetButton(int b, bool d) { SetKey(KeyCode.Mouse0 + b, d); }
        internal static void SetKey(KeyCode k, bool d)
        {
            int c = (int)k;
            if (d) { if (held.Add(c)) down.Add(c); } else if (held.Remove(c)) up.Add(c);
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            var l = new List<Touch>();
            foreach (Touch t in touchList) if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) { Touch n = t; n.phase = TouchPhase.Stationary; n.deltaPosition = Vector2.zero; l.Add(n); }
            touchList = l.ToArray();
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); touchList = new Touch[0]; mouse = Vector3.zero; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButtonUp(int b) { return up.Contains((int)KeyCode.Mouse0 + b); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains((int)k); }
    }
}
