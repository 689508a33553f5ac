using UnityEngine;

/// <summary>
/// Map button for one level with three mutually exclusive visuals: completed, current and locked.
/// </summary>
public class LevelButton : CommonButton {
    /// <summary>
    /// 点击过的
    /// </summary>
    public GameObject actived;
    /// <summary>
    /// 正在点击的
    /// </summary>
    public GameObject activing;
    /// <summary>
    /// 还未激活的
    /// </summary>
    public GameObject unActive;

    /// <summary>
    /// 显示关卡文字
    /// </summary>
    public UILabel label;
    /// <summary>
    /// 显示星星
    /// </summary>
    public StarCtrl starCtrl;

    /// <summary>
    /// 当前关卡为已完成状态
    /// </summary>
    public void Actived() {
        actived.SetActive(true);
        activing.SetActive(false);
        unActive.SetActive(false);
        // Completed and current levels stay clickable; only the locked state disables the button.
        mIsEnabled = true;
    }
    /// <summary>
    /// 当前关卡为正在进行状态
    /// </summary>
    public void Activing() {
        actived.SetActive(false);
        activing.SetActive(true);
        unActive.SetActive(false);
        mIsEnabled = true;
    }
    /// <summary>
    /// 当前关卡为未激活状态
    /// </summary>
    public void UnActive() {
        actived.SetActive(false);
        activing.SetActive(false);
        unActive.SetActive(true);
        mIsEnabled = false;
    }

    /// <summary>
    /// 显示几颗星
    /// </summary>
    /// <param name="num"></param>
    public void SetStar(int num) {
        // Star display is delegated to the order container, which shows the first num children.
        starCtrl.ShowChilds(num);
    }

}
