/*
 * Skill list panel. The first Show builds one SkillItemUnit per entry in the player's skill level
 * list, so a unit's list index is its skill id; later calls only reset the scroll view and grid.
 * PlayOneSkillAnim keeps at most one preview playing through mLastPlaying, and Hide stops it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillView : UIBaseView
{
    public Transform skillContainer;

    //存预览动画组件
    private SkillItemUnit mLastPlaying;

    //管理skillUnit数组
    private List<SkillItemUnit> listSkillItemUnits = new List<SkillItemUnit>();

    private void Awake()
    {
    }

    public void Back()
    {
        Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
    }

    public override void Show()
    {
        base.Show();
        // During the guide the background cull tween is left alone.
        if (!ViewHelp.GetView<GuideView>().isGuiding)
            ViewHelp.GetView<BgCullView>().TweenPlayForward();

        if (!isInited)
        {
            current = this;
            //获取玩家当前技能等级，实例化skillitem
            for (int i = 0; i < Config.playerVO.skillLevelList.Count; i++)
            {
                var skillUnit =
                    Instance.Init(PrefabConfig.SkillItemUnit, ("Skill_" + i), skillContainer).GetComponent<SkillItemUnit>();
                skillUnit.InitSkill(i, this);
                listSkillItemUnits.Add(skillUnit);
            }

            isInited = true;
        }
        //界面排序
        NGUITools.FindInParents<UIScrollView>(skillContainer).ResetPosition();
        // This runs on every Show, not only the first, so the grid lays out again each time the
        // panel opens.
        skillContainer.GetComponent<UIGrid>().repositionNow = true;
    }


    public override void Hide()
    {
        StopPlayingLastAnim();
        base.Hide();
    }

    #region 技能预览
    //停止动画
    public void StopPlayingLastAnim()
    {
        if (mLastPlaying != null)
        {
            mLastPlaying.IsPlaying = false;
        }
    }
    // 更新技能Item
    public void UpdateSkillItem(int skillId)
    {
        // skillId is used as the index, which holds while units stay in the order Show created
        // them.
        listSkillItemUnits[skillId].UpdateSkill();
    }

    //播放预览动画
    public void PlayOneSkillAnim(SkillItemUnit unit)
    {
        // Tapping A plays A, and tapping A again stops it. Tapping B after that stops A, which is
        // already off, and plays B.
        if (mLastPlaying == null)
        {
            unit.IsPlaying = true;
            mLastPlaying = unit;
        }
        else if (unit == mLastPlaying)
        {
            unit.IsPlaying = !unit.IsPlaying;
        }
        else
        {
            mLastPlaying.IsPlaying = false;
            unit.IsPlaying = true;
            mLastPlaying = unit;
        }
    }
    #endregion

    #region 动态生成skillItem

    //管理skillUnit
    public SkillItemUnit GetSkillObj(int id)
    {
        return listSkillItemUnits[id];
    }

    public void AddSkillUnit(SkillItemUnit unit)
    {
        listSkillItemUnits.Add(unit);
    }

    public void RemoveSkillUnit(SkillItemUnit unit)
    {
        listSkillItemUnits.Remove(unit);
    }
    #endregion
}
