/*
 * Turns table rows of strings into per-level AI settings and reads them back by level. The parse
 * method must run first. It appends to five parallel lists, so row i serves level i+1, and each
 * getter subtracts one.
 */
using System.Collections.Generic;

//NanoAi难度表
public class NanoAiHardnessAnalyser
{
	public List<int> otherMoveTopTypeList=new List<int>();//当关卡选择除了基本概率行为外的行为时，其概率
	public List<int> mainMoveTypeList=new List<int>();//基本概率行为，如果不随机的话，基本会选择此行为
	public List<int> mainMoveProbablityList=new List<int>();//基本概率行为的概率
    public List<int> selfHpList = new List<int>();//奶瓶自己的血量
    public List<int> bossHpList = new List<int>();//瓶子帽的血量

	public NanoAiHardnessAnalyser ()
	{
	}

	/// <summary>
	/// Column 0 is skipped. int.Parse throws on non-numeric text. A second call appends the rows
	/// again after the first set.
	/// </summary>
	public void AnalyseNanoAiHardnessData(List<string[]> data){
		for(int i=0;i<data.Count;i++){
			mainMoveTypeList.Add(int.Parse(data[i][1]));
			mainMoveProbablityList.Add(int.Parse(data[i][2]));
			otherMoveTopTypeList.Add(int.Parse(data[i][3]));
			selfHpList.Add(int.Parse(data[i][4]));
			bossHpList.Add(int.Parse(data[i][5]));
		}
	}

    /// <summary>
    /// 获取当前除了主行动态外的概率
    /// </summary>
    /// <returns></returns>
	public int GetOtherMoveTopType(int level){
		// Level 1 reads index 0; level 0, or a level past the row count, throws
		// ArgumentOutOfRangeException.
		return otherMoveTopTypeList[level-1];
	}

    /// <summary>
    /// 获取当前关卡的主概率行为
    /// </summary>
    /// <returns></returns>
	public int GetMainMoveType(int level){
		return mainMoveTypeList[level-1];
	}
    /// <summary>
    /// 获取当前关卡的主概率行为的概率
    /// </summary>
    /// <returns></returns>
    public int GetMainMoveProbablity(int level)
    {
        return mainMoveProbablityList[level - 1];
    }
    public int GetSelfHp(int level)
    {
        return selfHpList[level - 1];
    }
    public int GetBossHp(int level)
    {
        return bossHpList[level - 1];
    }
}
