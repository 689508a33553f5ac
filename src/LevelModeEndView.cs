/*
 * End-of-level screen. ShowResult branches on the sign of star. A loss shows the fail panel,
 * chooses a treasure icon, costs one HP and asks the server for the level's rank. A pass shows the
 * score and a treasure icon, adds gold equal to the stored TmpTreasure, starts fireworks, updates
 * the level map, animates the stars and sends the level data. The navigation methods load
 * MenuScene with a callback chosen from guide-level conditions; each callback destroys this view
 * and rebuilds the menu panels. OnClickRanks switches between the result panel and two rank lists,
 * remembering which list is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelModeEndView : UIBaseView
{
    #region 赛前宝箱
    public GameObject[] goFailTreasure;     //赛前宝箱    0："打开"图片（灰色） 1："问号"图片                2：3个宝箱图片+数量
    public GameObject[] goSuccessTreasure;  //赛后宝箱    0："打开"图片（灰色） 1："问号"图片                2：3个宝箱图片+数量 
    #endregion

    public UILabel lbScore;
    
    public StarAnimCtrl starAnimCtrl;   
    public GameObject goSuccess;
    public GameObject goNewRecord;
    public GameObject goFail;
    public UILabel lbLevel;
    public UIButton btnServerRanks;
    public UIButton btnFriendRanks;
    public LevelRankView serverRank;
    public LevelRankView friendRank;

    public Transform tranYanHua;

    int level;

	public GameObject[] goesStarBombEffect;

    /// <summary>
    /// Whichever panel ShowResult activated. OnClickRanks hides and restores it, so ShowResult must
    /// run before any rank button is pressed.
    /// </summary>
    GameObject goResult;
    UIButton openRankBtn;
    /// <summary>
    /// Null until a rank tab is first chosen, which is why the tab branches null-check it before
    /// hiding.
    /// </summary>
    LevelRankView openRank;

    /// <summary>
    /// A negative star count means the level was lost; zero or more is a pass with that many stars.
    /// </summary>
    public void ShowResult(int level, int star, int score)
    {
        this.level = level;
        if (star < 0)
        {
            goFail.SetActive(true);
            goSuccess.SetActive(false);
            goResult = goFail;

            // The icon is chosen in this order: already collected shows the opened image at index
            // 0; otherwise a stored TmpTreasure count above zero shows the chest images with that
            // count at index 2; otherwise the question mark at index 1 is shown. Levels without a
            // treasure always show index 0.
            if (SingletonO<LevelModel>.instance.HasTreasure(level))
            {
                if (SingletonO<UserModel>.instance.HasGotTreasure(level))
                {
                    goFailTreasure[0].SetActive(true);
                }
                else if (PlayerPrefs.GetInt("TmpTreasure") > 0)
                {
                    goFailTreasure[2].SetActive(true);
                    // The count goes to a child object named "num" under the chest images.
                    goFailTreasure[2].transform.FindChild("num").GetComponent<UILabel>().text = PlayerPrefs.GetInt("TmpTreasure").ToString();
                }
                else
                {
                    goFailTreasure[1].SetActive(true);
                }
            }
            else 
            {
                goFailTreasure[0].SetActive(true);
            }

            // A loss costs one HP and only fetches the rank, whereas a pass sends data.
            SingletonO<UserModel>.instance.RemoveOneHp();
            NetCache.instance.AskLevelData(level, serverRank.OnGetRank);
        }
        else
        {
            goFail.SetActive(false);
            goSuccess.SetActive(true);
            goResult = goSuccess;

            //设置成绩
            lbScore.text = score.ToString();

            #region 赛后宝箱 goSuccessTreasure

            if (SingletonO<LevelModel>.instance.HasTreasure(level))
            {
                //如果已经获得过，显示打开
                if (Config.playerVO.levelInfos[level - 1].getTreasure)
                {
                    goSuccessTreasure[0].SetActive(true);
                }
                //没有获得过 && 玩家未领取奖励到背包的宝箱数大于0
                else if (PlayerPrefs.GetInt("TmpTreasure") > 0)
                {
                    print("ss");
                    goSuccessTreasure[2].SetActive(true);
                    goSuccessTreasure[2].transform.FindChild("num").GetComponent<UILabel>().text = PlayerPrefs.GetInt("TmpTreasure").ToString();
                    // Only on a pass does showing the stored count also mark this level's treasure
                    // as collected. The fail branch leaves the flag unchanged.
                    Config.playerVO.levelInfos[level - 1].getTreasure = true;
                }
                else
                {
                    goSuccessTreasure[1].SetActive(true);
                }
            }
            else
            {
                goSuccessTreasure[0].SetActive(true);
            }
            #endregion
            //金币
            SingletonO<UserModel>.instance.UpdatePlayerGold(PlayerPrefs.GetInt("TmpTreasure"));

            //关卡星星动画
            CallLaterRepeat("PlayYanhuaEffect", 0.5f, 0.5f);
            ViewHelp.GetView<LevelMapView>().UpdateLevelMap(level, star);
            // Clears the HUD's anger display before the stars play.
            GameHUDView.uInstance.ClearAnger();
            StartCoroutine(ShowStars(star));

            // The same serverRank callback receives the reply here as in the fail branch.
            NetCache.instance.SendLevelData(level, serverRank.OnGetRank);
        }
    }

    void PlayYanhuaEffect()
    {
        // Each firework lands at a random point with x from -768 up to but not including 768, and
        // y from -800 up to but not including -300. Both bounds come from the integer
        // Random.Range, whose upper bound is exclusive.
        PSUtil.PlayOnceEffect("YanhuaEffect", tranYanHua, new Vector3(UnityEngine.Random.Range(-768, 768), UnityEngine.Random.Range(-800, -300), 0), 1, 2550);
    }

    /// <summary>
    /// Each star gets its sound and burst effect 0.5 s apart; goesStarBombEffect needs at least
    /// one entry per star.
    /// </summary>
    IEnumerator ShowStars(int star)
    {
        starAnimCtrl.ShowStars(star);
        // With 3 stars, sounds and bursts play at 0.5, 1.0 and 1.5 s and the new-record badge
        // appears at 2.0 s. With 0 stars the badge check comes at 0.5 s.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < star; i++)
        {
			SoundManager.Instance.PlayEffect(SoundType.GetStar);
			goesStarBombEffect[i].GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.5f);
        }

        if (PlayerPrefs.GetInt("isNewRecord") > 0)
        {
            goNewRecord.SetActive(true);
        }
    }

    public void Replay()
    {
        // Unity destroys the object at the end of the frame, so the restart and the background
        // tween below still run.
        Destroy(gameObject);
        SingletonM<GameMain>.instance.RestartGame();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
    }

    public void JumpToSelectLevelPanel() 
    {
        // When the saved best level is exactly one above a guide level and the map's best level
        // equals that guide level, the menu loads with that guide. The level-up guide is checked
        // before the learn guide. For example, with a guide level of 5, a saved best of 6 and a
        // map best of 5, the skill level-up guide opens.
        if (Config.playerVO.singlePlayerAchievementInfo.bestLevel == Config.levelToLevelupSkillGuide + 1 && Config.levelToLevelupSkillGuide == ViewHelp.GetView<LevelMapView>().bestLevel)
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowSkillLevelupGuide);
        }
        else if (Config.playerVO.singlePlayerAchievementInfo.bestLevel == Config.levelToLearnSkillGuide + 1 && Config.levelToLearnSkillGuide == ViewHelp.GetView<LevelMapView>().bestLevel)
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowSkillLearnGuide);
        }
        else
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowSelectLevel);
        }
    }

    public void JumpToReadyGamePanel() 
    {
        // The conditions are the same as in JumpToSelectLevelPanel; only the fallback differs,
        // opening the ready-game panel instead of level selection.
        if (Config.playerVO.singlePlayerAchievementInfo.bestLevel == Config.levelToLevelupSkillGuide + 1 && Config.levelToLevelupSkillGuide == ViewHelp.GetView<LevelMapView>().bestLevel)
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowSkillLevelupGuide);
        }
        else if (Config.playerVO.singlePlayerAchievementInfo.bestLevel == Config.levelToLearnSkillGuide + 1 && Config.levelToLearnSkillGuide == ViewHelp.GetView<LevelMapView>().bestLevel)
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowSkillLearnGuide);
        }
        else
        {
            ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowReadyGame);
        }
    }

    /// <summary>
    /// Runs after MenuScene loads. It destroys this view, hides the game HUD, shows the menu and
    /// every level, opens the level-up guide, then forces a garbage collection.
    /// </summary>
    void ShowSkillLevelupGuide()
    {
        Destroy(gameObject);

        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<MainMenuView>().Show();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        ViewHelp.GetView<LevelMapView>().ShowAllLevels();

        ViewHelp.GetView<GuideView>().ShowGuide(EGuideID.SKILL_LEVELUP);
        GC.Collect();
    }

    void ShowSkillLearnGuide()
    {
        Destroy(gameObject);

        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<MainMenuView>().Show();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        ViewHelp.GetView<LevelMapView>().ShowAllLevels();

        ViewHelp.GetView<GuideView>().ShowGuide(EGuideID.SKILL_LEARN);
        GC.Collect();
    }

    void ShowSelectLevel()
    {
        Destroy(gameObject);

        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        ViewHelp.GetView<LevelModeView>().Show();
        // The level map tweens its levels into view for the current level.
        ViewHelp.GetView<LevelMapView>().TweenShowAllLevels(Config.level);

        GC.Collect();
    }

    void ShowReadyGame()
    {
        Destroy(gameObject);
        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
        // The map, the mode view and the ready view all open on the next level, Config.level plus
        // one.
        ViewHelp.GetView<LevelMapView>().Show(Config.level + 1, true);
        ViewHelp.GetView<LevelModeView>().Show();
        ViewHelp.GetView<ReadyGameView>().ShowReadyGame(Config.level + 1);

        GC.Collect();
    }

    //切换关卡排名按钮
    public void OnClickRanks()
    {
        // Pressing the active tab again closes the rank list and brings the result back;
        // openRankBtn is then cleared so the next press counts as a fresh choice.
        if (UIButton.current == openRankBtn)
        {
            goResult.SetActive(true);

            openRank.Hide();
            openRankBtn.GetComponent<UITweener>().PlayReverse();
            openRankBtn = null;
        }
        else if (UIButton.current == btnServerRanks)
        {
            if (openRank != null)
            {
                // Switching tabs hides the list that was open before showing the newly chosen one.
                openRank.Hide();
            }
            openRankBtn = btnServerRanks;
            openRank = serverRank;

            // The chosen tab's tween plays forward and the other tab's plays in reverse, so only
            // one tab looks selected.
            btnServerRanks.GetComponent<UITweener>().PlayForward();
            btnFriendRanks.GetComponent<UITweener>().PlayReverse();

            goResult.SetActive(false);
            openRank.Show();
        }
        else if (UIButton.current == btnFriendRanks)
        {
            if (openRank != null)
            {
                openRank.Hide();
            }
            openRankBtn = btnFriendRanks;
            openRank = friendRank;

            btnFriendRanks.GetComponent<UITweener>().PlayForward();
            btnServerRanks.GetComponent<UITweener>().PlayReverse();

            goResult.SetActive(false);
            openRank.Show();
        }
    }
}
