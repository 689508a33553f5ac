/*
 * Shared static game state and tuning: readonly limits such as the map count, max HP and unlock
 * levels sit beside mutable fields for the chosen mode and level, the player and user data, and
 * the in-game, loading and game-end flags that other code reads and writes.
 */
using System.Collections.Generic;

public class Config{
	public static readonly string version = "1.0.0";
	public static readonly float windowWidth = 1536f;
	public static readonly float windowHeight = 2048f;

	public static readonly int mapNum = 9;  //第一张地图当做Endless模式
	public static int LevelNum = 6;      //中间的地图数量
	public static readonly int maxHp = 5;   //限时模式最大hp数量
	public static readonly int secPerHp = 60;
	
	public static readonly int levelCanPlayOtherMode = 10;  //10关后才能玩特定类型

	public static readonly int totalLoadingCount = 21;     //最后切换到Home会用到的Loading个数

	public static readonly int levelToLevelupSkillGuide = 7;//解锁了升级
	public static readonly int levelToLearnSkillGuide = 16;
	
	public static bool isSinglePlayer;//现阶段游戏是单人版还是道具版
	
	public static GameMode mode;

	public static int level;    //选择的level
	public static int itemNum = 4;   //items 0..3 on the item bar, as ChessBoard counts them each round

	public static List<GameModeInfo> gameModeInfos;

	public static int loadingCount;

	public static bool bIsInGame;  //判断是不是在游戏内商城弹出要暂停游戏

	public static PlayerVO playerVO;   //当前玩家数据

	public static bool isGuding;
	public static UserVO userVO;  //解决SharePreference存userVO读取错误的问题，因为本地的isNewRecord的赋值出现问题（每次都是true）发现session_time数值值变化
	public static bool isGameEnd;

	public static bool isLoading;
}

/// <summary>
/// Display text for one game mode: its name, an introduction and the text shown on losing, kept in
/// the Config.gameModeInfos list.
/// </summary>
public class GameModeInfo
{
	public string name;
	public string intro;
	public string loseIntro;
}
