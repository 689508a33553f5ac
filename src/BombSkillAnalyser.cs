/*
 * Reads bomb skill rows into a dictionary keyed by id, keeps a per-type level list, and turns each
 * skill's digit strings into game values. The level list is indexed by bomb type minus one, and
 * the dictionary is indexed by the type itself. Init values are read from fixed positions of
 * initValue. Distance and range bonuses come from scanning bigChessAffect against the big chess
 * count, then skillAndAngerAffect against anger plus skill level. A rule that needs a full big
 * chess count can return -1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 去重ChessType类方便Enum比较
/// </summary>
public class ChessTypeComparer : IEqualityComparer<ChessType>
{
    /// <summary>
    /// Two types are equal exactly when their enum values match, and the hash is the enum's integer
    /// value.
    /// </summary>
    public bool Equals(ChessType x, ChessType y)
    {
        return x == y;
    }

    public int GetHashCode(ChessType obj)
    {
        return (int)obj;
    }
}

public class BombSkillAnalyser
{
    public List<int> skillLevelList;

    private Dictionary<int, BombSkillVO> idForSkillDic = new Dictionary<int, BombSkillVO>();

	public BombSkillAnalyser()
	{
	}

    public void AddBombSkillVO(string[] line)
    {
        int id = int.Parse(line[0]);
        // Fields 1 and 2 are parsed as integers and fields 3 to 5 are kept as strings; a repeated
        // id replaces the earlier entry.
        idForSkillDic[id] = new BombSkillVO(id, int.Parse(line[1]), int.Parse(line[2]), line[3], line[4], line[5]);
    }

    public void PrintInfo()
    {
        CStringUtil.DebugLog(idForSkillDic);
    }

    public void SetSkillLevelList(List<int> data)
    {
        // The caller's list is kept rather than copied, so a saved list and this field are the
        // same object.
        skillLevelList = data;
        if (data.Count == 0)
        {
            foreach (KeyValuePair<int, BombSkillVO> pair in idForSkillDic)
            {
                skillLevelList.Add(pair.Value.level);
            }
            // A new list sets the first 8 levels to 0 and so needs at least 8 entries; with 0
            // counting as learned, all 8 become learned. A saved list keeps its levels.
            for (int i = 0; i < 8; i++)
            {
                skillLevelList[i] = 0;
            }
        }
    }

    public bool IfLearnedSkill(BombType skill)
    {
        // A level of 0 or more counts as learned, so a negative entry marks a skill not yet
        // learned.
        return skillLevelList[(int)skill - 1] >= 0;
    }

    public bool UpLevel(BombType skill)
    {
        int itype = (int)skill;
        int level = skillLevelList[itype - 1];
        // The level rises only while it is below the skill's maxLevel, so at the cap this returns
        // false and nothing changes.
        if (level < idForSkillDic[itype].maxLevel)
        {
            skillLevelList[itype - 1]++;
            Debug.Log(itype - 1);
            Debug.Log(skillLevelList[itype - 1]);
            return true;
        }
        return false;
    }
    
	public int GetInitDistance(BombType type)
	{
		string conditions = idForSkillDic[(int)type].initValue;
		//第1位处记录着init distance的大小
		return int.Parse(conditions[1].ToString());
	}

	public int GetAffectDistance(BombType type, int bigChessNum, int anger)
	{
		int cd = 0;
		int itype = (int)type;
		string conditions = idForSkillDic[itype].bigChessAffect;
		// Each '2' at position i needs at least i+1 big chess, and the first unmet '2' ends the
		// scan; with "1223" and 2 big chess, the '2' at position 1 adds 1 and the one at position
		// 2 breaks, giving 1.
		for (int i = 0, n = conditions.Length; i < n; i++)
		{
			if (conditions[i] == '2')
			{
				if (bigChessNum >= i + 1)
				{
					cd += 1;
				}
				else
				{
					break;
				}
			}
		}
		string psconditions = idForSkillDic[itype].skillAndAngerAffect;
		// The count is full when it reaches the length of bigChessAffect; for "1223" that needs 4
		// big chess.
		bool bigChessFull = bigChessNum >= conditions.Length;
		// Battle mode counts anger alone, and other modes add the skill level; anger 1 and level 2
		// scan the first 3 characters.
		int count = Config.mode == GameMode.BattleMode ? anger : anger + skillLevelList[itype - 1];
		for (int i = 0, n = Mathf.Min(count, psconditions.Length); i < n; i++)
		{
			if (psconditions[i] == '2')
			{
				cd += 1;
			}
			// A '4' adds 1 normally, but with a full big chess count the method returns -1 at
			// once, dropping any bonus already counted.
			if (psconditions[i] == '4')
			{
				if (bigChessFull)
				{
					return -1;
				}
				cd += 1;
			}
		}
		return cd;
	}

    public int GetInitBombRange(BombType type)
    {
        string conditions = idForSkillDic[(int)type].initValue;
        //第2位处记录着init bomb range的大小
        return int.Parse(conditions[2].ToString());
    }

	public int GetAffectBombRange(BombType type, int bigChessNum, int anger)
	{
		int cd = 0;
		int itype = (int)type;

		string conditions = idForSkillDic[itype].bigChessAffect;
		// The same scan as the distance bonus, counting '3' where distance counts '2'.
		for (int i = 0, n = conditions.Length; i < n; i++)
		{
			if (conditions[i] == '3')
			{
				if (bigChessNum >= i + 1)
				{
					cd += 1;
				}
				else
				{
					break;
				}
			}
		}
		string psconditions = idForSkillDic[itype].skillAndAngerAffect;
		bool bigChessFull = bigChessNum >= conditions.Length;
		int count = Config.mode == GameMode.BattleMode ? anger : anger + skillLevelList[itype - 1];
		for (int i = 0, n = Mathf.Min(count, psconditions.Length); i < n; i++)
		{
			if (psconditions[i] == '3')
			{
				cd += 1;
			}
			// A '5' does for range what '4' does for distance: it adds 1, or returns -1 when the
			// big chess count is full.
			if (psconditions[i] == '5')
			{
				if (bigChessFull)
				{
					return -1;
				}
				cd += 1;
			}
		}
		return cd;
	}

	public bool IfBigDir(BombType type, int bigChessNum)
	{
		int itype = (int)type;
		string initValue = idForSkillDic[itype].initValue;
		int initDir = int.Parse(initValue[0].ToString());
		// A first initValue digit above 1 gives the big direction with no big chess needed.
		if (initDir > 1)
		{
			return true;
		}
		string conditions = idForSkillDic[itype].bigChessAffect;
		for (int i = 0, n = conditions.Length; i < n; i++)
		{
			// Only the first '1' decides: at position i it needs i+1 big chess, and with no '1'
			// the result is false.
			if (conditions[i] == '1')
			{
				return bigChessNum >= i + 1;
			}
		}
		return false;
	}
}
