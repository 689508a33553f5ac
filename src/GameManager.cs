/*
 * Sets up a game scene and settles how each game ends. Awake adds the board, animation, effects,
 * sound, touch and guide controllers, connects the board's win and lose events, and routes chess
 * clicks from the touch controller to the board. Start then shows the HUD and builds the board,
 * from static level data in level mode and with no data otherwise, except in editor mode, where no
 * game starts. Level-mode wins are scored into stars and stored in the player's level infos;
 * losses take the battle path when the board reports battle mode or a boss, and the endless path
 * otherwise. Each end path locks the board and hands its final numbers to GameMain.EndGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : UIBaseView
{
	
	public static bool isPaused = false;
	
	private static GameManager _instance = null;
    public static GameManager Instance
    {
        get { return _instance; }
    }
	
	private int mCurrentLevel;
    
	
    private ChessBoard chessBoard;
    
    private AnimController animCtrl;
    
    private FxController fxCtrl;
    
    private SoundController soundCtrl;
    
    private FingerEventController fingerEventCtrl;
	
	private AchievementController achvievementCtrl;
	
	private GameGuideController gameGuideCtrl;
	
	private LevelModel mLevelModel;
    
    private UserModel mUserModel;
    
    private PlayerVO myselfVO;
    
    private StaticLevelVO mTmpLevelVO;
	
	private Dictionary<int, StaticItemVO> mItemVO;
	
	
	
	
	void Awake()
	{
		// Registers with GameMain only when that singleton exists.
		if(SingletonM<GameMain>.instance != null)
		{
			SingletonM<GameMain>.instance.gameManager = this;
		}
		EasyTouch.SetCamera(Camera.main);
		
		_instance = this;
		
		// Reserves room for 800 simultaneous LeanTween tweens.
		LeanTween.init(800);
		
		mLevelModel = SingletonO<LevelModel>.instance;
        mUserModel = SingletonO<UserModel>.instance;
        myselfVO = mUserModel.playerVO;
        
        
		this.chessBoard = GameObject.FindGameObjectWithTag(GameTag.CHESS_BOARD).AddComponent<ChessBoard>();
        this.animCtrl = this.gameObject.AddComponent<AnimController>();
        this.fxCtrl = this.gameObject.AddComponent<FxController>();
        this.soundCtrl = this.gameObject.AddComponent<SoundController>();
        this.fingerEventCtrl = this.gameObject.AddComponent<FingerEventController>();
		// Adding GameGuideController here runs its Awake, which sets its Instance and builds the
		// guide fingers.
		this.gameGuideCtrl = this.gameObject.AddComponent<GameGuideController>();
		
		this.chessBoard.AddEventListener(ChessBoardEventType.MODE_LOSE, this.LevelLose);
        this.chessBoard.AddEventListener(ChessBoardEventType.MODE_WIN, this.LevelWin);
		this.fingerEventCtrl.AddEventListener(FingerEventType.CLICK_CHESS, this.chessBoard.ClickChess);
		
	}
    
	
    void Start()
    {
		
		if(Config.mode == GameMode.EditorMode)
		{
			GameHUDView.uInstance.Show();
			return;
		}
		
		ViewHelp.GetView<GameHUDView>().Show();
		StartGame();
    }
    
    private void StartGame()
    {
		Debug.Log("startGame");
        
		if(Config.mode == GameMode.DeathMode || Config.mode == GameMode.MoveMode|| (Config.mode == GameMode.TimeMode) || (Config.mode == GameMode.BattleMode) || (Config.mode == GameMode.EditorMode))
		{
			this.chessBoard.InitChessBoard(null);
		}
        else if(Config.mode == GameMode.LevelMode)
        {
            this.mCurrentLevel = Config.level;
			// The level record is kept in mTmpLevelVO because RecordLevelWin later reads its star
			// thresholds.
			this.mTmpLevelVO = this.mLevelModel.staticLevelData[this.mCurrentLevel];
			this.chessBoard.InitChessBoard(this.mTmpLevelVO);
        }
    }
    
    public void ResetGame()
    {
        this.chessBoard.ResetChessBoard();
		
    }
	
	public void RestartLevel()
	{
		// The lock stops a second restart, or a restart during an end already under way: once
		// locked, further calls do nothing.
		if(ChessBoard.Instance.IsLocked == false)
		{
			ChessBoard.Instance.IsLocked = true;
			if(Config.mode == GameMode.LevelMode)
			{
				// -1 stars marks a restart, so LevelModeGameOver does not send level data.
				this.LevelModeGameOver(-1);
			}
			else
			{
				this.OtherModeGameOver();
			}
		}
	}
	
    
    public void LevelWin(FLEventBase e)
    {
		ChessBoardEventType eve = e as ChessBoardEventType;
		this.chessBoard.IsLocked = true;
		
		// Wins outside level mode only lock the board here.
		if(Config.mode == GameMode.LevelMode)
		{
			this.LevelModeGameOver(this.RecordLevelWin());
		}
    }

	/// <summary>
	/// Stars for this round's score, recorded in the player's level infos; returns the stars.
	/// </summary>
	private int RecordLevelWin()
	{
		// Example: with thresholds 1000, 2000 and 3000, a score of 2500 gives 2 stars and 999
		// gives 0.
		int star = 0;
		if(this.chessBoard.score >= this.mTmpLevelVO.threeStarScore)
		{
			star = 3;
		}
		else if(this.chessBoard.score >=this.mTmpLevelVO.twoStarScore)
		{
			star = 2;
		}
		else if(this.chessBoard.score >= this.mTmpLevelVO.oneStarScore)
		{
			star = 1;
		}
		else
		{
			star = 0;
		}

		// Clearing the furthest unlocked level advances bestLevel, appends a fresh record and
		// never counts as a new record; replaying an earlier level updates its stored record
		// instead.
		if(this.mCurrentLevel == myselfVO.singlePlayerAchievementInfo.bestLevel)
		{
			myselfVO.singlePlayerAchievementInfo.AddBestLevel(1);

			PlayerLevelInfo levelInfo = new PlayerLevelInfo();
			levelInfo.level = this.mCurrentLevel;
			levelInfo.bestScore = this.chessBoard.score;
			levelInfo.star = star;
			
			PlayerPrefs.SetInt("isNewRecord", 0);
			
			myselfVO.levelInfos.Add(levelInfo);
			
		}
		else
		{
			// Relies on GetLevelInfo returning a record for a level that has already been cleared.
			PlayerLevelInfo levelInfo  = this.mUserModel.GetLevelInfo(this.mCurrentLevel);
			
			if(chessBoard.score > levelInfo.bestScore)
			{
				levelInfo.bestScore = this.chessBoard.score;
				PlayerPrefs.SetInt("isNewRecord", 1);
			}
			else
			{
				print("not record!");
				PlayerPrefs.SetInt("isNewRecord", 0);
			}
			// Stars never drop on a replay: 1 star against a stored 3 keeps 3.
			levelInfo.star = (star > levelInfo.star)? star:levelInfo.star;
		}
		return star;
	}
	
	public void LevelLose(FLEventBase e)
    {
		this.chessBoard.IsLocked = true;
		ChessBoardEventType eve = e as ChessBoardEventType;
		if(ChessBoard.Instance.ifBattleModeOrNanoBoss())
		{
			BattleModeGameOver(eve.winPlayer);
		}
		else
		{
			this.OtherModeGameOver();
		}
    }
	
	void BattleModeGameOver(int winner)
	{
		// A won duel at the map's furthest level, started from the map, is recorded as a goal level's win is, and
		// the map advances.
		if(winner == 1 && Config.mode == GameMode.LevelMode && this.mCurrentLevel == myselfVO.singlePlayerAchievementInfo.bestLevel && this.mCurrentLevel == ViewHelp.GetView<LevelMapView>().bestLevel)
		{
			ViewHelp.GetView<LevelMapView>().UpdateLevelMap(this.mCurrentLevel, this.RecordLevelWin());
			if(!SingletonM<GameMain>.instance.isShangdi)
			{
				DataUtil.SaveToFile<PlayerVO>(FileConfig.PlayerFile, myselfVO, FileIOMode.XML);
			}
		}
		
		// Separately, a win at the level stored in Config.userVO raises that level by one.
		if(winner == 1&& Config.mode == GameMode.LevelMode && Config.level==Config.userVO.level)
		{
			Config.userVO.level++;
			if(!SingletonM<GameMain>.instance.isShangdi)
			{
				DataUtil.SaveToFile<UserVO>("User.xml", Config.userVO, FileIOMode.XML);
			}
		}
		
		
		// The first value is the damage taken by player one; for example, 100 max HP minus 40 left
		// gives 60.
		SingletonM<GameMain>.instance.EndGame((GameConfig.MaxHpForBattleMode-this.chessBoard.playerOneHp), 0, -1, -1, winner);
	}
	
	private void OtherModeGameOver()
	{
		
		// "isNewRecord" tells the end panel whether this game beat the stored best.
		PlayerPrefs.SetInt("isNewRecord", this.chessBoard.score > this.myselfVO.bestScore[(int)Config.mode] ? 1 : 0);
		// Best score and best combo are kept per mode, indexed by the mode's integer value.
		this.myselfVO.bestScore[(int)Config.mode] = this.chessBoard.score > this.myselfVO.bestScore[(int)Config.mode]? this.chessBoard.score : this.myselfVO.bestScore[(int)Config.mode];
		this.myselfVO.bestCombo[(int)Config.mode] = this.chessBoard.bestCombo > this.myselfVO.bestCombo[(int)Config.mode]? this.chessBoard.bestCombo: this.myselfVO.bestCombo[(int)Config.mode];
		
		SingletonO<UserModel>.instance.SetComb(this.chessBoard.bestCombo);
		SingletonO<UserModel>.instance.SetOnlineTaskReward((int)Config.mode, 1, this.chessBoard.score);
		SingletonM<GameMain>.instance.EndGame(this.chessBoard.score, this.chessBoard.bestCombo, -1, -1, -1);
	}
	
	private void LevelModeGameOver(int star)
	{
		// Money gained in this game is stored in PlayerPrefs under "TmpTreasure".
		PlayerPrefs.SetInt("TmpTreasure", chessBoard.addMoney);
		SingletonO<UserModel>.instance.playerVO.lastTime = DateTime.Now;
				SingletonO<UserModel>.instance.SetComb(this.chessBoard.bestCombo);
				if(!SingletonM<GameMain>.instance.isShangdi)
				{
					// Saves the player object held by MainMenuView, not myselfVO.
					DataUtil.SaveToFile<PlayerVO>(FileConfig.PlayerFile, ViewHelp.GetView<MainMenuView>().playerVo, FileIOMode.XML);
				}
				// Level data is sent only for a win with at least one star, so restarts (-1) and
				// zero-star results are not sent.
				if(star > 0)
				{
					NetCache.instance.SendLevelData(Config.level,null);
				}
				SingletonM<GameMain>.instance.EndGame(this.chessBoard.score, this.chessBoard.bestCombo, this.mCurrentLevel, star, -1 );
	}
	
	
	private void SendRankRecordToServer()
    {
		// Modes other than the three listed report as DeathMode.
		NetMessage.RankType rankType = NetMessage.RankType.DeathMode;
		switch(Config.mode)
		{
			case GameMode.DeathMode:
				rankType = NetMessage.RankType.DeathMode;
				break;
			case GameMode.MoveMode:
				rankType = NetMessage.RankType.MoveMode;
				break;
			case GameMode.TimeMode:
				rankType = NetMessage.RankType.TimeMode;
				break;
		}
		print("send Endless ");
		NetMessage.EndlessScore message = new NetMessage.EndlessScore();

		message.score = SingletonO<UserModel>.instance.playerVO.bestScore[(int)Config.mode];
		message.maxCombo = SingletonO<UserModel>.instance.playerVO.bestCombo[(int)Config.mode];
		
		message.type = rankType;
		SingletonO<SocketService>.instance.SendToServer((ushort)CS_ProtoType.EndlessScore, message);
    }
	
	private void OnLevelModeOpen(bool isOpen)
	{
		if(isOpen)
		{
			NetMessage.LevelPass message = new NetMessage.LevelPass();
			
			print("send :"+mCurrentLevel+" level to socket");
			message.level = mCurrentLevel;
			// Reads the star at index level minus 1, so levelInfos must hold one entry per level,
			// in order from level 1.
			message.star = myselfVO.levelInfos[mCurrentLevel-1].star;
			message.score = this.chessBoard.score;
			message.maxCombo = this.chessBoard.bestCombo;
			message.moveStep = this.chessBoard.moveStep;
			SingletonO<SocketService>.instance.SendToServer((ushort)CS_ProtoType.LevelPass, message);
		}
	}
	
	void OnGetRank()
	{
		
	}
}
