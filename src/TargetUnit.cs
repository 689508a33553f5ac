/*
 * Sets both sprites to the same sprite name and resizes each to its pixel-perfect size.
 */
using UnityEngine;

public class TargetUnit : MonoBehaviour {

    public UISprite sp1;
    public UISprite sp2;

    public void Show(string spriteName)
    {
        sp1.spriteName = spriteName;
        sp1.MakePixelPerfect();
        sp2.spriteName = spriteName;
        sp2.MakePixelPerfect();
    }
}
