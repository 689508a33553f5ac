/*
 * Holds serializable player progress: one record for network play and one for single-player play.
 * In the single-player record, Add methods raise a field by the given amount, and Set methods keep
 * the highest score seen in each mode.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家网络活动中的个人信息
/// </summary>
[Serializable]
public class PlayerNetAchievementInfo
{
	public int continuousSignInDays;//连续签到天数

	//称号的的获得情况，从小到大排列称号
	public List<bool> titleList;

	/// <summary>
	/// titleList is not created here, so it stays null until something assigns it.
	/// </summary>
	public PlayerNetAchievementInfo ()
	{
	}
}

/// <summary>
/// 玩家单机/离线活动中的个人信息
/// </summary>
[Serializable]
public class SinglePlayerAchievementInfo{
	public int bestCombo;//最大连击数
	public int bestLevel;//最高通过的关卡
	public int accumScore;//累积获得的分数
	public int totalStar;//总共获得的星星数，暂时只有加没有减
	public int conLoginInTimes;//连续进入游戏的次数

	//每个模式的最高得分
	public int timeModeBestScore;
	public int moveModeBestScore;
	public int deathModeBestScore;


	public SinglePlayerAchievementInfo(){
		
	}

	public void AddBestLevel(int num){
		bestLevel+=num;
	}
	public void AddBestCombo(int num){
		bestCombo+=num;
	}
	public void AddAccumScore(int num){
		accumScore+=num;
	}

	/// <summary>
	/// A score equal to the best leaves it unchanged; with a best of 500, 300 is ignored and 800
	/// replaces it.
	/// </summary>
	public void SetTimeModeBestScore(int score){
		if(score>timeModeBestScore){
			timeModeBestScore=score;
		}
	}

	public void SetMoveModeBestScore(int score){
		if(score>moveModeBestScore){
			moveModeBestScore=score;
		}
	}

	public void SetDeathModeBestScore(int score){
		if(score>deathModeBestScore){
			deathModeBestScore=score;
		}
	}

}
