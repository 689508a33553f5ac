// Stand-in for NGUI's UITexture (own code, written from the game's calls).
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
