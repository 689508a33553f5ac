/*
 * Popup that sets its label text, moves to the given local position or to the local origin when
 * none is passed, then shows itself through the base Show.
 */
using UnityEngine;

public class GameIntroView : UIBaseView
{
    public UILabel label;

    public void Show(string text, Vector3? v = null)
    {
        label.text = text;
        if (v != null)
        {
            transform.localPosition = v.Value;
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }
        Show();
    }
}
