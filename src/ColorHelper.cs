using UnityEngine;

/// <summary>
/// Colours from 0..255 components, and the colour of each bomb tier.
/// </summary>
public class ColorHelper
{
    private static ColorHelper _instance;

    // The piece colours in ChessType order: RED, GREEN, BLUE, YELLOW, CYAN, PURPLE.
    private static readonly Color[] bombColors = {
        CreateColor(255, 64, 64, 255),
        CreateColor(64, 230, 64, 255),
        CreateColor(64, 128, 255, 255),
        CreateColor(255, 230, 32, 255),
        CreateColor(32, 230, 230, 255),
        CreateColor(200, 64, 255, 255),
    };

    public static ColorHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ColorHelper();
            }
            return _instance;
        }
    }

    public static Color CreateColor(int r, int g, int b, int a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Tier 1 is red and each next tier takes the next piece colour, starting over after purple.
    /// </summary>
    public Color GetBombColor(int tier)
    {
        int n = bombColors.Length;
        return bombColors[((tier - 1) % n + n) % n];
    }
}
