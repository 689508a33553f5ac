// Stand-in for NGUI's UIAtlas (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class SpriteData { public string name; public int width, height; }

    public UIAtlas replacement;
    public List<SpriteData> spriteList = new List<SpriteData>();

    UIAtlas Real() { return replacement != null && replacement != this ? replacement.Real() : this; }

    public SpriteData GetSprite(string name)
    {
        foreach (SpriteData d in Real().spriteList) if (d.name == name) return d;
        return null;
    }

    // Names of the sprites starting with prefix, in name order (UISpriteAnimation's frames).
    public List<string> GetListOfSprites(string prefix)
    {
        List<string> list = new List<string>();
        foreach (SpriteData d in Real().spriteList)
            if (string.IsNullOrEmpty(prefix) || d.name.StartsWith(prefix)) list.Add(d.name);
        list.Sort(System.StringComparer.Ordinal);
        return list;
    }
}
