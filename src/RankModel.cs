/*
 * Stores four per-mode leaderboards (death, time, move, level) in fixed 500-slot arrays, filled by
 * 1-based position. SetRanks routes a received ranking list to the matching array and records the
 * player's own position. Each mode also tracks the highest position stored so far.
 */
using UnityEngine;
using System.Collections.Generic;

using NetMessage;

public class RankModel
{
	private static readonly int LEVEL_RANK_NUM = 500;

	private static readonly int OTHER_RANK_NUM = 500;

	/// <summary>
	/// Player positions, copied from the myRank passed to SetRanks.
	/// </summary>
	public int myDmRank;
	public int myTmRank;
	public int myMmRank;
	public int myLmRank;

	/// <summary>
	/// Highest position written so far for each mode; it only grows and is never reset here.
	/// </summary>
	public int dmRankNum;
	public int tmRankNum;
	public int mmRankNum;
	public int lmRankNum;

	/// <summary>
	/// Slot index is position - 1, so a position outside 1..500 throws IndexOutOfRangeException.
	/// </summary>
	public RankUnit[] dmRanks = new RankUnit[OTHER_RANK_NUM];
	public RankUnit[] tmRanks = new RankUnit[OTHER_RANK_NUM];
	public RankUnit[] mmRanks = new RankUnit[OTHER_RANK_NUM];
	public RankUnit[] lmRanks = new RankUnit[LEVEL_RANK_NUM];

	public bool isRankChange = true;

	/// <summary>
	/// Any RankType not listed falls back to GameMode.LevelMode.
	/// </summary>
	public static GameMode SwitchModeFormat (RankType type)
	{
		GameMode mode = GameMode.LevelMode;
		switch (type) {
		case RankType.LevelMode:
			mode = GameMode.LevelMode;
			break;
		case RankType.DeathMode:
			mode = GameMode.DeathMode;
			break;
		case RankType.MoveMode:
			mode = GameMode.MoveMode;
			break;
		case RankType.TimeMode:
			mode = GameMode.TimeMode;
			break;
		default:
			break;
		}
		return mode;
	}

	/// <summary>
	/// Other RankType values change nothing, not even the player's position. For the four handled
	/// types, myRank must be non-null.
	/// </summary>
	public void SetRanks (RankType type, List<RankUnit> rankings, RankUnit myRank)
	{
		switch (type) {
		case RankType.LevelMode:
			SetLevelModeRanks(rankings);
			myLmRank = myRank.position;
			break;
		case RankType.DeathMode:
			SetDeathModeRanks(rankings);
			myDmRank = myRank.position;
			break;
		case RankType.MoveMode:
			SetMoveModeRanks(rankings);
			myMmRank = myRank.position;
			break;
		case RankType.TimeMode:
			SetTimeModeRanks(rankings);
			myTmRank = myRank.position;
			break;
		}
	}

	/// <summary>
	/// A rank at position 3 goes to lmRanks[2] and lifts lmRankNum to at least 3. Slots from
	/// earlier calls are kept, not cleared.
	/// </summary>
	private void SetLevelModeRanks (List<RankUnit> rankings)
	{
		foreach (RankUnit rank in rankings) {
			lmRanks[rank.position - 1] = rank;
			lmRankNum = rank.position > lmRankNum ? rank.position : lmRankNum;
		}
	}


	
	private void SetDeathModeRanks (List<RankUnit> rankings)
	{
		foreach (RankUnit rank in rankings) {
			dmRanks[rank.position - 1] = rank;
			dmRankNum = rank.position > dmRankNum ? rank.position : dmRankNum;
		}
	}
	
	private void SetMoveModeRanks (List<RankUnit> rankings)
	{
		foreach (RankUnit rank in rankings) {

			mmRanks[rank.position - 1] = rank;
			mmRankNum = rank.position > mmRankNum ? rank.position : mmRankNum;
					
		}
		Debug.Log("Move mode change!");
	}
	
	private void SetTimeModeRanks (List<RankUnit> rankings)
	{
		foreach (RankUnit rank in rankings) {

			tmRanks[rank.position - 1] = rank;
			tmRankNum = rank.position > tmRankNum ? rank.position : tmRankNum;
		}
	}
}
