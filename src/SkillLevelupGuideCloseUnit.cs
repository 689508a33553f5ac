/*
 * Guide step that holds references to a skill book object and an effect, and adds no behavior.
 */
using UnityEngine;

public class SkillLevelupGuideCloseUnit : GuideUnit
{
    public GameObject goSkillLevelupBook;
    public GameObject goEffect;
}
