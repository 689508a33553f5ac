/*
 * Two-player result panel that writes a win or lose text on each side for the winner; both buttons
 * hide the result view and restart the game.
 */
using UnityEngine;

public class BattleAccount : AccountBase
{
    public UILabel lbResult1;
    public UILabel lbResult2;
    public UIButton btn1;
    public UIButton btn2;

    void Awake()
    {
        btn1.onClick.Add(new EventDelegate(()=> {
            ViewHelp.GetView<AccountView>().Hide();
            SingletonM<GameMain>.instance.RestartGame();
        }));
        btn2.onClick.Add(new EventDelegate(() =>
        {
            ViewHelp.GetView<AccountView>().Hide();
            SingletonM<GameMain>.instance.RestartGame();
        }));
    }

    public override void ShowResult(int player)
    {
        // Only 1 and 2 change the labels; any other value leaves the earlier texts in place.
        if (player == 1)
        {
            lbResult1.text = "你赢了";
            lbResult2.text = "你输了";
        }
        if (player == 2)
        {
            lbResult2.text = "你赢了";
            lbResult1.text = "你输了";
        }
    }
}
