/// <summary>
/// Requirements for one skill level: stars, money and an opening level.
/// </summary>
public struct SkillLevelUpCondition
{
    public int level;
    public int needStars;
    public int needMoney;
    public int openLevel;
}
