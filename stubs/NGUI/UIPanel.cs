// Stand-in for NGUI's UIPanel (own code, written from the game's calls).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public int startingRenderQueue = 3000;
    // Offset of the clipped view inside the panel: moves opposite to the panel so the view stays put.
    public Vector2 clipOffset;
}
