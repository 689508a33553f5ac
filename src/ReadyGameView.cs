/*
 * ShowReadyGame records the level and rejects one past the static level count. It then tweens in
 * the background and the view, asks NetCache for the level's rank data with serverRank.OnGetRank
 * as the callback, hides the map's levels and fills the layout. OnClickRanks swaps the level info
 * for one of two rank panels, tracking the open pair in openRank and openRankBtn; Reset undoes
 * that on close and on start. OnClose defers Hide by 0.3 s, and in level mode brings back the
 * level view and map.
 */
using UnityEngine;

public class ReadyGameView : UIBaseView
{
    public UIButton startGame;
    public UIButton closeBtn;
    public UILabel lbTargetScore;
    public UILabel lbTitle;

    public GameObject goHasTreasure;
    public GameObject goHasNoTreasure;

    public UIButton btnServerRanks;
    public UIButton btnFriendRanks;

    private PlayerVO mMyselfVO;
    private UserModel mUserModel;
    private StarCtrl mStarCtrl;

    public CommonTip noLifeTip;

    public LevelRankView serverRank;
    public LevelRankView friendRank;

    public GameObject goLevelInfo;

    /// <summary>
    /// Stays -1 until ShowReadyGame sets it. Level numbers are 1-based, because levelInfos is read
    /// at mSelectLevel - 1.
    /// </summary>
    private int mSelectLevel = -1;
    /// <summary>
    /// Keyed by level number, as read through mLevelVO[mSelectLevel].
    /// </summary>
    private SDictionary<int, StaticLevelVO> mLevelVO;

    private UILabel lbIntro;

    /// <summary>
    /// Both fields are null while the level info panel is showing; they are set together when a
    /// rank panel opens.
    /// </summary>
    private UIButton openRankBtn;
    private LevelRankView openRank;

    private void Awake()
    {
        closeBtn.onClick.Add(new EventDelegate(this,"OnClose"));
        startGame.onClick.Add(new EventDelegate(this, "StartGame"));
        mUserModel = SingletonO<UserModel>.instance;
        mMyselfVO = mUserModel.playerVO;
        mLevelVO = SingletonO<LevelModel>.instance.staticLevelData;
        mStarCtrl = GetComponentInChildren<StarCtrl>();
    }

    private void OnClose()
    {
        TweenPlayReverse();
        noLifeTip.Stop();
        Reset();
        // Hide runs by name through CallLater after 0.3 s, so the view stays up while the reverse
        // tween plays.
        CallLater("WaitForHide", 0.3f);
    }

    private void WaitForHide()
    {
        Hide();
        if (Config.mode == GameMode.LevelMode)
        {
            ViewHelp.GetView<BgCullView>().TweenPlayReverse();
            ViewHelp.GetView<LevelModeView>().Show();
            ViewHelp.GetView<LevelMapView>().TweenShowAllLevels(0);
        }
    }


    public void ShowReadyGame(int level = -1)
    {
        mSelectLevel = level;

        // A level equal to Count passes; with 50 levels, 51 shows the text and returns before any
        // tween or request.
        if (mSelectLevel > SingletonO<LevelModel>.instance.staticLevelData.Count)
        {
            GUIUtil.ShowText("mei pei zhe guan!", 2f, 1f);
            return;
        }

        ViewHelp.GetView<BgCullView>().TweenPlayForward();

        TweenPlayForward();

        NetCache.instance.AskLevelData(level, serverRank.OnGetRank);

        ViewHelp.GetView<LevelMapView>().TweenHideAllLevels();

        InitLayout();
    }

