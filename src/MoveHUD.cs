/*
 * Move-limit HUD. Reset rewinds the warning label's tweens and hides it, and SetRemainMove turns
 * the remaining-move count into one of four displays.
 */
using UnityEngine;

public class MoveHUD : BaseHUD
{
    public UILabel lbRemainMove;
    public UILabel lbRemainMoveWarn;

    public override void Reset(StaticLevelVO levelVO)
    {
        var tweens = lbRemainMoveWarn.GetComponentsInChildren<UITweener>();
        foreach (var tween in tweens)
        {
            tween.ResetToBeginning();
        }
        // The warning's child tweens and the label's own tweens are both rewound, so it starts
        // from the beginning the next time it shows.
        lbRemainMoveWarn.ResetAllTween();
        lbRemainMoveWarn.Show(false);
    }

    public override void SetRemainMove(int num)
    { 
        // 100 shows an infinity sign. 0 hides the warning and shows "0". Any value at or below
        // GameConfig.warnMove, including negatives, shows the warning with the number. Larger
        // values replay the label's tweens.
        if (num == 100)
        {
            lbRemainMove.text = "∞";
        }
        else if (num == 0)
        {
            lbRemainMoveWarn.Show(false);
            lbRemainMove.text = "0";
        }
        else if (num <= GameConfig.warnMove)
        {
            lbRemainMoveWarn.Show(true);
            lbRemainMoveWarn.text = num.ToString();
            lbRemainMove.text = num.ToString();
        }
        else
        {
            var tweens2 = lbRemainMove.GetComponentsInChildren<UITweener>();
            
            foreach (var tween in tweens2)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            // The text changes 0.15 s after the tweens restart, so the old number stays visible
            // briefly. This branch doesn't hide a warning left over from an earlier call.
            LeanTween.delayedCall(0.15f, () =>
            {
                lbRemainMove.text = num.ToString();
            });
        }
    }
}
