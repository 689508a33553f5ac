using System;using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// No member is zero, so an unset Condition matches no name; CLAY to CHESS_BOX share numbers with
/// AttachmentType.
/// </summary>
public enum Condition
{ 
    BOMB    = 7,    /*炸弹打开大于某个数*/
    SUCK    = 8,    /*小宇宙使用的次数大于某个数*/
    COMB    = 10,   /*连击次数大于某个数*/
    SCORE   = 11,   /*分数*/
    BLOCK   = 12,
    CLAY    = 13,
    ICE     = 14,
    BARRIER = 15,
    BOSS    = 16,   /*老虎鸣叫条件*/
    POND    = 17,
	BIGBALL = 18,
	PILLAR  = 19,
	NPC     = 20,
	REMOVE  = 21,   /*方块消除*/
	BUBBLE  = 25,
	NET     = 26,   /*泡泡,网*/
	TIME    = 27,	/*限时模式用完时间*/
	BOX     = 28,	/*开木箱*/
	RANDOM_BOX = 30,	/*随机箱子*/
	CHESS_BOX = 31,	/*棋子箱子*/

	TREASURE_BOX = 32,	/*宝箱*/

	NORMAL  = 33,		//正常过关
	LIMIT_RANDOM_BOX = 34,		//有限随机箱子

	RAINBOW = 35,		/*关卡AI用*/
	SKILL	= 36,		/*关卡AI用*/

	BOSS_POS_SMALL = 37,		/*关卡AI用*/
	BOSS_POS_MIDDLE = 38,		/*关卡AI用*/
	BOSS_POS_BIG = 39,			/*关卡AI用*/

	NANO_BOSS = 40,
};
