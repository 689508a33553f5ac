// Stand-in for NGUI's UIWidget (own code, written from the game's calls).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    protected bool mOriginSet;
    protected int mOriginDepth;

    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

    // The depth the widget had when it started (as built), which PersonHeadUnit.SetDepth offsets from.
    public int originDepth { get { return mOriginSet ? mOriginDepth : depth; } }

    void Start()
    {
        if (!mOriginSet) { mOriginDepth = depth; mOriginSet = true; }
    }
}
