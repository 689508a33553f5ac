/*
 * Lists level-mode ranks: each OnGetRank call clears the grid, then shows an empty-list message or
 * adds one row per RankModel entry.
 */
using UnityEngine;

public class LevelRankView : UIBaseView
{

    public UIGrid grid;
    public UIWidget text;
    private int mLevel = -1;

    void Clear()
    {
        grid.transform.DestroyAllChildren();
    }

    public override void Show()
    {
        base.Show();
        NGUITools.FindInParents<UIScrollView>(grid.transform).ResetPosition();
    }

    public void OnGetRank(GameMode mode, int rankCount)
    {
        Clear();

        if (rankCount == 0)
        {
            text.gameObject.SetActive(true);
            ((UILabel)text).text = StringHelper.gameStrings[5];
            return;
        }

        text.gameObject.SetActive(false);

        // Rows come from RankModel.lmRankNum and lmRanks; rankCount only chooses whether the empty
        // message is shown.
        for (int i = 0; i < SingletonO<RankModel>.instance.lmRankNum; i++)
        {
            Instance.Init(PrefabConfig.LevelRankUnit, (i + 1).ToString(), grid.transform).GetComponent<LevelRankUnitCtrl>().Show(SingletonO<RankModel>.instance.lmRanks[i]);
        }

        // Asks the grid to lay out the new rows.
        grid.repositionNow = true;
    }
}
