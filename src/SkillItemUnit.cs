/*
 * Shows one skill row and decides which button or notice it offers. InitSkill stores the skill id
 * and the owning SkillView and points the sprite animation at frames named from the id.
 * ResetLayout, run by both InitSkill and UpdateSkill, reads the player's stored level for the
 * skill and the skill's unlock data to set the name, background and exactly one of the learn
 * button, level-up button or limit label. Learn and level-up clicks open ExchangeView with the id
 * and mode 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillItemUnit : MonoBehaviour 
{
    public UILabel lbSkillName;
    public UILabel lbSkillInfo;
    public UIButton btnLearn;
    public UIButton btnLevelUp;
    public UILabel lbLimitCondition;
    public UISprite spBg;
    public GameObject goSkillAnim;
    public GameObject goPlayArrow;


    Dictionary<int, StaticSkillVO> skillDatas;

    private int mSkillId;
    private bool mIsPlaying;

    private SkillView view;

    public bool IsPlaying
    {
        get { return mIsPlaying; }
        // False resets the sprite animation and shows the play arrow; true runs the animation and
        // hides the arrow.
        set
        {
            mIsPlaying = value;
            goSkillAnim.GetComponent<UISpriteAnimation>().enabled = mIsPlaying;
            if (!mIsPlaying)
            {
                goSkillAnim.GetComponent<UISpriteAnimation>().Reset();
            }
            goPlayArrow.SetActive(!mIsPlaying);
        }
    }

    /// <summary>
    /// Starts the animation without changing mIsPlaying, so IsPlaying keeps reporting its previous
    /// value.
    /// </summary>
    public void PlaySkillVideo()
    {
        goSkillAnim.GetComponent<UISpriteAnimation>().enabled = true;
        goPlayArrow.SetActive(false);
    }

    void Awake()
    {
        // Every later lookup indexes skillDatas directly, so a row whose id has no entry throws.
        skillDatas = SingletonO<SkillModel>.instance.skillDatas;
    }

    #region btnCallBack Learn
    public void OnClickLearn()
    {
        ViewHelp.GetView<ExchangeView>().Show(mSkillId, 0);
    }
    #endregion

    #region btnCallBack LevelUp
    public void OnClickLevelUp()
    {
        ViewHelp.GetView<ExchangeView>().Show(mSkillId, 1);
    }
    #endregion


    public void OnClickPlayAnim()
    {
        // Hands this row to the owning SkillView, which InitSkill must have set first.
        view.PlayOneSkillAnim(this);
    }

    public void OnClickPlayShowTip()
    {
        ViewHelp.GetView<GameIntroView>().Show(skillDatas[mSkillId].detailedIntro);
    }

    public void InitSkill(int skillId,SkillView view)
    {
        mSkillId = skillId;
        this.view = view;
        // Frame names use the id plus 1: skill id 2 gives the fixed prefix with 3 and a first
        // frame of prefix plus 30001.
        goSkillAnim.GetComponent<UIButton>().normalSprite = "xinshoudonghua" + (mSkillId + 1).ToString() + "0001";
        goSkillAnim.GetComponent<UISprite>().spriteName = "xinshoudonghua" + (mSkillId + 1).ToString() + "0001";
        goSkillAnim.GetComponent<UISpriteAnimation>().namePrefix = "xinshoudonghua" + (skillId + 1).ToString();
        goSkillAnim.GetComponent<UISpriteAnimation>().enabled = false;

        ResetLayout();
    }

    public void UpdateSkill()
    {
        ResetLayout();
    }


    private void ResetLayout()
    {
        // All three controls start hidden; each branch below turns exactly one back on.
        btnLearn.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(false);
        lbLimitCondition.gameObject.SetActive(false);
        // A negative stored level means not learned; level L shows as Lv L+1, so a stored 0 reads
        // Lv1.
        if (Config.playerVO.skillLevelList[mSkillId] < 0)
        {
            lbSkillName.text = skillDatas[mSkillId].name;
            spBg.spriteName = "skills_bg2_unactive";
        }
        else
        {
            lbSkillName.text = skillDatas[mSkillId].name + " Lv" + (Config.playerVO.skillLevelList[mSkillId] + 1).ToString();
            spBg.spriteName = "skills_bg2_active";
        }
        lbSkillInfo.text = skillDatas[mSkillId].briefIntro;

        // Skill 0 always ends with the fixed notice; the learn and level-up checks are skipped.
        if(mSkillId == 0)//道具栏
        {
            lbLimitCondition.gameObject.SetActive(true);
            lbLimitCondition.text = "不可升级";
            return;
        }

        if(Config.playerVO.skillLevelList[mSkillId] < 0)
        {
            // Learning opens once bestLevel reaches the openLevel of the first upgrade entry.
            if(Config.playerVO.singlePlayerAchievementInfo.bestLevel < skillDatas[mSkillId].skillLevelupDatas[0].openLevel)
            {
                lbLimitCondition.gameObject.SetActive(true);
                lbLimitCondition.text = "第" + skillDatas[mSkillId].skillLevelupDatas[0].openLevel.ToString() + "关开启";
            }
            else
            {
                btnLearn.gameObject.SetActive(true);
                // A learnable but unlearned skill gets the active background too.
                spBg.spriteName = "skills_bg2_active";
            }
        }
        else if(Config.playerVO.skillLevelList[mSkillId] < 4)
        {
            print(skillDatas[mSkillId].skillLevelupDatas.Count);
            print(Config.playerVO.skillLevelList[mSkillId] + 1);
            var level = skillDatas[mSkillId].skillLevelupDatas[Config.playerVO.skillLevelList[mSkillId] + 1].openLevel;
            if(Config.playerVO.singlePlayerAchievementInfo.bestLevel < level)
            {
                lbLimitCondition.gameObject.SetActive(true);
                lbLimitCondition.text = "第" + level.ToString() + "关可升级";
            }
            else
            {
                btnLevelUp.gameObject.SetActive(true);
            }
        }
        else
        {
            lbLimitCondition.gameObject.SetActive(true);
            lbLimitCondition.text = "已到达最高级";
        }
    }
}
