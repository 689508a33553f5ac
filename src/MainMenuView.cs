/*
 * Main menu that starts the UI music on Show, sets Config.mode, then opens ChooseBossView for
 * level mode or starts a game straight away for battle mode.
 */
using UnityEngine;

public class MainMenuView : UIBaseView
{

    public PlayerVO playerVo;

    void Awake()
    {
        playerVo = SingletonO<UserModel>.instance.playerVO;
    }

	void Start () {
	}

    public override void Show()
    {
        base.Show();
        SoundManager.Instance.playBGM(SoundType.BGMForUI, 1f);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnLevelModeClick() {
        Hide();
        Config.mode = GameMode.LevelMode;
        ViewHelp.GetView<ChooseBossView>().Show();
	}

    public void OnBattleModeClick() {
        Hide();
        // Battle mode skips boss choice and passes −1 to GameMain.StartGame.
        Config.mode = GameMode.BattleMode;
        SingletonM<GameMain>.instance.StartGame(-1);
	}
	
}
