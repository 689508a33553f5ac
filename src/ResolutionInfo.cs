/*
 * Plain holder for a screen size and its bottom-left position.
 */
using UnityEngine;

public class ResolutionInfo
{
    public float Width;
    public float Height;
    public Vector2 LeftBottomPos;
}
