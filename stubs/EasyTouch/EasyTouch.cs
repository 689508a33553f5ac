// Stand-in for EasyTouch's EasyTouch class and Gesture (own code, written from the game's calls).
using UnityEngine;

/// <summary>
/// Gesture carries only the touch count and three positions, not the real class's picked object,
/// finger or swipe data, and a new one counts one touch unless set.
/// </summary>
public class Gesture
{
    public int touchCount = 1;
    public Vector2 position, startPosition, deltaPosition;
}

// Gestures are not read from Input here: the host raises them with Raise.
public static class EasyTouch
{
    public delegate void GestureHandler(Gesture gesture);
    public enum EvtType { On_TouchStart, On_TouchDown, On_TouchUp, On_SimpleTap, On_Drag, On_DragEnd }

    public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp, On_SimpleTap, On_Drag, On_DragEnd;
    public static Camera camera;

    public static void SetCamera(Camera cam) { camera = cam; }

    public static void Raise(EvtType evt, Gesture gesture)
    {
        GestureHandler h = null;
        switch (evt)
        {
            case EvtType.On_TouchStart: h = On_TouchStart; break;
            case EvtType.On_TouchDown: h = On_TouchDown; break;
            case EvtType.On_TouchUp: h = On_TouchUp; break;
            case EvtType.On_SimpleTap: h = On_SimpleTap; break;
            case EvtType.On_Drag: h = On_Drag; break;
            case EvtType.On_DragEnd: h = On_DragEnd; break;
        }
        if (h != null) h(gesture);
    }

    public static void Raise(EvtType evt, Vector2 position, Vector2 startPosition, Vector2 deltaPosition, int touchCount = 1)
    {
        Raise(evt, new Gesture { position = position, startPosition = startPosition, deltaPosition = deltaPosition, touchCount = touchCount });
    }
}
