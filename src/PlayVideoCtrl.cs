/*
 * Toggles a sprite-animation preview on click and keeps at most one playing through the static
 * current field.
 */
using UnityEngine;

public class PlayVideoCtrl : MonoBehaviour {
    public static PlayVideoCtrl current;

    public GameObject arrow;

    UISpriteAnimation mAnim;
    bool mIsPlaying;

    public bool isPlaying { get { return mIsPlaying; } 
        set {
            mIsPlaying = value;
            // Playing runs the animation and hides the arrow; stopping does the reverse.
            mAnim.enabled = mIsPlaying;
            arrow.SetActive(!mIsPlaying);
        } 
    }

    void Awake() {
        mAnim = GetComponentInChildren<UISpriteAnimation>();
        mIsPlaying = false;
    }

    public void OnClick()
    {
        isPlaying = !isPlaying;
        // Starting this preview stops whichever other preview was current.
        if (PlayVideoCtrl.current != null && PlayVideoCtrl.current != this) PlayVideoCtrl.current.isPlaying = false;
        if (mIsPlaying) PlayVideoCtrl.current = this;
    }
}
