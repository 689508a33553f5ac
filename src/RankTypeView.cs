using UnityEngine;

/// <summary>
/// Picker for which mode's leaderboard to show; all three buttons run the same handler, which
/// tells them apart by the pressed button.
/// </summary>
public class RankTypeView : UIBaseView
{
    public UIButton timeModeBtn;

    public UIButton deathModeBtn;

    public UIButton moveModeBtn;

    void Awake()
    {
        timeModeBtn.onClick.Add(new EventDelegate(this, "ShowRanks"));
        deathModeBtn.onClick.Add(new EventDelegate(this, "ShowRanks"));
        moveModeBtn.onClick.Add(new EventDelegate(this, "ShowRanks"));
    }

    /// <summary>
    /// Passes false, though RankListView.ShowRanks reads Config.mode instead of that argument, so
    /// the pressed button sets the mode, and the rows are built again for it.
    /// </summary>
    void ShowRanks()
    {
        Hide();
        if (UIButton.current == timeModeBtn) Config.mode = GameMode.TimeMode;
        if (UIButton.current == deathModeBtn) Config.mode = GameMode.DeathMode;
        if (UIButton.current == moveModeBtn) Config.mode = GameMode.MoveMode;
        SingletonO<RankModel>.instance.isRankChange = true;
        ViewHelp.GetView<RankListView>().ShowRanks(false);
    }
}
