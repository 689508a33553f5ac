/*
 * Binds the hp, gold and star labels, slider and remaining-time label to UserModel once in Awake,
 * and opens the store on its Money or Item tab.
 */
using UnityEngine;

public class HpAndGoldView : MonoBehaviour
{

    private UserModel mUserModel;
    public UILabel lbRemainTime;
    public UILabel lbHp;
    public UILabel lbGold;
    public UILabel lbStar;
    public UISlider slider;

    void Awake()
    {
        mUserModel = SingletonO<UserModel>.instance;
        mUserModel.RegisterHpLabel(lbHp, slider, lbRemainTime);
        mUserModel.RegisterGoldLabel(lbGold);
        mUserModel.RegisterStarLabel(lbStar);
    }

    public void ClickOnAddMoney()
    {
        // While level mode or the other mode view is showing, the store opens with a null back
        // panel; otherwise it gets the nearest UIBaseView found up this object's hierarchy.
        if (ViewHelp.GetView<LevelModeView>().isShow || ViewHelp.GetView<OtherModeView>().isShow)
        {
            ViewHelp.GetView<StoreView>().ShowHasBackPanel(null, EStoreType.Money);
        }
        else
        {
            ViewHelp.GetView<StoreView>().ShowHasBackPanel(NGUITools.FindInParents<UIBaseView>(transform), EStoreType.Money);
        }
    }

    public void ClickOnAddItem()
    {
        if (ViewHelp.GetView<LevelModeView>().isShow || ViewHelp.GetView<OtherModeView>().isShow)
        {
            ViewHelp.GetView<StoreView>().ShowHasBackPanel(null, EStoreType.Item);
        }
        else
        {
            ViewHelp.GetView<StoreView>().ShowHasBackPanel(NGUITools.FindInParents<UIBaseView>(transform), EStoreType.Item);
        }
    }
}
