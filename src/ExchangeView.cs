/*
 * Dialog for buying a skill's next level with stars or gold. Show(skillId, method) reads the next
 * level's cost from the skill data cached in Awake, fills the labels and, outside the guide, lifts
 * the background cull view above other panels. Each exchange handler checks and deducts the
 * currency, raises the bomb skill level, hides, advances the guide if it is running and refreshes
 * the skill's SkillView item. Hide puts the background's render queue and depth back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExchangeView : UIBaseView
{
    public UILabel lbIntro;
    public UILabel lbStar;
    public UILabel lbMoney;

    public UIButton btnClose;

    public UIButton btnStarBuy;

    private int mSkillId;
    private int needStar;
    private int needMoney;

    //技能兑换信息
    private Dictionary<int, StaticSkillVO> skillDatas;

    void Awake()
    {
        skillDatas = SingletonO<SkillModel>.instance.skillDatas;
    }

    public void Show(int skillId,int method)
    {
        Show();
        mSkillId = skillId;
        //读取当前skillid 对应的skillvo 的levelup list 的指定item
        needMoney = skillDatas[skillId].skillLevelupDatas[Config.playerVO.skillLevelList[mSkillId] + 1].needMoney;
        needStar = skillDatas[skillId].skillLevelupDatas[Config.playerVO.skillLevelList[mSkillId] + 1].needStars;

        lbStar.text = needStar.ToString();
        lbMoney.text = needMoney.ToString();

        //状态更改
        if (method == 0)
        {
            lbIntro.text = "领悟后，就有机会施放更强大的魔法！";
        }
        else
        {
            lbIntro.text = "升级可以永久增加" + skillDatas[skillId].name + "的魔法范围";
        }

        //隐藏商店排序，使兑换框层级大于其他框
        if (!ViewHelp.GetView<GuideView>().isGuiding)
        {         
            ViewHelp.GetView<BgCullView>().SetRenderQueue(2900);
            ViewHelp.GetView<BgCullView>().SetDepth(8);
        }
    }


    //星星兑换
    public void OnClickStarExchange()
    {
        if (!SingletonO<UserModel>.instance.IsStarEnough(needStar))
        {
            return;
        }
        SingletonO<UserModel>.instance.UpdatePlayerStar(-needStar);
        // Skill id and BombType are offset by one: skill 0 upgrades the BombType with value 1.
        SingletonO<BombSkillAnalyser>.instance.UpLevel((BombType) (mSkillId + 1));
        Hide();
        //引导练习会调用
        if (ViewHelp.GetView<GuideView>().isGuiding)
        {
            ViewHelp.GetView<GuideView>().NextStep();
        }

        // Runs after the level-up, so the item shows the new level.
        ViewHelp.GetView<SkillView>().UpdateSkillItem(mSkillId);
    }

    //金币购买
    public void OnClickMoneyExchange()
    {
	print(needMoney);
	
        if (!SingletonO<UserModel>.instance.IsGoldEnough(needMoney))
        {
            return;
        }
        SingletonO<UserModel>.instance.UpdatePlayerGold(-needMoney);
        SingletonO<BombSkillAnalyser>.instance.UpLevel((BombType) (mSkillId + 1));
        Hide();
        if (ViewHelp.GetView<GuideView>().isGuiding)
        {
            ViewHelp.GetView<GuideView>().NextStep();
        }
        ViewHelp.GetView<SkillView>().UpdateSkillItem(mSkillId);
    }

    public override void Hide()
    {
        base.Hide();
        ViewHelp.GetView<BgCullView>().SetRenderQueue(2500);
        ViewHelp.GetView<BgCullView>().SetDepth(5);
    }
}
