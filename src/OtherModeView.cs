/*
 * Show registers InitRanks as the rank callback with NetCache and then requests the time, endless
 * and move-mode ranks; each reply builds rows for the mode it names into that mode's grid. OnClick
 * only re-points the selected mode, container and row list, while StartGame copies the selected
 * mode into Config.mode before starting a game. Hide calls Clear, which empties all three row
 * lists and calls DestroyAllChildren on each grid, so every Show rebuilds from new replies. The
 * two tween methods animate only the rows of the selected list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Leaderboard screen for the move-limited (Classical), timed and endless modes; one container,
/// grid and list of row objects per mode, with goSelectedContainer and listSelectedObjs pointing
/// at the selected mode's set.
/// </summary>
public class OtherModeView : UIBaseView
{
    /// <summary>
    /// Awake reads a UIScrollView from inside each mode container and a UIGrid from inside that
    /// scroll view, so each container needs both in its child hierarchy.
    /// </summary>
    public GameObject goClassicalContainer;
    public GameObject goTimeContainer;
    public GameObject goEndlessContainer;

    /// <summary>
    /// Played by StartGame when HP is short, and stopped by Back.
    /// </summary>
    public CommonTip noLifeTip;

    /// <summary>
    /// Starts as the classical container in Awake and is switched by OnClick.
    /// </summary>
    private GameObject goSelectedContainer;

    public UILabel lbIntro;
    /// <summary>
    /// Filled by InitRanks with one row per rank entry; Clear empties all three lists together with
    /// their grids.
    /// </summary>
    private List<GameObject> listTimeObjs = new List<GameObject>();
    private List<GameObject> listClassicalObjs = new List<GameObject>();
    private List<GameObject> listEndlessObjs = new List<GameObject>();

    /// <summary>
    /// The last pressed mode button, which lets OnClick ignore a second press of the same button.
    /// </summary>
    public UIButton lastBtn;

    public UIButton startBtn;

    /// <summary>
    /// Defaults to move mode with the classical container and list, so the selection is valid
    /// before any button is pressed.
    /// </summary>
    void Awake()
    {
        mRankModel = SingletonO<RankModel>.instance;
        mMyselfVO = SingletonO<UserModel>.instance.playerVO;
        svClassical = goClassicalContainer.GetComponentInChildren<UIScrollView>();
        svEndless = goEndlessContainer.GetComponentInChildren<UIScrollView>();
        svTime = goTimeContainer.GetComponentInChildren<UIScrollView>();
        gridClassical = svClassical.GetComponentInChildren<UIGrid>();
        gridEndless = svEndless.GetComponentInChildren<UIGrid>();
        gridTime = svTime.GetComponentInChildren<UIGrid>();
        mSelectMode = GameMode.MoveMode;
        goSelectedContainer = goClassicalContainer;
        listSelectedObjs = listClassicalObjs;
    }

    /// <summary>
    /// Hiding clears every grid before the main menu is shown.
    /// </summary>
    public void Back()
    {
        HideAndReset();
        ViewHelp.GetView<MainMenuView>().Show();
        noLifeTip.Stop();
    }

    /// <summary>
    /// Config.mode is written before the HP check, so it changes even when the game does not start.
    /// </summary>
    public void StartGame()
    {

        Config.mode = mSelectMode;

        if (SingletonO<UserModel>.instance.isHpEnough())
        {
            SingletonM<GameMain>.instance.StartGame(-1);
            // The game is started first, and then the view is hidden, which destroys its rows.
            HideAndReset();
        }
        else
            noLifeTip.Play();
    }

    /// <summary>
    /// The reply reaches InitRanks through the callback that Show registered.
    /// </summary>
    private void SetMoveMode(bool isSendMessage = true)
    {
        NetCache.instance.AskOtherData(GameMode.MoveMode);
    }

    private void SetTimeMode(bool isSendMessage = true)
    {
        NetCache.instance.AskOtherData(GameMode.TimeMode);
    }

    private void SetDeathMode(bool isSendMessage = true)
    {
        NetCache.instance.AskOtherData(GameMode.DeathMode);
    }

    /// <summary>
    /// The pressed button's name picks the mode; any name other than "Classical" or "Time" selects
    /// the endless set. No data is requested here.
    /// </summary>
    public void OnClick()
    {
        if (lastBtn == UIButton.current)
        {
            return;
        }
        if(UIButton.current.name == "Classical")
        {
            mSelectMode = GameMode.MoveMode;
            listSelectedObjs = listClassicalObjs;
            goSelectedContainer = goClassicalContainer;
        }
        else if (UIButton.current.name == "Time")
        {
            mSelectMode = GameMode.TimeMode;
            listSelectedObjs = listTimeObjs;
            goSelectedContainer = goTimeContainer;
        }
        else
        {
            mSelectMode = GameMode.DeathMode;
            listSelectedObjs = listEndlessObjs;
            goSelectedContainer = goEndlessContainer;
        }
        lastBtn = UIButton.current;
    }

    /// <summary>
    /// Uses the first UITweener under each row and staggers the starts by 0.1 s per row, each
    /// lasting 0.3 s; for example, row 3 starts at 0.3 s.
    /// </summary>
    public void PlayForwardRankAnimation()
    {
        for (int i = 0; i < listSelectedObjs.Count; i++)
        {
            UITweener tween = listSelectedObjs[i].GetComponentsInChildren<UITweener>()[0];
            tween.delay = i * 0.1f;
            tween.duration = 0.3f;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    /// <summary>
    /// Uses each row's second UITweener, played forward, with a further 0.3 s offset: row 0 starts
    /// at 0.3 s and row 2 at 0.5 s. Each row must hold at least two tweeners.
    /// </summary>
    public void PlayReverseRankAnimation()
    {
        for (int i = 0; i < listSelectedObjs.Count; i++)
        {
            print(listSelectedObjs[i].name);
            UITweener tween = listSelectedObjs[i].GetComponentsInChildren<UITweener>()[1];
            tween.delay = 0.3f + i * 0.1f;
            tween.duration = 0.3f;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    public void Clear()
    {
        listEndlessObjs.Clear();
        gridEndless.transform.DestroyAllChildren();
        listClassicalObjs.Clear();
        gridClassical.transform.DestroyAllChildren();
        listTimeObjs.Clear();
        gridTime.transform.DestroyAllChildren();
    }

    UIScrollView svClassical;
    UIScrollView svTime;
    UIScrollView svEndless;
    UIGrid gridClassical;
    UIGrid gridTime;
    UIGrid gridEndless;
    Transform tranTmp;

    RankModel mRankModel;
    PlayerVO mMyselfVO;

    /// <summary>
    /// Points at one of the three row lists; it is set in Awake and OnClick.
    /// </summary>
    private List<GameObject> listSelectedObjs;
    private GameMode mSelectMode;
    private Transform current;

    /// <summary>
    /// The row count comes from RankModel's count for the mode, such as dmRankNum. Rows are named
    /// by index ("0", "1", ...) and appended, so a second reply for the same mode without Clear
    /// adds a second set of rows.
    /// </summary>
    public void InitRanks(GameMode mode, int rankCount)
    {
        print("InitRanks");

        if (mode == GameMode.DeathMode)
        {
            for (int i = 0; i < mRankModel.dmRankNum; i++)
            {
                GameObject go;
                go = Instance.Init(PrefabConfig.OtherModeRankUnit, i.ToString(), gridEndless.transform);
                go.GetComponent<OtherRankUnitCtrl>().Show(GameMode.DeathMode, mRankModel.dmRanks[i]);
                listEndlessObjs.Add(go);
            }
            // Flags the grid to lay out the new children, and scrolls the view back to its start.
            gridEndless.repositionNow = true;
            svEndless.ResetPosition();
        }

        if (mode == GameMode.MoveMode)
        {
            print("Move mode change!");
            for (int i = 0; i < mRankModel.mmRankNum; i++)
            {
                GameObject go;
                go = Instance.Init(PrefabConfig.OtherModeRankUnit, i.ToString(), gridClassical.transform);
                go.GetComponent<OtherRankUnitCtrl>().Show(GameMode.MoveMode, mRankModel.mmRanks[i]);
                listClassicalObjs.Add(go);
            }
            gridClassical.repositionNow = true;
            svClassical.ResetPosition();            
        }

        if (mode == GameMode.TimeMode)
        {
            for (int i = 0; i < mRankModel.tmRankNum; i++)
            {
                GameObject go;
                go = Instance.Init(PrefabConfig.OtherModeRankUnit, i.ToString(), gridTime.transform);
                go.GetComponent<OtherRankUnitCtrl>().Show(GameMode.TimeMode, mRankModel.tmRanks[i]);
                listTimeObjs.Add(go);
            }
            gridTime.repositionNow = true;
            svTime.ResetPosition();
        }


    }

    /// <summary>
    /// The callback is registered before the three requests go out, in the order time, endless,
    /// move.
    /// </summary>
    public override void Show()
    {
        base.Show();
        UIBaseView.current = this;
        NetCache.instance.OnGetRank(InitRanks);
        SetTimeMode();
        SetDeathMode();
        SetMoveMode();

    }

    /// <summary>
    /// Rows are destroyed before the base class hides the view.
    /// </summary>
    public override void Hide()
    {
        Clear();
        base.Hide();
    }

    public void HideAndReset()
    {
        Hide();
    }
}
