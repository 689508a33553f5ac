// Stand-in for 2D Toolkit's tk2dUIProgressBar (own code, written from the game's calls).
using System;
using UnityEngine;

// Value in 0..1; a change scales scalableBar along x when one is set and fires OnProgressChange.
public class tk2dUIProgressBar : MonoBehaviour
{
    public Transform scalableBar;
    public event Action<float> OnProgressChange;

    [SerializeField] float percent;
    public float Value
    {
        get { return percent; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == percent) return;
            percent = v;
            if (scalableBar != null) { Vector3 s = scalableBar.localScale; s.x = v; scalableBar.localScale = s; }
            if (OnProgressChange != null) OnProgressChange(v);
        }
    }
}
