// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (own code, written from the game's calls).
using System.Collections.Generic;

// A sprite collection as a list of sprite names; a blank placeholder collection learns each name
// it is asked for, so ids and names stay paired and a host can show what a sprite displays.
public class tk2dSpriteCollectionData : UnityEngine.MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    public int GetSpriteIdByName(string name)
    {
        if (name == null) return -1;
        int id = spriteNames.IndexOf(name);
        if (id < 0) { spriteNames.Add(name); id = spriteNames.Count - 1; }
        return id;
    }

    public string GetSpriteName(int id)
    {
        return id >= 0 && id < spriteNames.Count ? spriteNames[id] : null;
    }
}
