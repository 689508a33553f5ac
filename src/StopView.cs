/*
 * Pause menu. Open pauses the board and tweens in this view and the background, showing the level
 * panel in LevelMode and the other panel in other modes; Close resumes the game and reverses both
 * tweens. BackToMenu and StopToReplay reset and hide the view. BackToMenu then loads "MenuScene"
 * with a callback that shows the matching menu panel, and StopToReplay restarts the game.
 */
using System.Timers;
using UnityEngine;

public class StopView :UIBaseView
{
    public GameObject goLevel;
    public GameObject goOther;

    public void Open()
    {
        // A locked board leaves the game running and the menu closed.
        if (ChessBoard.Instance.IsLocked)
        {
            return;
        }

        if (Config.mode == GameMode.LevelMode)
        {
            goLevel.SetActive(true);
            goOther.SetActive(false);
        }
        else
        {
            goLevel.SetActive(false);
            goOther.SetActive(true);
        }

        ChessBoard.Instance.PauseGame();
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
        TweenPlayForward();
        // Once the game has ended, the result view is hidden while paused and shown again by
        // Close.
        if (Config.isGameEnd)
        {
            ViewHelp.GetView<AccountView>().Hide();
        }
    }

    public void Close()
    {
        ChessBoard.Instance.ResumeGame();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();

        TweenPlayReverse();
        if (Config.isGameEnd)
        {
            ViewHelp.GetView<AccountView>().Show();
        }
    }

    public void BackToMenu()
    {
        TweenReset();
        Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        // Modes other than LevelMode and BattleMode only hide the view without leaving the scene.
        if(Config.mode == GameMode.LevelMode)
            JumpToChooseBossPanel();
        if(Config.mode == GameMode.BattleMode)
            JumpToMainPanel();
       
    }

    public void StopToReplay()
    {
        TweenReset();
        Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        SingletonM<GameMain>.instance.RestartGame();
    }

    public void JumpToChooseBossPanel()
    {
        ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene",false,ShowChooseBoss);
    }

    public void JumpToMainPanel()
    {
        ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene",false,ShowMainPanel);
    }

    private void ShowChooseBoss()
    {
        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<ChooseBossView>().Show();
        // The menu scene's UI camera is switched to perspective with a 60 degree field of view.
        UICamera.mainCamera.isOrthoGraphic = false;
        UICamera.mainCamera.fieldOfView = 60;
    }

    private void ShowMainPanel()
    {
        GameHUDView.uInstance.Hide();
        ViewHelp.GetView<MainMenuView>().Show();
        UICamera.mainCamera.isOrthoGraphic = false;
        UICamera.mainCamera.fieldOfView = 60;
    }
}
