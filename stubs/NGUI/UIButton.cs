// Stand-in for NGUI's UIButton (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // The button whose onClick is running.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Action<bool> onPress;
    protected bool mIsEnabled = true;

    public bool isEnabled { get { return mIsEnabled && enabled; } set { mIsEnabled = value; } }

    // The sprite shown in the normal state: also put on the button's own sprite.
    public string normalSprite
    {
        set { UISprite sp = GetComponent<UISprite>(); if (sp != null) sp.spriteName = value; }
    }

    // The touch message (sent by the host's click, as NGUI's UICamera sends it).
    public void OnClick()
    {
        if (!isEnabled) return;
        UIButton prev = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = prev; }
    }
}
