/*
 * ShowRanks shows the view and, only when RankModel.isRankChange is set, rebuilds the rows for the
 * mode in Config.mode. It does this by clearing rankContainer and adding one "Record" row per rank
 * entry, marking the player's own row by a 1-based rank. Each mode method then repositions the
 * grid, sets the out-of-rank tip and clears the flag, so a later ShowRanks keeps the existing
 * rows. HideAndJump either just hides the view in level mode or loads the menu scene and then
 * shows the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The constructor takes maxComb before score, which is a different order from the fields.
/// </summary>
public struct Record
{
    public string name;
    public int score;
    public int maxComb;

    public Record(string name, int maxComb, int score)
    {
        this.name = name;
        this.score = score;
        this.maxComb = maxComb;
    }
}

public class RankListView : UIBaseView
{
    private List<Record> _listRecord;
    private Record _currentRecord;

    public Transform rankContainer;

    public UILabel lbOutOfRank;

    public UIButton btnBackToMain;

    public UIButton btnReplay;

    public UIButton btnBackToRankType;

    private int _myRank;

    private static readonly int MAX_RANK_NUM = 10;

    private RankModel rankModel;

    public string fileName = "rank.xml";

    private void Awake()
    {
        rankModel = SingletonO<RankModel>.instance;
    }

    public void ShowRanks(bool isGameOver = true)
    {
        Show();

        // With no change flagged, the rows from the last build stay and are only re-laid out.
        if (!rankModel.isRankChange)
        {
            rankContainer.GetComponent<UIGrid>().Reposition();
            return;
        }

        // TweenPlayForward clears rankContainer's children before the new rows are added.
        TweenPlayForward();
        // A mode outside these four cases builds nothing and leaves isRankChange set.
        switch (Config.mode)
        {
            case GameMode.LevelMode:
                LevelModeRank();
                break;
            case GameMode.DeathMode:
                DeathModeRank();
                break;
            case GameMode.TimeMode:
                TimeModeRank();
                break;
            case GameMode.MoveMode:
                MoveModeRank();
                break;
        }
    }

    /// <summary>
    /// myRank is 1-based, so the row at index myRank - 1 is marked as the player's; for example,
    /// rank 3 marks i = 2. A rank of 0, or one above rankCount, marks no row.
    /// </summary>
    void LevelModeRank()
    {
        int myRank = rankModel.myLmRank;
        int rankCount = rankModel.lmRankNum;

        print("my Level Mode Rank : " + myRank);
        print("rankCount : " + rankCount);

        for (int i = 0; i < rankCount; i++)
        {
            if (myRank - 1 == i)
                InitARecord(rankModel.lmRanks[i], true);
            else
                InitARecord(rankModel.lmRanks[i]);
        }

        rankContainer.GetComponent<UIGrid>().Reposition();

        // For a rank outside the shown rows, this sets the tip text.
        ShowTip(myRank, rankCount);

        // Clearing the flag makes the next ShowRanks reuse these rows.
        SingletonO<RankModel>.instance.isRankChange = false;
    }

    void DeathModeRank()
    {
        int myRank = rankModel.myDmRank;
        int rankCount = rankModel.dmRankNum;
        print("myDeath Mode Rank : " + myRank);
        print("rankCount : " + rankCount);
        for (int i = 0; i < rankCount; i++)
        {
            if (myRank - 1 == i)
                InitARecord(rankModel.dmRanks[i], true);
            else
                InitARecord(rankModel.dmRanks[i]);
        }

        rankContainer.GetComponent<UIGrid>().Reposition();

        ShowTip(myRank, rankCount);

        SingletonO<RankModel>.instance.isRankChange = false;
    }

    void TimeModeRank()
    {
        int myRank = rankModel.myTmRank;
        int rankCount = rankModel.tmRankNum;
        print("my Time Mode Rank : " + myRank);
        print("rankCount : " + rankCount);
        for (int i = 0; i < rankCount; i++)
        {
            if (myRank - 1 == i)
                InitARecord(rankModel.tmRanks[i], true);
            else
                InitARecord(rankModel.tmRanks[i]);
        }

        rankContainer.GetComponent<UIGrid>().Reposition();

        ShowTip(myRank, rankCount);

        SingletonO<RankModel>.instance.isRankChange = false;
    }

    void MoveModeRank()
    {
        int myRank = rankModel.myMmRank;
        int rankCount = rankModel.mmRankNum;
        print("my Move mode Rank : " + myRank);
        print("rankCount : " + rankCount);
        for (int i = 0; i < rankCount; i++)
        {
            if (myRank - 1 == i)
                InitARecord(rankModel.mmRanks[i], true);
            else
                InitARecord(rankModel.mmRanks[i]);
        }

        rankContainer.GetComponent<UIGrid>().Reposition();

        ShowTip(myRank, rankCount);

        SingletonO<RankModel>.instance.isRankChange = false;
    }


    /// <summary>
    /// Null entries are skipped, so fewer rows than rankCount can appear. The object name is
    /// "record_" plus the position passed through singleToFull.
    /// </summary>
    void InitARecord(NetMessage.RankUnit rank, bool isMine = false)
    {
        if (rank == null)
            return;
        GameObject go;

        go = Instance.Init("Record", "record_" + GameObjectExtension.singleToFull(rank.position), rankContainer);

        go.GetComponent<RecordCtrl>().setRecord(rank.position, rank.acc, rank.maxCombo, rank.score, rank.titles, isMine);
    }

    /// <summary>
    /// Level mode only hides the view. Other modes hide it and load "MenuScene" through
    /// LoadingView, with ShowMain passed as the callback.
    /// </summary>
    public void HideAndJump()
    {
        if (Config.mode == GameMode.LevelMode)
            Hide();
        else
        {
            Hide();
            print("Hide");
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowMain);
        }
    }

    /// <summary>
    /// Hides the game HUD and shows the main menu.
    /// </summary>
    private void ShowMain()
    {
        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<MainMenuView>().Show();
    }

    public void TweenPlayForward()
    {
        rankContainer.DestroyAllChildren();
    }

    /// <summary>
    /// A player listed in the rows gets no tip.
    /// </summary>
    public void ShowTip(int myRank, int rankCount)
    {
        // For example, myRank 15 with rankCount 10 shows the message with 15 wrapped in a green
        // color tag. Otherwise the label is emptied.
        lbOutOfRank.text = myRank > rankCount ? "您的排名太靠后进入不了 [00ff00]" + myRank + "[-] ,要提高哦!" : string.Empty;
    }
}
