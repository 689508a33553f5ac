using System;
using System.Collections.Generic;

/// <summary>
/// Stored as XML; all lists may be null in a fresh record because only level is set.
/// </summary>
[Serializable]
public class PlayerVO {

    public int level;
    public int id;

    public string name;

    public int hp;
    public int gold;

    public int star;
    public int timeCount;

    public List<int> bestScore;
    

    public List<int> lastRanks;

    public List<int> bestCombo;

    /// <summary>
    /// Indexed by level minus 1, as SendLevelData reads it.
    /// </summary>
    public List<PlayerLevelInfo> levelInfos;

    public List<PlayerItemInfo> itemInfos;

    public List<OnlineRewardVO> listOnLineRewards;

    public List<OfflineRewardVO> listOffLineRewards;

    public SinglePlayerAchievementInfo singlePlayerAchievementInfo;

    public SkillVO skillVO;

    public DateTime lastTime;


    //最新特殊性
    public List<int> skillLevelList;


}
/// <summary>
/// A missing or unreadable file gives a new player at level 1 whose other fields are defaults.
/// </summary>
public class MyselfVOFactory {
    /// <summary>
    /// 获取第一次得到的玩家vo
    /// </summary>
    /// <returns></returns>
    public static PlayerVO GetFromFile(string fileName) {
        PlayerVO vo = DataUtil.LoadFromFile<PlayerVO>(fileName, FileIOMode.XML);
        if (vo == null) {
                vo = new PlayerVO();
                vo.level = 1;
            }
        return vo;
    }
}
