// Stand-in for NGUI's UIToggle (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> all = new List<UIToggle>();

    // Toggles sharing a non-zero group act as radio buttons.
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    protected bool mValue;

    void Awake() { if (!all.Contains(this)) all.Add(this); }
    void OnDestroy() { all.Remove(this); }

    public bool value
    {
        get { return mValue; }
        set
        {
            if (!all.Contains(this)) all.Add(this);
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle t in all.ToArray())
                    if (t != this && t != null && t.group == group) t.value = false;
            EventDelegate.Execute(onChange);
        }
    }

    // A tap turns it on (or flips it when it is not in a group).
    public void OnClick() { value = group != 0 ? true : !mValue; }
}
