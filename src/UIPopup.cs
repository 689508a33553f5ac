/*
 * Shows a message popup with yes and no buttons wired in Awake to OnClickYes and OnClickNo.
 * ShowPopup sets the text, shows or hides both buttons together, and clears both callbacks before
 * adding the new ones, so handlers from an earlier popup never fire; a null callback leaves that
 * button doing nothing. The shown click handlers do not hide the popup.
 */
using UnityEngine;
using System;

public class UIPopup : UIBaseView
{
    public UILabel lbText;
    public UIButton yesBtn;
    public UIButton noBtn;
    public Action onYesClick;
    public Action onNoClick;

    void Awake()
    {
        yesBtn.onClick.Add(new EventDelegate(this, "OnClickYes"));
        noBtn.onClick.Add(new EventDelegate(this, "OnClickNo"));
    }

    public void ShowPopup(string text, bool enableBtn, Action yesCallback = null, Action noCallback = null)
    {
        Show();
        lbText.text = text;
        yesBtn.gameObject.SetActive(enableBtn);
        noBtn.gameObject.SetActive(enableBtn);
        onYesClick = null;
        onNoClick = null;
        if (yesCallback != null)
        {
            onYesClick += yesCallback;
        }
        if (noCallback != null)
        {
            onNoClick += noCallback;
        }
    }

    void OnClickYes()
    {
        if (onYesClick != null)
        {
            onYesClick();
        }
    }

    void OnClickNo()
    {
        if (onNoClick != null)
        {
            onNoClick();
        }
    }
}
