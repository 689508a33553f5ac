/*
 * ShowJellyButton adds a TweenScale to every active UIButton, ping-ponging between slightly
 * stretched X and Y scales every half second; each call adds another tween.
 */
using UnityEngine;

public class UIEffect {

    public static void ShowJellyButton()
    {
        UIButton[] btns = GameObject.FindObjectsOfType<UIButton>();
        Debug.Log(btns.Length);
        foreach (var item in btns)
        {
            TweenScale ts = item.gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(1,1.05f,1);
            ts.to = new Vector3(1.1f,1,1);           
            ts.duration = 0.5f;
            ts.style = UITweener.Style.PingPong;
		}
	}
}
