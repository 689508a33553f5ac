// Stand-in for 2D Toolkit's tk2dCamera (own code, written from the game's calls).
using UnityEngine;

// A pixel camera over the screen: the first resolution override gives the zoom (scale) and the
// screen offset of the world origin (offsetPixels, or the native area centred for FitMode.Center).
public class tk2dCamera : MonoBehaviour
{
    public int nativeResolutionWidth = 1536;
    public int nativeResolutionHeight = 2048;
    public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };

    tk2dCameraResolutionOverride Current
    {
        get { return resolutionOverride != null && resolutionOverride.Length > 0 && resolutionOverride[0] != null ? resolutionOverride[0] : new tk2dCameraResolutionOverride(); }
    }

    float Scale { get { float s = Current.scale; return s > 0 ? s : 1f; } }

    public Vector2 TargetResolution { get { return new Vector2(Screen.width, Screen.height); } }

    public Vector2 ScreenOffset
    {
        get
        {
            tk2dCameraResolutionOverride o = Current;
            if (o.fitMode == tk2dCameraResolutionOverride.FitMode.Center)
                return new Vector2((Screen.width - nativeResolutionWidth * Scale) / 2f, (Screen.height - nativeResolutionHeight * Scale) / 2f);
            return o.offsetPixels;
        }
    }

    // The visible area in world units, the world origin sitting at ScreenOffset pixels.
    public Rect ScreenExtents
    {
        get
        {
            float s = Scale; Vector2 off = ScreenOffset;
            return new Rect(-off.x / s, -off.y / s, Screen.width / s, Screen.height / s);
        }
    }
}
