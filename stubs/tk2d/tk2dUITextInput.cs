// Stand-in for 2D Toolkit's tk2dUITextInput (own code, written from the game's calls).
using System;
using UnityEngine;

// A text field: setting Text (the host types into it) shows it on inputLabel, fires OnTextChange
// and SendMessages SendMessageOnTextChangeMethodName when it changes.
public class tk2dUITextInput : MonoBehaviour
{
    public tk2dTextMesh inputLabel;
    public int maxCharacterLength = 30;
    public GameObject sendMessageTarget;
    public string SendMessageOnTextChangeMethodName = "";
    public event Action<tk2dUITextInput> OnTextChange;

    [SerializeField] string text = "";
    public string Text
    {
        get { return text; }
        set
        {
            value = value ?? "";
            if (maxCharacterLength > 0 && value.Length > maxCharacterLength) value = value.Substring(0, maxCharacterLength);
            if (value == text) return;
            text = value;
            if (inputLabel != null) inputLabel.text = text;
            if (OnTextChange != null) OnTextChange(this);
            if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnTextChangeMethodName))
                sendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this);
        }
    }
}
