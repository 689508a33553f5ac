/// <summary>
/// Colours are contiguous 0 to 5; special pieces start at 100 and NULL is 1000.
/// </summary>
public enum ChessType
{
    //有动画的类型
    RED = 0,
    GREEN = 1,
    BLUE = 2,
    YELLOW = 3,
    CYAN = 4,
    PURPLE = 5,
    WARP = 6,               //bound: normal colours are below it (GameConfig.JudgeIfNormalChess)

    BLOCK = 100,            //半透明棋盘
    RAINBOW = 101,          //彩虹棋子
    MOVE_BLOCK = 102,		//移动障碍块

	SMALL_BOSS = 103,		//移动小Boss
	MIDDLE_BOSS = 104,		//移动中Boss
	BIG_BOSS = 105,			//移动大Boss

	POND = 106,				//大池子
	PILLAR = 107,			//大柱子
	NPC = 108,				//大树精

	TREASURE_BOX = 109,		//宝箱
	MONEY = 110,			//金钱

    NULL = 1000,
}
