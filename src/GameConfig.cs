/*
 * Central tuning values: animation and bomb timings, board size, the number of chess types for
 * each mode, time and move limits, overlay colours, and helpers that count normal pieces. Readonly
 * fields are fixed once the class is initialised, while the plain static fields can be changed at
 * run time, for example column, row and the per-mode type counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏配置文件
/// </summary>
public class GameConfig
{
	public static readonly float genTime = 0.3f;
	public static readonly float suckTime = 0.6f;
	public static readonly float waitTimeForGameOverBomb = 2f;
	public static readonly float lightningTime = 0.25f;

	public static readonly int overBombNum = 8;   //溢出爆炸所需的溢出个数

	public static readonly int levelLimitForStart = 5;  //免费站位的关卡上限 

	public static readonly int MaxHpForBattleMode = 10000;//双人游戏单人模式下最大生命值

	public static readonly int chessBoardColumn = 9;

	//爆炸速度（每个爆一次花费的时间）
	public static readonly float oneRunBombTime = 0.3f;
	public static readonly float oneRunBombOffsetTime = 0.1f;
	public static readonly float dirLightBombTime = 0.1f;
	public static readonly float singleBombTime = 0.3f;

	public static readonly float bombEndWaitTime = 0.2f;  //两次爆炸动画之间间隔时间

	public static readonly int comboMinNum = 3;

	public static readonly int treasureBoxMoney = 50;

	public static readonly int rainbowAppearLevel = 0;  //彩虹出现的关卡总数

	public static int levelMaxItemNum = 3;  //每一轮的道具个数
	public static float cameraRatio = 1f;

	public static float waitTimeForShowMoveTip = 8f;

	public static int column = 9;
	public static int row = 8;

	public static int levelModeChessTypeNum = 6;
	public static int deathModeChessTypeNum = 5;
	public static int timeModeChessTypeNum = 5;
	public static readonly int timeModeRemainTime = 120;
	public static readonly int addTime = 3;
	public static readonly int addTimeProbability = 3;
	public static float timeModeRainbowAppearProbability = 1f;
	
	public static int moveModeChessTypeNum = 5;
	public static readonly int moveModeNeedStep = 50;
	public static float moveModeRainbowAppearProbability = 1f;

	public static int warnMove = 5;
	public static int warnTime = 10;
	
	public static int battleModeChessTypeNum = 6;

	public static int editorModeChessTypeNum = 6;

	/// <summary>
	/// hideColor is black at 0.62 alpha and showColor is black at zero alpha. backHideColor is
	/// opaque grey, because the three-argument Color constructor sets alpha to 1.
	/// </summary>
	public static readonly Color hideColor = new Color(0, 0, 0, 0.62f);

	public static readonly Color backHideColor = new Color(0.35f, 0.35f, 0.35f);

	public static readonly Color showColor = new Color(0, 0, 0, 0);

	public static readonly Color ballColor = new Color(0.14509805f, 1f, 0.9529412f);

	public static readonly int seqExtraHurt = 1;

	/// <summary>
	/// Walks every value from Enum.GetValues and counts those that JudgeIfNormalChess accepts, so
	/// the result follows the enum's declared values.
	/// </summary>
	public static int GetNormalChessNum()
	{
		int num = 0;
		foreach (int item in Enum.GetValues(typeof(ChessType)))
		{
			if (JudgeIfNormalChess((ChessType)item))
			{
				num += 1;
			}
		}
		return num;
	}

	/// <summary>
	/// Relies on enum order: each ChessType whose value is below WARP counts as normal. A new
	/// normal type must therefore get a value below WARP.
	/// </summary>
	public static bool JudgeIfNormalChess(ChessType chessType)
	{
		return chessType < ChessType.WARP;
	}

	public const int BitmapOffsetX = -160;
	public const int BitmapOffsetY = -176;
	public const int BitmapOffsetYDelta = 16;

	public const float smallOffset = 0.85f;

	/// <summary>
	/// Starts null and must be assigned before any lookup.
	/// </summary>
	public static Dictionary<int, List<string>> dicPassConditionIntros;
}
