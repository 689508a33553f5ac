using UnityEngine;

/// <summary>
/// Picker for which mode's leaderboard to show; all three buttons run the same handler.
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
    /// Passes false, though RankListView.ShowRanks reads Config.mode instead of that argument.
    /// </summary>
    void ShowRanks()
    {
        Hide();
        ViewHelp.GetView<RankListView>().ShowRanks(false);
    }
}
