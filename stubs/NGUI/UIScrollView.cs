// Stand-in for NGUI's UIScrollView (own code, written from the game's calls).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public delegate void OnDragNotification();

    public OnDragNotification onDragging;
    public OnDragNotification onDragFinished;
    protected bool mStartSet;
    protected Vector3 mStartPos;

    public UIPanel panel { get { UIPanel p = GetComponent<UIPanel>(); return p != null ? p : gameObject.AddComponent<UIPanel>(); } }

    void Awake() { Remember(); }

    void Remember()
    {
        if (mStartSet) return;
        mStartSet = true;
        mStartPos = transform.localPosition;
    }

    // Moves the panel by delta and keeps the view's clip region in place; onDragging follows every move (a drag or a spring).
    public void MoveRelative(Vector3 delta)
    {
        Remember();
        transform.localPosition = transform.localPosition + delta;
        UIPanel p = panel;
        p.clipOffset = new Vector2(p.clipOffset.x - delta.x, p.clipOffset.y - delta.y);
        if (onDragging != null) onDragging();
    }

    // Back to the first position, the view showing the start of the content.
    public void ResetPosition()
    {
        Remember();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        MoveRelative(mStartPos - transform.localPosition);
    }
}
