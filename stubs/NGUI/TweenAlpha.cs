// Stand-in for NGUI's TweenAlpha (own code, written from the game's calls).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    protected UIWidget mWidget;
    protected UIPanel mPanel;
    protected float mAlpha = 1f;

    // The alpha of the widget on this object, else of its panel, else of the first widget below it.
    public float value
    {
        get { Find(); return mWidget != null ? mWidget.alpha : mPanel != null ? mPanel.alpha : mAlpha; }
        set
        {
            Find();
            mAlpha = value;
            if (mWidget != null) mWidget.alpha = value;
            else if (mPanel != null) mPanel.alpha = value;
        }
    }

    void Find()
    {
        if (mWidget != null || mPanel != null) return;
        mWidget = GetComponent<UIWidget>();
        if (mWidget == null) mPanel = GetComponent<UIPanel>();
        if (mWidget == null && mPanel == null) mWidget = GetComponentInChildren<UIWidget>();
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}
