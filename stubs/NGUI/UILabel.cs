// Stand-in for NGUI's UILabel (own code, written from the game's calls).
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";
    public bool applyGradient;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    // Shows or hides the label (MoveHUD's warning): the label's object goes active or inactive.
    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
