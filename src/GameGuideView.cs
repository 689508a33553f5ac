/*
 * Guide view whose one action only hides the view.
 */
using UnityEngine;

public class GameGuideView : UIBaseView
{
    /// <summary>
    /// 隐藏引导界面并开始游戏
    /// </summary>
    public void HideGuideViewAndStartGame()
    {
        Hide();
    }
}
