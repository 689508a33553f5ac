// Stand-in for 2D Toolkit's tk2dUIToggleButtonGroup (own code, written from the game's calls).
using System;
using UnityEngine;

// Radio group: exactly the button at SelectedIndex is on. The buttons are toggleBtns, or the
// toggle buttons under this object when none are set. A change fires OnChange and the SendMessage.
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    public tk2dUIToggleButton[] toggleBtns;
    public int selectedIndex;
    public GameObject sendMessageTarget;
    public string SendMessageOnChangeMethodName = "";
    public event Action<tk2dUIToggleButtonGroup> OnChange;

    bool ready, busy;

    public tk2dUIToggleButton[] ToggleBtns { get { Setup(); return toggleBtns; } }

    public int SelectedIndex
    {
        set
        {
            Setup();
            if (value == selectedIndex) return;
            selectedIndex = value;
            Apply();
            if (OnChange != null) OnChange(this);
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnChangeMethodName))
                sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this);
        }
    }

    public tk2dUIToggleButton SelectedToggleButton
    {
        get
        {
            tk2dUIToggleButton[] b = ToggleBtns;
            return selectedIndex >= 0 && selectedIndex < b.Length ? b[selectedIndex] : null;
        }
    }

    public void Awake() { Setup(); }

    void Setup()
    {
        if (ready) return;
        ready = true;
        if (toggleBtns == null || toggleBtns.Length == 0) toggleBtns = GetComponentsInChildren<tk2dUIToggleButton>(true);
        foreach (tk2dUIToggleButton b in toggleBtns)
        {
            if (b == null) continue;
            b.isInToggleGroup = true;
            b.OnToggle += ButtonToggled;
        }
        Apply();
    }

    void Apply()
    {
        busy = true;
        for (int i = 0; i < toggleBtns.Length; i++)
            if (toggleBtns[i] != null) toggleBtns[i].IsOn = i == selectedIndex;
        busy = false;
    }

    void ButtonToggled(tk2dUIToggleButton b)
    {
        if (!busy && b.IsOn) SelectedIndex = Array.IndexOf(toggleBtns, b);
    }
}
