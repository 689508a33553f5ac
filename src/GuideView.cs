/*
 * Runs two scripted tutorials, one for levelling up a skill and one for learning a skill.
 * ShowGuide turns on the guide object whose guides index equals the enum value and shows its child
 * "1". Each advance runs the action for the current step, increments step and reveals the next
 * numbered child. Advances come from backCollider clicks (only on steps 2 and 5), from skill-item
 * buttons wired during step 2, or from other callers through NextStep. Cloned skill items are kept
 * in tmpSkillItems, keyed by skill id, and step 2 waits until the delayed clones exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideView : UIBaseView {

    /// <summary>
    /// Indexed by the integer value of EGuideID; each entry needs children named "1", "2", … for
    /// every step it reaches.
    /// </summary>
    public GameObject[] guides;
    private GameObject currentGuide;
    public ClickColliderView backCollider;
    private EGuideID currentGuideId;
    public bool isGuiding;
    public GameObject goClickEffect;
    public GameObject goClickNext;
    /// <summary>
    /// Counts from 1 and always names the child currently shown; ShowGuide resets it and each
    /// Next*Step increments it after running its case.
    /// </summary>
    private int step = 1;
    /// <summary>
    /// Clones made by InitCopySkill, keyed by skill id; Dictionary.Add throws on a repeated id, so
    /// ResetGuide must clear it before a guide runs again.
    /// </summary>
    public Dictionary<int, SkillItemUnit> tmpSkillItems = new Dictionary<int, SkillItemUnit>();

	private void Awake () {
        backCollider.onClick += OnClick;
        PSUtil.SetRenderQueue(goClickEffect, 3200);
    }

    void OnClick() {
        // Steps 1, 3 and 4 ignore background clicks and advance only through NextStep or the
        // skill-item button wired in step 2.
        if (currentGuideId == EGuideID.SKILL_LEVELUP) {
            if(step == 1 || step == 3 || step == 4) {
                return;
            }else if(step == 2 || step ==5) {
                NextSkillLevelupStep();
            }
        }

        if (currentGuideId == EGuideID.SKILL_LEARN) {
            if(step == 1 || step == 3 || step == 4) {
                return;
            } else if(step == 2 || step == 5) {
                NextSkillLearnStep();
            } else {
                Hide();
                ViewHelp.GetView<BgCullView>().TweenPlayForward();
                isGuiding = false;
            }
        }
    }

    public void ShowGuide(EGuideID guideId) {

        Show();
        
        ResetGuide();
        isGuiding = true;

        currentGuideId = guideId;
        // The enum value must be a valid index into guides.
        currentGuide = guides[(int)guideId];
        currentGuide.SetActive(true);

        step = 1;
        currentGuide.transform.FindChild(step.ToString()).gameObject.SetActive(true);
    }

    public void ResetGuide() {
        // currentGuide is null on the first call, so there is nothing to hide yet.
        if(currentGuide != null) {
            currentGuide.SetActive(false);
        }

        tmpSkillItems.Clear();
    }

    public void HideGuide() {
        isGuiding = false;
        Hide();

        // Destroys the guide object, where ResetGuide only deactivates it.
        Destroy(currentGuide);
    }

    #region logic
    void InitCopySkill(int id) {
        // The clone is named "Skill_" + id under the guide so DeleteCopySkill can find it by name;
        // it is also registered with SkillView.
        GameObject obj = Instance.Clone(ViewHelp.GetView<SkillView>().GetSkillObj(id).gameObject, "Skill_" + id, this.currentGuide.transform);
        SkillItemUnit unit = obj.GetComponent<SkillItemUnit>();
        ViewHelp.GetView<SkillView>().AddSkillUnit(unit);
        unit.InitSkill(id, ViewHelp.GetView<SkillView>());
        unit.PlaySkillVideo();

        // Disables every button on the clone; later steps re-enable only the one the player must
        // press.
        UIButton[] btns = obj.GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in btns)
        {
            print(btn.name);
            btn.isEnabled = false;
        }

        tmpSkillItems.Add(id, unit);
    }

    void DeleteCopySkill(int id) {
        // The tmpSkillItems entry stays until ResetGuide clears the dictionary.
        GameObject obj = currentGuide.transform.FindChild("Skill_" + id).gameObject;
        ViewHelp.GetView<SkillView>().RemoveSkillUnit(obj.GetComponent<SkillItemUnit>());
        Destroy(currentGuide.transform.FindChild("Skill_" + id).gameObject);
    }

    void SetCurrentActive(int i) {
        // Hides the previous step's child; step 1 has no previous child.
        if(i > 1) {
            currentGuide.transform.FindChild((i - 1).ToString()).gameObject.SetActive(false);
        }
        GameObject obj = currentGuide.transform.FindChild(i.ToString()).gameObject;

        obj.SetActive(true);

        // GuideUnit is optional; a step child without one is only activated.
        if (obj.GetComponent<GuideUnit>() != null) {
            obj.GetComponent<GuideUnit>().Play();
        }
    }

    /// <summary>
    /// Guide ids other than these two leave the step unchanged.
    /// </summary>
    public void NextStep() {
        switch (currentGuideId) {
            case EGuideID.SKILL_LEVELUP:
                NextSkillLevelupStep();
                break;
            case EGuideID.SKILL_LEARN:
                NextSkillLearnStep();
                break;
        }
    }

    public void NextSkillLevelupStep() {
        // Shown by default; cases that wait for a specific button hide it again.
        goClickNext.SetActive(true);
        switch (step) {
            case 1:
                ViewHelp.GetView<SkillView>().Show();
                // The clones appear 0.5 s later, so tmpSkillItems stays empty until then.
                LeanTween.delayedCall(0.5f, () => {
                    InitCopySkill(0);
                    InitCopySkill(1);
                });
                break;
            case 2:
                if (!tmpSkillItems.ContainsKey(1)) {
                    // Returning here skips step++, so a click before the clones exist leaves the
                    // guide on step 2.
                    return;
                }
                tmpSkillItems[1].btnLevelUp.isEnabled = true;
                PSUtil.PlayRandomPlaceEffect(goClickEffect, tmpSkillItems[1].btnLevelUp.transform.position);

                // From now on, pressing the level-up button also runs this method and so takes
                // step 3's action.
                tmpSkillItems[1].btnLevelUp.onClick.Add(new EventDelegate(() => {
                    NextSkillLevelupStep();
                }));
                goClickNext.SetActive(false);
                break;
            case 3:
                // Step 3 locks the exchange view's close button and points the effect at the
                // star-buy button; step 4 unlocks it again.
                ViewHelp.GetView<ExchangeView>().btnClose.isEnabled = false;
                PSUtil.PlayRandomPlaceEffect(goClickEffect, ViewHelp.GetView<ExchangeView>().btnStarBuy.transform.position);

                DeleteCopySkill(0);
                DeleteCopySkill(1);

                goClickNext.SetActive(false);
                break;
            case 4:
                PSUtil.StopPlay(goClickEffect);
                ViewHelp.GetView<ExchangeView>().btnClose.isEnabled = true;
                break;
            case 5:
                ViewHelp.GetView<SkillView>().Hide();
                break;
        }

        // Example: finishing case 2 sets step to 3, hides child "2" and shows child "3".
        step++;
        SetCurrentActive(step);
    }

    public void NextSkillLearnStep() {
        goClickNext.SetActive(true);
        switch (step) {
            case 1:
                ViewHelp.GetView<SkillView>().Show();
                LeanTween.delayedCall(0.5f, () => {
                    InitCopySkill(2);
                });
                break;
            case 2:
                if(!tmpSkillItems.ContainsKey(2)) {
                    return;
                }
                tmpSkillItems[2].btnLearn.GetComponent<UIButton>().isEnabled = true;
                tmpSkillItems[2].btnLearn.onClick.Add(new EventDelegate(() => {
                    NextSkillLearnStep();
                }));
                PSUtil.PlayRandomPlaceEffect(goClickEffect, tmpSkillItems[2].btnLearn.transform.position);

                goClickNext.SetActive(false);
                break;
            case 3:
                ViewHelp.GetView<ExchangeView>().btnClose.isEnabled = false;
                PSUtil.PlayRandomPlaceEffect(goClickEffect, ViewHelp.GetView<ExchangeView>().btnStarBuy.transform.position);

                // Unlike the level-up flow, the clone is only hidden here; step 4 shows it again
                // with refreshed data, and step 5 deletes it.
                tmpSkillItems[2].gameObject.SetActive(false);
                goClickNext.SetActive(false);
                break;
            case 4:
                ViewHelp.GetView<ExchangeView>().btnClose.isEnabled = true;
                PSUtil.StopPlay(goClickEffect);

                tmpSkillItems[2].gameObject.SetActive(true);
                tmpSkillItems[2].UpdateSkill();
                break;
            case 5:
                DeleteCopySkill(2);
                break;
        }

        step++;
        SetCurrentActive(step);
    }


    #endregion
}
