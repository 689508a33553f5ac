using System;
/// <summary>
/// 玩家道具信息
/// </summary>
[Serializable]
public class PlayerItemInfo
{
    /// <summary>
    /// 道具Id
    /// </summary>
    public int itemId;

    /// <summary>
    /// 道具数目
    /// </summary>
    public int itemNum;
}
