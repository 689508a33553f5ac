// Stand-in for NGUI's TypewriterEffect (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public float fadeInTime;
    public bool keepFullDimensions;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    protected string mFullText;
    protected int mShown;
    protected float mCarry;
    protected float mFadeLeft;
    protected bool mActive = true;
    protected UILabel mLabel;

    // The text to type out; the label may be cleared after this call (GameGuideTipView).
    public void SetText(string text)
    {
        mFullText = text ?? "";
        mShown = 0;
        mCarry = 0f;
        mFadeLeft = fadeInTime;
        mActive = true;
        Label();
        if (mLabel != null) mLabel.text = "";
    }

    UILabel Label()
    {
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        return mLabel;
    }

    void Update()
    {
        if (!mActive || Label() == null) return;
        if (mFullText == null) { mFullText = mLabel.text; mLabel.text = ""; mFadeLeft = fadeInTime; }
        if (mShown < mFullText.Length)
        {
            mCarry += Mathf.Max(1, charsPerSecond) * Time.deltaTime;
            while (mCarry >= 1f && mShown < mFullText.Length)
            {
                mShown = NextStop(mShown);
                mCarry -= 1f;
            }
            mLabel.text = mFullText.Substring(0, mShown);
            return;
        }
        // The last character's fade-in runs out before the effect ends.
        mFadeLeft -= Time.deltaTime;
        if (mFadeLeft <= 0f) Done();
    }

    // One more character; a colour/style tag like [ff0000], [b] or [-] comes whole with the character after it.
    int NextStop(int i)
    {
        while (i < mFullText.Length && mFullText[i] == '[')
        {
            int end = mFullText.IndexOf(']', i);
            if (end < 0 || end - i > 8) break;
            i = end + 1;
        }
        return Mathf.Min(i + 1, mFullText.Length);
    }

    void Done()
    {
        mActive = false;
        if (mLabel != null) mLabel.text = mFullText;
        EventDelegate.Execute(onFinished);
    }
}
