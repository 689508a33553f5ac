// Stand-in for 2D Toolkit's tk2dUIToggleButton (own code, written from the game's calls).
using System;
using UnityEngine;

// Flips IsOn on each click of the tk2dUIItem on its object (added if missing; in a group a click
// only turns it on); a change shows onStateObject or offStateObject, fires OnToggle and
// SendMessages SendMessageOnToggleMethodName.
public class tk2dUIToggleButton : MonoBehaviour
{
    public GameObject onStateObject, offStateObject;
    public bool isInToggleGroup;
    public GameObject sendMessageTarget;
    public string SendMessageOnToggleMethodName = "";
    public event Action<tk2dUIToggleButton> OnToggle;
    tk2dUIItem uiItem;

    [SerializeField] bool isOn;
    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            ShowState();
            if (OnToggle != null) OnToggle(this);
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnToggleMethodName))
                sendMessageTarget.SendMessage(SendMessageOnToggleMethodName, this);
        }
    }

    public void OnEnable()
    {
        if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
        if (uiItem == null) uiItem = gameObject.AddComponent<tk2dUIItem>();
        uiItem.OnClick -= ButtonClick;
        uiItem.OnClick += ButtonClick;
        ShowState();
    }

    public void OnDisable()
    {
        if (uiItem != null) uiItem.OnClick -= ButtonClick;
    }

    void ButtonClick()
    {
        if (isInToggleGroup) IsOn = true;
        else IsOn = !IsOn;
    }

    void ShowState()
    {
        if (onStateObject != null) onStateObject.SetActive(isOn);
        if (offStateObject != null) offStateObject.SetActive(!isOn);
    }
}
