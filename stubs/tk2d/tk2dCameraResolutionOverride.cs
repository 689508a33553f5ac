// Stand-in for 2D Toolkit's tk2dCameraResolutionOverride (own code, written from the game's calls).
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraResolutionOverride
{
    public enum FitMode { Constant, Center }

    public string name = "Override";
    public float scale = 1f;
    public Vector2 offsetPixels = new Vector2(0, 0);
    public FitMode fitMode = FitMode.Constant;
}
