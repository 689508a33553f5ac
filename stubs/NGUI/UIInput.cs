// Stand-in for NGUI's UIInput (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    protected string mValue = "";

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
    }

    // The typed text: shown on the label; a change runs onChange.
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            Fire(onChange);
        }
    }

    void Fire(List<EventDelegate> list)
    {
        EventDelegate.Execute(list);
    }
}
