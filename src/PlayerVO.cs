/*
 * Holds the player's saved progress and builds it at startup. MyselfVOFactory.GetFromFile loads a
 * PlayerVO from an XML file through DataUtil. If that gives nothing, it builds a new one with full
 * stamina, zeroed per-mode records, one entry per item and the first step of every reward group.
 * Either way it then gives the player's skillLevelList to BombSkillAnalyser, so both refer to the
 * same list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Stored as XML.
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

    /// <summary>
    /// One slot for each GameMode value from 0 through EditorMode, like bestCombo and lastRanks.
    /// </summary>
    public List<int> bestScore;
    

    public List<int> lastRanks;

    public List<int> bestCombo;

    /// <summary>
    /// Indexed by level minus one, as NetCache.SendLevelData reads it.
    /// </summary>
    public List<PlayerLevelInfo> levelInfos;

    public List<PlayerItemInfo> itemInfos;

    public List<OnlineRewardVO> listOnLineRewards;

    public List<OfflineRewardVO> listOffLineRewards;

    public SinglePlayerAchievementInfo singlePlayerAchievementInfo;

    /// <summary>
    /// Initialised here, so a newly constructed PlayerVO always has one.
    /// </summary>
    public SkillVO skillVO = new SkillVO();

    public DateTime lastTime;


    //最新特殊性
    public List<int> skillLevelList;


}
/// <summary>
/// A missing or unreadable file gives a new player at level 1.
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
                // Full stamina, level 1 open.
                vo.timeCount = Config.maxHp * Config.secPerHp;
                vo.singlePlayerAchievementInfo = new SinglePlayerAchievementInfo();
                vo.singlePlayerAchievementInfo.bestLevel = 1;
                // No records or items yet.
                vo.levelInfos = new List<PlayerLevelInfo>();
                // Filled with zeros rather than left empty, so each mode's slot can be indexed at
                // once.
                vo.bestScore = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.bestCombo = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.lastRanks = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.itemInfos = new List<PlayerItemInfo>();
                // Item ids run from 0 to itemNum - 1 in order, so itemInfos[i].itemId equals i.
                for (int i = 0; i < Config.itemNum; i++) {
                    PlayerItemInfo item = new PlayerItemInfo();
                    item.itemId = i;
                    vo.itemInfos.Add(item);
                }
                // The first step of each reward group.
                vo.listOnLineRewards = new List<OnlineRewardVO>();
                foreach (Dictionary<int, List<OnlineRewardVO>> group in SingletonO<RewardModel>.instance.dicOnlineRewardDatas.Values) {
                    foreach (List<OnlineRewardVO> steps in group.Values) {
                        // steps[0] needs every step list to be non-empty; an empty one throws
                        // here.
                        vo.listOnLineRewards.Add(steps[0]);
                    }
                }
                vo.listOffLineRewards = new List<OfflineRewardVO>();
                foreach (List<OfflineRewardVO> steps in SingletonO<RewardModel>.instance.dicOfflineRewardDatas.Values) {
                    vo.listOffLineRewards.Add(steps[0]);
                }
                // A new player starts from the analyser's current list.
                vo.skillLevelList = SingletonO<BombSkillAnalyser>.instance.skillLevelList;
            }
        // Skills level up the player's own list, saved with the record.
        SingletonO<BombSkillAnalyser>.instance.skillLevelList = vo.skillLevelList;
        return vo;
    }
}
