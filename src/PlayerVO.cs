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
                // A new player: full stamina, level 1 open, no records or items yet, the first step of each reward group, the skill levels.
                vo.timeCount = Config.maxHp * Config.secPerHp;
                vo.singlePlayerAchievementInfo = new SinglePlayerAchievementInfo { bestLevel = 1 };
                vo.levelInfos = new List<PlayerLevelInfo>();
                vo.bestScore = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.bestCombo = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.lastRanks = new List<int>(new int[(int)GameMode.EditorMode + 1]);
                vo.itemInfos = new List<PlayerItemInfo>();
                for (int i = 0; i < Config.itemNum; i++) vo.itemInfos.Add(new PlayerItemInfo { itemId = i });
                vo.listOnLineRewards = new List<OnlineRewardVO>();
                foreach (var group in SingletonO<RewardModel>.instance.dicOnlineRewardDatas.Values) foreach (var steps in group.Values) vo.listOnLineRewards.Add(steps[0]);
                vo.listOffLineRewards = new List<OfflineRewardVO>();
                foreach (var steps in SingletonO<RewardModel>.instance.dicOfflineRewardDatas.Values) vo.listOffLineRewards.Add(steps[0]);
                vo.skillLevelList = SingletonO<BombSkillAnalyser>.instance.skillLevelList;
            }
        // The bomb skills level up the player's own list (ExchangeView → BombSkillAnalyser.UpLevel), which is saved with the record.
        SingletonO<BombSkillAnalyser>.instance.skillLevelList = vo.skillLevelList;
        return vo;
    }
}
