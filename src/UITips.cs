/*
 * displayText shows the view, sets the label, and restarts the TweenAlpha with a duration of time
 * seconds.
 */
using UnityEngine;


public class UITips : UIBaseView 
{
    public UILabel commonlabel;
    public UISprite sprite;

    public void displayText(string text,float time)
    {
        Show();
        commonlabel.text = text;
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenAlpha>().duration = time;
        GetComponent<TweenAlpha>().Play();
    }
}
