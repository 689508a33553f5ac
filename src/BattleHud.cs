/*
 * Battle HUD that shows the guide overlay only on the first Reset, recording that in the user data
 * so later resets skip it.
 */
using UnityEngine;

public class BattleHud : BaseHUD
{
    public GameObject goGuide;

    public void ShowGuide()
    {
        goGuide.SetActive(true);
    }

    public void HideGuide()
    {
        goGuide.SetActive(false);
    }

    public override void Reset(StaticLevelVO levelVO)
    {
        base.Reset(levelVO);

        if (!Config.userVO.hasShowBattleGuide)
        {
            ShowGuide();
            Config.userVO.hasShowBattleGuide = true;
        }
    }
}
