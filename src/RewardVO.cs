using System;

/// <summary>
/// 成就奖励的数据对象
/// </summary>
[Serializable]
public class RewardVO {

    ///<summary>
    ///成就的索引
    ///成就的模式
    ///成就编号
    ///成就介绍
    ///成就发生条件
    ///奖励物品的id
    ///奖励物品数目
    ///</summary>

    public int index;

    public int mode;

    public int rewardID;

    public string rewardIntro;

    public int condtionNum;

    public int rewardItemID;

    public int rewardItemNum;
}
/// <summary>
/// These subclasses add no fields and only separate online rewards from offline ones.
/// </summary>
[Serializable]
public class OnlineRewardVO : RewardVO {
}
[Serializable]
public class OfflineRewardVO : RewardVO {
}
