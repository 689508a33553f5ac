/*
 * Button under a person head that swaps between an active and an inactive object and shows a small
 * head sprite chosen by its index.
 */
using UnityEngine;

public class PersonBtnUnit : UIGridUnit
{
    public UISprite sprite;

    [HideInInspector]
    public PersonHeadUnit headUnit;

    public GameObject goActiving;
    public GameObject goUnActive;

    public override void Active(bool isActive)
    {
        // Repeated calls with the same state return early.
        if (isActive == this.isActived)
            return;

        this.isActived = isActive;

        if (isActive)
        {
            goActiving.SetActive(true);
            goUnActive.SetActive(false);
        }
        else
        {
            goActiving.SetActive(false);
            goUnActive.SetActive(true);
        }
    }

    public override void InitUnit()
    {
        base.InitUnit();

        // Index 0 gives "head_01_s"; the single zero in the pattern fits only indexes up to 8.
        sprite.spriteName = "head_0" + (index + 1) + "_s";
    }

    public override void UpdateUnit() { }
}
