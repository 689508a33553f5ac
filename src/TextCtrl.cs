/*
 * Shows a text label drawn twice, as an edge mesh with the content mesh on top. Sorting keeps
 * content one step above the edge, and scale and text are always set on both. Colour changes apply
 * only to the content. PlayBigScore chains an inherited scale tween into a second stage that
 * shrinks and rises.
 */
using UnityEngine;

public class TextCtrl : MotionBase
{
    private tk2dTextMesh tmContent;
    private tk2dTextMesh tmEdge;

    void Awake()
    {
        tmContent = transform.Find("Content").GetComponent<tk2dTextMesh>();
        tmEdge = transform.Find("Edge").GetComponent<tk2dTextMesh>();
        // 9000 puts the label above most other sprites, with content at 9001.
        SetSortingOrder(9000);
    }

    public void SetColor(Color color)
    {
        tmContent.color = color;
        // Commit rebuilds the mesh so the new colour shows at once.
        tmContent.Commit();
    }

    public void SetScale(Vector3 scale)
    {
        tmEdge.scale = scale;
        tmContent.scale = scale;
    }

    public void SetContent(string content)
    {
        tmContent.text = content;
        tmEdge.text = content;
    }

    public void SetSortingOrder(int order)
    {
        tmEdge.SortingOrder = order;
        tmContent.SortingOrder = order+1;
    }

    public void PlayBigScore(Vector2 pos, float ratio)
    {
        // With ratio 2 the text starts at scale 2, grows to 3 over 0.1 s, then shrinks back to 2
        // over 0.3 s.
        SetScale(ratio * Vector3.one);
        Scale(ratio * 1.5f * Vector3.one, 0.1f);
        // The second stage runs when the first scale finishes, moving the text 180 units above the
        // given cell over 0.7 s.
        OnScaleCompleteFunc += delegate()
        {
            Scale(ratio * Vector3.one, 0.3f);
            MoveLocal(BoardPosHelper.cellXYToPos(pos) + new Vector3(0, 180, 0), 0.7f);
        };
    }

    public void Alpha(float tar, float time)
    {
        LeanTween.alpha(tmContent.gameObject, tar, time).setTextMesh();
        LeanTween.alpha(tmEdge.gameObject, tar, time).setTextMesh();
    }

    public void ResetAlpha()
    {
        // Only alpha is restored, so each mesh keeps its own RGB.
        Color color = tmContent.color;
        color.a = 1f;
        tmContent.color = color;
        color = tmEdge.color;
        color.a = 1f;
        tmEdge.color = color;
    }
}
