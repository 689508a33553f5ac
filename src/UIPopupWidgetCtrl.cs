using UnityEngine;
/// <summary>
/// 弹出物块控制器
/// </summary>
public class UIPopupWidgetCtrl : MonoBehaviour {

    /// <summary>
    /// 未解锁文本释放效果
    /// </summary>
    public UIBaseView unlock;
	void Awake () {
	}

    /// <summary>
    /// 播放未解锁文本
    /// </summary>
    public void ShowUnlock()
    {
        // Plays the unlock text tween forward; hiding resets it to its start.
        unlock.TweenPlayForward();
    }
    /// <summary>
    /// 隐藏未解锁文本
    /// </summary>
    public void HideUnlock()
    {
        unlock.TweenReset();
    }

}
