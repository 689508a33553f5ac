/*
 * On click, calls GUIUtil.HideAllTip, then invokes onClick if one is assigned.
 */
using UnityEngine;
using System;

public class ClickColliderView : MonoBehaviour 
{
    public Action onClick;

    void OnClick()
    {
        GUIUtil.HideAllTip();
        if (onClick != null)
        {
            onClick();
        }
    }
}
