using System;
/// <summary>
/// 玩家关卡信息
/// </summary>
[Serializable]
public class PlayerLevelInfo
{
    /// <summary>
    /// 关卡id
    /// </summary>
    public int level;

    /// <summary>
    /// 最高分记录
    /// </summary>
    public int bestScore;

    /// <summary>
    /// 星星数目
    /// </summary>
    public int star;

    /// <summary>
    /// 是否领取过通关奖励
    /// </summary>
    public bool getTreasure;
}
