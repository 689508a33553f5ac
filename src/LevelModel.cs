/*
 * Holds static level data, filled by StaticDataService, and answers per-level queries. Unlocking
 * is gated by staticLevelLimits, a list of (level, star) thresholds scanned in file order.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelModel
{
	public SDictionary<int, StaticLevelVO> staticLevelData;

	public List<LevelLimit> staticLevelLimits;

	public List<Vector3> levelPosData;

	// 地图引导相关描述
	public List<string> listLevelIntroStrings;

	public List<string> listLevelTargetStrings;

	public List<string> listLevelWinStrings;

	public List<string> listLevelLoseStrings;

	/// <summary>
	/// 根据指定的关卡，检查是否有宝箱
	/// </summary>
	/// <param name="level">Level.</param>
	public bool HasTreasure(int level)
	{
		// Treasure is looked for among limitConditions, while IsBossLevel below checks
		// passConditions.
		StaticLevelVO vo = staticLevelData[level];
		foreach (PassCondition item in vo.limitConditions)
		{
			if (item.type == (int)Condition.TREASURE_BOX)
				return true;
		}
		return false;
	}


	public bool IsBossLevel(int level)
	{
		StaticLevelVO vo = staticLevelData[level];
		foreach (PassCondition item in vo.passConditions)
		{
			if (item.type == (int)Condition.BOSS)
			{
				return true;
			}
		}
		return false;
	}



	/// <summary>
	/// 获取当前限制的等级
	/// </summary>
	/// <returns>The current limit level.</returns>
	/// <param name="level">Level.</param>
	public int GetCurrentLimitLevel(int level)
	{
		// Returns the first limit level strictly above level, relying on ascending order; e.g.
		// with limits at 10 and 20, level 10 gives 20.
		for (int i = 0; i < staticLevelLimits.Count; i++)
		{
			if (level < staticLevelLimits[i].level)
			{
				return staticLevelLimits[i].level;
			}
		}
		// Past every limit, the result is one beyond the number of levels loaded.
		return staticLevelData.Count + 1;
	}



	/// <summary>
	/// 根据指定关卡，检查是否满足进入的条件
	/// </summary>
	/// <returns><c>true</c>, if enable level was ised, <c>false</c> otherwise.</returns>
	/// <param name="level">Level.</param>
	public bool IsEnableLevel(int level, int star)
	{
		// Only a level exactly equal to a limit needs stars. E.g. with limits 10 and 20, level 15
		// passes at i=1, while level 10 with limit star 15 and star 12 fails.
		for (int i = 0; i < staticLevelLimits.Count; i++)
		{
			if (level < staticLevelLimits[i].level)
			{
				return true;
			}
			else if (level == staticLevelLimits[i].level)
			{
				if (star >= staticLevelLimits[i].star)
				{
					return true;
				}
				return false;
			}
		}
		// Levels above every limit are always enabled.
		return true;
	}
}
