/// <summary>
/// Plain data holder for one bomb skill record: an id, its current and maximum level, and three
/// strings stored exactly as passed in, with no parsing here. ToString joins all six fields with
/// single spaces, in constructor order.
/// </summary>
public class BombSkillVO
{
    public int id;
    public int level;
    public int maxLevel;
    public string initValue;
    public string bigChessAffect;
    public string skillAndAngerAffect;

    public BombSkillVO(int id, int level, int maxLevel, string initValue, string bigChessAffect, string skillAndAngerAffect)
    {
        this.id = id;
        this.level = level;
        this.maxLevel = maxLevel;
        this.initValue = initValue;
        this.bigChessAffect = bigChessAffect;
        this.skillAndAngerAffect = skillAndAngerAffect;
    }

    public override string ToString()
    {
        return id + " " + level + " " + maxLevel + " " + initValue + " " + bigChessAffect + " " + skillAndAngerAffect;
    }

}
