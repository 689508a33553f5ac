/*
 * Shows one buyable booster with its description, price and owned count, and buys one on click.
 * SetMagicItem must run first, since it loads the static item that the buy path reads.
 */
using UnityEngine;

public class MagicItemCtrl : MonoBehaviour
{
    /// <summary>
    /// 显示道具文本介绍和数量
    /// </summary>

    public UILabel lbItemIntro;
    public UILabel lbItemNum;
    public UISprite spItemSprite;
    public UILabel lbItemCost;
    private StaticItemVO item;

    public void SetMagicItem(int itemId)
    {
        item = SingletonO<ItemModel>.instance.staticItemData[itemId];
        lbItemIntro.text = item.introduction;
        lbItemCost.text = item.PerMoney.ToString();
        // The price shows white when the player can afford it and red when not.
        if (SingletonO<UserModel>.instance.IsGoldEnough(item.PerMoney))
        {
            lbItemCost.color = Color.white;
        }
        else
        {
            lbItemCost.color = Color.red;
        }
        spItemSprite.spriteName = item.picName;
        // The count label is handed to UserModel by item id instead of being set here.
        SingletonO<UserModel>.instance.RegisterItemLabel(lbItemNum, itemId);
    }

    void UpdateMagicItem()
    {
        if (SingletonO<UserModel>.instance.IsGoldEnough(item.PerMoney))
        {
            lbItemCost.color = Color.white;
        }
        else
        {
            lbItemCost.color = Color.red;
        }
    }

    public void OnClickBuy()
    {
        if (item == null || !SingletonO<UserModel>.instance.IsGoldEnough(item.PerMoney))
        {
            return;
        }
        SingletonO<UserModel>.instance.UpdatePlayerGold(-item.PerMoney);
        SingletonO<UserModel>.instance.AddItem(item.id, 1);
        // Gold has just dropped, so the price colour is checked again.
        UpdateMagicItem();
    }
}
