/*
 * Plain skill data: id, name, two intro texts and a list of level-up conditions.
 */
using System.Collections.Generic;

public class StaticSkillVO {
    public int id;
    public string name;
    public string briefIntro;
    public string detailedIntro;
    public List<SkillLevelUpCondition> skillLevelupDatas;
}
