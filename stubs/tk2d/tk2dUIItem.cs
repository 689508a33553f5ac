// Stand-in for 2D Toolkit's tk2dUIItem (own code, written from the game's calls).
using System;
using UnityEngine;

// A touchable control. Press / Release / SimulateClick stand for a touch: they fire the events and
// SendMessage the named methods on sendMessageTarget (with this item), as the touch manager would.
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    public event Action OnDown, OnUp, OnClick, OnRelease;
    public event Action<tk2dUIItem> OnDownUIItem, OnUpUIItem, OnClickUIItem, OnReleaseUIItem;

    bool isPressed;

    public void Press()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        isPressed = true;
        Fire(OnDown, OnDownUIItem, SendMessageOnDownMethodName);
    }

    public void Release(bool inside = true)
    {
        if (!isPressed) return;
        isPressed = false;
        if (inside)
        {
            Fire(OnUp, OnUpUIItem, SendMessageOnUpMethodName);
            Fire(OnClick, OnClickUIItem, SendMessageOnClickMethodName);
        }
        Fire(OnRelease, OnReleaseUIItem, SendMessageOnReleaseMethodName);
    }

    public void SimulateClick()
    {
        Press();
        Release(true);
    }

    void Fire(Action a, Action<tk2dUIItem> b, string method)
    {
        if (a != null) a();
        if (b != null) b(this);
        if (sendMessageTarget != null && !string.IsNullOrEmpty(method)) sendMessageTarget.SendMessage(method, this);
    }
}
