/*
 * Serializable holder for four integer bonuses, kept on each PlayerVO as skillVO.
 */
using System;

[Serializable]
public class SkillVO  {
    public int extraTime;
    public int extraStep;
    public int extraCombo;

    public int extraLife;
}
