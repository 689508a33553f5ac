/*
 * End screen for the endless modes. ShowResult shows the score and, when the socket is open, sends
 * the stored best score and best combo for the current mode. It then sets a connection-failure tip
 * that OnGetRank replaces once a rank arrives, and starts the record badge if that flag is set.
 * OnGetRank compares the saved previous rank with the new one, writes a message and saves the new
 * rank for next time. Restart and ShowOtherModeRank leave the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OtherModeEndView : MonoBehaviour
{
    public UILabel lbScore;
    public UILabel lbTip;

    public UITweener weekHighest;
    public UITweener playerHighest;

    int lastRank = 0;   //上次排名
    PlayerVO mPlayerVO;
    private void Awake()
    {
        mPlayerVO = SingletonO<UserModel>.instance.playerVO;
    }

    public void ShowResult(int score)
    {
        lbScore.text = score.ToString();

        #region 网络连接
        if (NetCache.instance.isOpened)
        {
            // DeathMode is the default kept for any mode other than the three listed.
            NetMessage.RankType type = NetMessage.RankType.DeathMode;
            switch (Config.mode)
            {
                case GameMode.DeathMode:
                    type = NetMessage.RankType.DeathMode;
                    break;
                case GameMode.MoveMode:
                    type = NetMessage.RankType.MoveMode;
                    break;
                case GameMode.TimeMode:
                    type = NetMessage.RankType.TimeMode;
                    break;
            }

            NetMessage.EndlessScore protoData = new NetMessage.EndlessScore();
            // The stored best values are sent, not the score passed in, and both arrays are
            // indexed by the mode's numeric value.
            protoData.score = SingletonO<UserModel>.instance.playerVO.bestScore[(int)Config.mode];
            protoData.maxCombo = SingletonO<UserModel>.instance.playerVO.bestCombo[(int)Config.mode];
            protoData.type = type;

            SingletonO<SocketService>.instance.SendToServer((ushort)CS_ProtoType.EndlessScore, protoData);
        }
        #endregion

        // Set unconditionally after sending, so it stays unless the rank callback arrives and
        // overwrites it.
        lbTip.text = "无法连接到服务器!";

        // The callback is registered with NetCache, which calls OnGetRank with the result.
        NetCache.instance.OnGetRank(OnGetRank);

        // Set by GameManager before it raises the stored best: this game beat it.
        if (PlayerPrefs.GetInt("isNewRecord") > 0)
        { 
            StartCoroutine(WaitToShowHighest());    //破纪录
        }
    }

    private void OnGetRank(GameMode mode, int rankCount)
    {
        int dRank = 0;

        // Modes other than these three leave myOtherModRank at 0.
        int lastRank = mPlayerVO.lastRanks[(int)Config.mode];
        int myOtherModRank = 0;
        #region switch
        switch (Config.mode)
        {
            case GameMode.DeathMode:
                myOtherModRank = SingletonO<RankModel>.instance.myDmRank;
                break;
            case GameMode.MoveMode:
                myOtherModRank = SingletonO<RankModel>.instance.myMmRank;
                break;
            case GameMode.TimeMode:
                myOtherModRank = SingletonO<RankModel>.instance.myTmRank;
                break;
        }
        #endregion
        // A smaller rank number means a higher place, so a positive difference is a rise. For
        // example, moving from 10 to 7 gives 3, reported as rising 3 places. A saved rank of 0
        // means there was no earlier rank, so the first-ranking message is shown instead.
        dRank = lastRank - myOtherModRank;

        if (lastRank == 0)
        {
            lbTip.text = "恭喜您获得了排行榜第 " + myOtherModRank + " 位的好成绩！";
        }
        else if (dRank > 0)
        {
            lbTip.text = "你的排名上升了" + dRank + "位";
        }
        else if (dRank < 0)
        {
            lbTip.text = "你的排名下降了" + (-dRank).ToString() + "位";
        }
        else
        {
            lbTip.text = "你的排名未变，请再接再厉！";
        }

        // Saved so the next game compares against this rank.
        mPlayerVO.lastRanks[(int)Config.mode] = myOtherModRank;
    }

    IEnumerator WaitToShowHighest()
    {
        yield return new WaitForSeconds(0.5f);
        weekHighest.gameObject.SetActive(true);
        // The week-highest badge appears 0.5 s after the result shows.
        weekHighest.PlayForward();
    }



    public void ShowOtherModeRank()
    {
        // GameManager is hidden before MenuScene loads. ShowOtherModeView runs after loading, and
        // the Destroy below takes effect at the end of the frame.
        GameManager.Instance.Hide();
        ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, ShowOtherModeView);
        Destroy(gameObject);
    }

    void ShowOtherModeView()
    {
        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        ViewHelp.GetView<OtherModeView>().Show();
    }

    public void Restart()
    {
        Destroy(gameObject);
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        SingletonM<GameMain>.instance.RestartGame();
    }
}
