// Stand-in for NGUI's UISpriteAnimation (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
    public bool loop = true;

    protected UISprite mSprite;
    protected List<string> mFrames = new List<string>();
    protected string mFramesPrefix;
    protected int mIndex;
    protected float mDelta;
    protected bool mActive = true;

    // The frames are the sprite's atlas sprites whose names start with namePrefix, in name order.
    void Rebuild()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        if (mFramesPrefix == namePrefix && mFrames.Count > 0) return;
        mFramesPrefix = namePrefix;
        mFrames = mSprite != null && mSprite.atlas != null ? mSprite.atlas.GetListOfSprites(namePrefix) : new List<string>();
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        Rebuild();
        if (mFrames.Count < 2) return;
        mDelta += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (mDelta >= step && mActive)
        {
            mDelta -= step;
            if (++mIndex >= mFrames.Count)
            {
                if (loop) mIndex = 0;
                else { mIndex = mFrames.Count - 1; mActive = false; }
            }
            mSprite.spriteName = mFrames[mIndex];
        }
    }

    // Back to the first frame, playing.
    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        Rebuild();
        if (mSprite != null && mFrames.Count > 0) mSprite.spriteName = mFrames[0];
    }
}
