using UnityEngine;

/// <summary>
/// Screen facts from UnityEngine.Screen, and screen areas in pixels with the origin at the bottom
/// left.
/// </summary>
public class DisplayMetrics
{
    // Used when the platform does not report its dpi (Screen.dpi is 0).
    private const float DefaultDPI = 160f;
    // Diagonal in inches from which a device counts as a big screen (a tablet).
    private const float BigScreenInches = 7f;

    public static int WidthPixels
    {
        get { return Screen.width; }
    }

    public static int HeightPixels
    {
        get { return Screen.height; }
    }

    public static float XDPI
    {
        get { return Screen.dpi > 0f ? Screen.dpi : DefaultDPI; }
    }

    public static float YDPI
    {
        get { return XDPI; }
    }

    public static int DensityDPI
    {
        get { return Mathf.RoundToInt(XDPI); }
    }

    /// <summary>
    /// The screen diagonal in inches.
    /// </summary>
    public static float ScreenSize
    {
        get
        {
            float w = WidthPixels / XDPI;
            float h = HeightPixels / YDPI;
            return Mathf.Sqrt(w * w + h * h);
        }
    }

    public static bool isBigScreenDevice()
    {
        return ScreenSize >= BigScreenInches;
    }

    /// <summary>
    /// The full-width area from bottomRatio of the screen height up to the top.
    /// </summary>
    public static ResolutionInfo GetResolutionInfo(bool isBig, float bottomRatio)
    {
        return GetResolutionInfoBetweenRatio(isBig, bottomRatio, 1f);
    }

    /// <summary>
    /// The full-width band between bottomRatio and topRatio of the screen height. The band is the
    /// same for both layouts (isBig): the caller fits its content to the band's width or height.
    /// </summary>
    public static ResolutionInfo GetResolutionInfoBetweenRatio(bool isBig, float bottomRatio, float topRatio)
    {
        ResolutionInfo info = new ResolutionInfo();
        info.Width = WidthPixels;
        info.Height = HeightPixels * (topRatio - bottomRatio);
        info.LeftBottomPos = new Vector2(0f, HeightPixels * bottomRatio);
        return info;
    }
}
