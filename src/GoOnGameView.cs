/*
 * Continue-game prompt that costs gold. Show(onResult) fills in the cost and the lose text, fades
 * the background in and stores the callback, replacing any earlier one. GoOnGame spends the gold
 * and reports true; EndGame reports false. The parameterless Show override is empty, so only
 * Show(onResult) actually displays the view.
 */
using UnityEngine;
using System;

public class GoOnGameView : UIBaseView
{
    public UILabel lbGoOnCost;
    public UILabel lbGoOnText;

    public Action<bool> onIsGoingOnGame;

    public override void Show()
    {
    }

    public void EndGame()
    {
        Hide();

        if (onIsGoingOnGame != null)
        {
            // The stored callback is not cleared after use, so it stays set until the next
            // Show(onResult) replaces it.
            onIsGoingOnGame(false);
        }
    }

    /// <summary>
    ///继续游戏
    /// </summary>
    public void GoOnGame()
    {
        ///金币数目是否满足花费 金币数目是不是小于花费
        if (SingletonO<UserModel>.instance.playerVO.gold < StoreConfig.goldToPlayAgain)
        {
            // With too little gold nothing happens: the view stays open and the callback is not
            // called.
            return;
        }

        ///扣除继续游戏的金币
        SingletonO<UserModel>.instance.UpdatePlayerGold(-StoreConfig.goldToPlayAgain);
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        Hide();

        if (onIsGoingOnGame != null)
        {
            onIsGoingOnGame(true);
        }
    }

    public void Show(Action<bool> onResult)
    {
        base.Show();
        lbGoOnCost.text = StoreConfig.goldToPlayAgain.ToString();
        lbGoOnText.text = Config.gameModeInfos[(int)Config.mode].loseIntro;

        //步数限制模式
        if (Config.mode == GameMode.LevelMode && ChessBoard.Instance.LevelModeLimitIsMove())
        {
            // In level mode with a move limit, the lose text at index 3 replaces the current
            // mode's text.
            lbGoOnText.text = Config.gameModeInfos[3].loseIntro;
        }

        ViewHelp.GetView<BgCullView>().TweenPlayForward();

        if (onIsGoingOnGame != null)
        {
            onIsGoingOnGame = null;
        }
        onIsGoingOnGame = onResult;

    }
}
