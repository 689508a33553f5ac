/*
 * Level-mode menu: Show sets Config.mode and shows goTanhao only while UserModel reports a reward
 * ready. Its buttons hide it, play BgCullView forward and tween the map's levels out, after
 * opening the reward or skill view where needed.
 */
using UnityEngine;

public class LevelModeView : UIBaseView {

    public GameObject goTanhao;

    public override void Show() {
        base.Show();
        Config.mode = GameMode.LevelMode;

        UpdateView();
    }

    void HideAndPlayOther() {
        Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
        ViewHelp.GetView<LevelMapView>().TweenHideAllLevels();
    }

    public void OnStoreBtnClick() {
        HideAndPlayOther();
    }

    public void OnRewardBtnClick() {
        ViewHelp.GetView<RewardView>().TweenPlayForward();
        HideAndPlayOther();
    }

    public void OnSkillBtnClick() {
        ViewHelp.GetView<SkillView>().TweenPlayForward();
        HideAndPlayOther();
    }

    /// <summary>
    /// Returns to the main menu and plays the level map's tween in reverse.
    /// </summary>
    public void Back() {
        Hide();

        ViewHelp.GetView<MainMenuView>().TweenPlayForward();
        ViewHelp.GetView<LevelMapView>().TweenPlayReverse();
    }

    public void UpdateView() {
        if (SingletonO<UserModel>.instance.IsRewardReady()) {
            goTanhao.SetActive(true);
        } else {
            goTanhao.SetActive(false);
        }
    }
}