    /// <summary>
    /// The treasure label shows gameStrings[9] if the treasure was taken and gameStrings[8] if not.
    /// On the player's bestLevel, zero stars and the one-star score are shown. Otherwise the saved
    /// stars are shown, with the three-star score as the target below 3 stars, or the player's best
    /// score at 3 stars.
    /// </summary>
    void InitLayout()
    {
        bool hasTreasure = SingletonO<LevelModel>.instance.HasTreasure(mSelectLevel);
        if (hasTreasure)
        {
            goHasTreasure.SetActive(true);
            goHasNoTreasure.SetActive(false);
            lbIntro = goHasTreasure.GetComponentInChildren<UILabel>();
            if (SingletonO<UserModel>.instance.HasGotTreasure(mSelectLevel))
            {
                lbIntro.text = StringHelper.gameStrings[9];
            }
            else
            {
                lbIntro.text = StringHelper.gameStrings[8];
            }
        }
        else
        {
            goHasTreasure.SetActive(false);
            goHasNoTreasure.SetActive(true);
        }

        lbTitle.text = mSelectLevel.ToString();
        if (mSelectLevel == mUserModel.playerVO.singlePlayerAchievementInfo.bestLevel)
        {
            SetTargetScore(mLevelVO[mSelectLevel].oneStarScore);
            mStarCtrl.ShowChilds(0);
        }
        else
        {
            // levelInfos is 0-based, so level 5 reads levelInfos[4].
            mStarCtrl.ShowChilds(mMyselfVO.levelInfos[mSelectLevel - 1].star);
            if (mMyselfVO.levelInfos[mSelectLevel - 1].star < 3)
            {
                SetTargetScore(mLevelVO[mSelectLevel].threeStarScore);
            }
            else
            {
                SetTargetScore(mMyselfVO.levelInfos[mSelectLevel - 1].bestScore);
            }
        }
    }

    public void SetTargetScore(int score)
    {
        lbTargetScore.text = score.ToString();
    }

    /// <summary>
    /// The selected level is passed to the game; HideAndReset also hides the level map.
    /// </summary>
    private void StartGame()
    {
        if (SingletonO<UserModel>.instance.isHpEnough())
        {
            SingletonM<GameMain>.instance.StartGame(mSelectLevel);
            ViewHelp.GetView<BgCullView>().TweenPlayReverse();
            HideAndReset();
        }
        else
            noLifeTip.Play();
        
    }

    /// <summary>
    /// Rewinds the open button's tween, brings back the level info and hides the open panel. Both
    /// references are then nulled, so a second call does nothing beyond showing the level info.
    /// </summary>
    void Reset()
    {
        if (btnServerRanks == openRankBtn)
        {
            btnServerRanks.GetComponent<UITweener>().ResetToBeginning();
        }
        else if (btnFriendRanks == openRankBtn)
        {
            btnFriendRanks.GetComponent<UITweener>().ResetToBeginning();
        }

        goLevelInfo.SetActive(true);
        if (openRank != null)
            openRank.Hide();

        openRank = null;
        openRankBtn = null;
    }

    public void HideAndReset()
    {
        Reset();
        Hide();

        ViewHelp.GetView<LevelMapView>().Hide();
    }

    public void OnClickRanks()
    {
        // Pressing the open button again closes its panel and reverses its tween, but leaves
        // openRank pointing at the hidden panel.
        if (UIButton.current == openRankBtn)
        {
            goLevelInfo.SetActive(true);
            openRank.Hide();
            openRankBtn.GetComponent<UITweener>().PlayReverse();
            openRankBtn = null;
            return;
        }
        // Opening a panel hides any other open one, plays this button's tween forward and the
        // other's in reverse, and hides the level info.
        if (UIButton.current == btnServerRanks)
        {
            if (openRank != null)
            {
                openRank.Hide();
                
            }
            openRankBtn = btnServerRanks;
            openRank = serverRank;
            btnServerRanks.GetComponent<UITweener>().PlayForward();
            btnFriendRanks.GetComponent<UITweener>().PlayReverse();
            goLevelInfo.SetActive(false);
            openRank.Show();
        }
        else if (UIButton.current == btnFriendRanks)
        {
            if (openRank != null)
                openRank.Hide();
            openRankBtn = btnFriendRanks;
            openRank = friendRank;
            btnFriendRanks.GetComponent<UITweener>().PlayForward();
            btnServerRanks.GetComponent<UITweener>().PlayReverse();
            goLevelInfo.SetActive(false);
            openRank.Show();
        }
    }
}
