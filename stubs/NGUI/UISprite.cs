// Stand-in for NGUI's UISprite (own code, written from the game's calls).
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    // Takes the sprite's size in its atlas (unchanged when the atlas does not hold it).
    public void MakePixelPerfect()
    {
        UIAtlas.SpriteData d = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (d != null) { width = d.width; height = d.height; }
    }
}
