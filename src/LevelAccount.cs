/*
 * Single-player result panel that shows the win or lose object and labels the next step as cleared
 * on the last level or as next otherwise. The next button quits the game with true; the restart
 * button hides the result view and restarts.
 */
using UnityEngine;

public class LevelAccount : AccountBase
{
    public GameObject goWin;
    public GameObject goLose;
    public UILabel lbChoose;
    public UIButton btnNext;
    public UIButton btnRestart;

    void Awake()
    {
        btnNext.onClick.Add(new EventDelegate(()=> {
            SingletonM<GameMain>.instance.QuitGame(true);
        }));
        btnRestart.onClick.Add(new EventDelegate(() =>
        {
            ViewHelp.GetView<AccountView>().Hide();
            SingletonM<GameMain>.instance.RestartGame();
        }));
    }

    public override void ShowResult(int player)
    {
        // Any player value other than 1 counts as a loss here.
        if (player == 1)
        {
            goWin.SetActive(true);
            goLose.SetActive(false);
        }
        else
        {
            goWin.SetActive(false);
            goLose.SetActive(true);
        }

        if (Config.level == Config.LevelNum)
        {
            lbChoose.text = "已通关";
        }
        else
        {
            lbChoose.text = "下一关";
        }
    }
}
