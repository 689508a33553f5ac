/*
 * Drives startup and scene switching as a UI view component. Awake resets Config.loadingCount and
 * starts StaticDataService's chain of loads. Update then waits until that count reaches
 * Config.totalLoadingCount and the logo tween has ended, and shows the main menu once. StartGame
 * and QuitGame move between GameScene and MenuScene through LoadingView, and each callback sets
 * the UI camera's projection.
 */
using UnityEngine;

public class GameMain : UIBaseView
{

	public GameManager gameManager;

	public UIManager uiManager;

	public SoundManager soundManager;

	public UIAtlas mainAtlas;

	public bool isConnectToServer;

	private UserVO tmpVO;

	public string platform;

	public bool isShangdi = true;


	void Awake ()
	{
		Application.targetFrameRate = 60;
		// Each step of the static-data chain adds one to this counter, so it must start at 0 for
		// Update's equality test to be met.
		Config.loadingCount = 0;
		gameObject.AddComponent<ResourceManager>();
		gameObject.AddComponent<URLLoader>();
		SingletonO<StaticDataService>.instance.LoadData();

		// isShangdi stays true only in the macOS editor. Elsewhere it is false, so Update skips
		// UserFactory.GetFromShangdi and OnApplicationQuit saves to file.
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			isShangdi = false;
		}
		PersonFactory.Init();
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY",platform);




	}


	void Start ()
	{
		ViewHelp.GetView<LogoView>().TweenPlayForward();
	}


	void Update ()
	{

		if(Config.loadingCount == Config.totalLoadingCount && ViewHelp.GetView<LogoView>().isEnd)
		{
			if(isShangdi)
			{
				Config.userVO = UserFactory.GetFromShangdi();
			}
			ViewHelp.GetView<MainMenuView>().Show();
			// With -1 the test above stays false on later frames, so the menu is shown only once.
			Config.loadingCount = -1;
		}
	}


	static System.Action hw;
	/// <summary>
	/// Config.bIsInGame limits the BGM stop to entering play from outside a game, while the scene
	/// loads on every call.
	/// </summary>
	public void StartGame (int level = -1)
	{
		Config.level = level;

		if (!Config.bIsInGame)
		{
			SoundManager.Instance.StopPlayBGM();
			Config.bIsInGame = true;
		}
		LoadGameScene(level);

	}



	/// <summary>
	/// The level-mode panel reads Config.level, which StartGame stored, not this level argument.
	/// </summary>
	public void EndGame (int score, int comb, int level = -1, int star = -1, int winner = -1)
	{
		// Battle mode and the nano boss show AccountView; a level's goals and the other modes show their own end panel.
		if (ChessBoard.Instance.ifBattleModeOrNanoBoss())
		{
			ViewHelp.GetView<AccountView>().ShowResult(winner);
			Config.isGameEnd = true;
		}
		else if (Config.mode == GameMode.LevelMode)
			Instance.Init("LevelModeEndView", "LevelModeEndView", uiManager.transform).GetComponent<LevelModeEndView>().ShowResult(Config.level, star, score);
		else
			Instance.Init("OtherModeEndView", "OtherModeEndView", uiManager.transform).GetComponent<OtherModeEndView>().ShowResult(score);

	}



	private void LoadGameScene (int level)
	{
		print(Config.mode);
		ViewHelp.GetView<LoadingView>().LoadLevel("GameScene", true, delegate {

			if(Config.mode == GameMode.LevelMode)
			{
				ViewHelp.GetView<ChooseBossView>().Hide();
			}
			UICamera.mainCamera.isOrthoGraphic = true;
			// Size is 1.3333334 times the aspect ratio, e.g. 1920×1080 gives about 2.37. QuitGame
			// switches back to perspective.
			UICamera.mainCamera.orthographicSize = 1.3333334f * Screen.width / Screen.height;
		});




	}



	public void RestartGame ()
	{
		gameManager.Show();
		gameManager.ResetGame();
		uiManager.GetUIComponent<GameHUDView>().Show();
		Config.isGameEnd = false;
	}



	public void QuitGame (bool isAdvanced)
	{
		ViewHelp.GetView<GameHUDView>().Hide();
		ViewHelp.GetView<AccountView>().Hide();
		Config.isGameEnd = false;
		ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false, delegate {
			if (Config.mode == GameMode.LevelMode)
			{
				if (isAdvanced)
				{
					ViewHelp.GetView<ChooseBossView>().Advance();
				}
				else
				{

					ViewHelp.GetView<ChooseBossView>().Show();
				}
			}
			else
			{
				ViewHelp.GetView<MainMenuView>().Show();
			}
			UICamera.mainCamera.isOrthoGraphic = false;
			UICamera.mainCamera.fieldOfView = 60;
		});

	}



	/// <summary>
	/// The player file path is the same FileConfig.PlayerFile that StaticDataService.LoadMyselfInfo
	/// reads at startup.
	/// </summary>
	void OnApplicationQuit ()
	{
		//存储自己的数据
		if(!isShangdi)
		{
			DataUtil.SaveToFile<UserVO>("User.xml", Config.userVO, FileIOMode.XML);
			DataUtil.SaveToFile<PlayerVO>(FileConfig.PlayerFile, Config.playerVO, FileIOMode.XML);
		}

	}

	void OnApplicationPause(bool isPause)
	{
	}

	void OnApplicationFocus(bool isFocus)
	{
	}
}
