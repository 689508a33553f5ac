// Stand-in for NGUI's UIDragScrollView (own code, written from the game's calls).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    // Not a serialized field, so no placeholder stands in for the scroll view found above.
    protected UIScrollView mScrollView;

    public UIScrollView scrollView
    {
        get { if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(transform); return mScrollView; }
        set { mScrollView = value; }
    }

    // Touch messages on the item are passed to the scroll view it sits in.
    public void OnPress(bool pressed) { if (scrollView != null) mScrollView.Press(pressed); }
}
