// Stand-in for NGUI's UICenterOnChild (own code, written from the game's calls).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    protected UIScrollView mScrollView;
    protected GameObject mCentered;

    void Start()
    {
        mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
        if (mScrollView != null) mScrollView.onDragFinished += Recenter;
    }

    void OnDestroy()
    {
        if (mScrollView != null) mScrollView.onDragFinished -= Recenter;
    }

    // Springs the scroll view so the child nearest the view's centre comes to the centre; onCenter runs when it arrives.
    public void Recenter()
    {
        if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
        if (mScrollView == null) return;
        Transform sv = mScrollView.transform;
        Vector2 clip = mScrollView.panel.clipOffset;
        Vector3 centre = sv.TransformPoint(new Vector3(clip.x, clip.y, 0));
        Transform best = null;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - centre).sqrMagnitude;
            if (d < bestDist) { bestDist = d; best = t; }
        }
        if (best == null) return;
        mCentered = best.gameObject;
        // The child's place relative to the view centre, in the scroll view's parent space.
        Vector3 offset = best.position - centre;
        if (sv.parent != null) offset = sv.parent.InverseTransformPoint(best.position) - sv.parent.InverseTransformPoint(centre);
        offset.z = 0;
        GameObject go = mCentered;
        SpringPanel.Begin(sv.gameObject, sv.localPosition - offset, springStrength).onFinished = () =>
        {
            if (onCenter != null) onCenter(go);
        };
    }
}
