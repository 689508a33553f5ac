/*
 * ShowShop opens on an item ID, and the left and right buttons step the ID through 0 to
 * Config.itemNum - 1, each step resetting the order to one unit. Add and Reduce change the
 * quantity and cost together, and Buy adds the items, charges gold and updates the HUD. HideShop
 * runs a deferred chain: reverse the old man tween, 0.2 s later reverse the background and shop,
 * and 0.5 s after that Hide, which resets isHiding.
 */
using UnityEngine;

public class ShopView : UIBaseView
{
    private PlayerVO mPlayerVO;
    private ItemModel mItemModel;
    private StaticItemVO mItem;

    private int mTotalStar;

    public UISprite spItem;
    public UILabel lbItemName;
    public UILabel lbItemIntro;
    public UILabel lbBuyNum;
    public UILabel lbNeedMoney;
    public UILabel lbMoney;
    public UITweener oldManTween;
    public UITweener shop;

    public UIButton btnLeftItem;

    public UIButton btnRightItem;

    public UIButton btnBuy;

    private int mItemId;

    /// <summary>
    /// Kept so that nNeedMoney equals nBuyNum × PerMoney; for example, 3 items at 30 cost 90.
    /// </summary>
    private int nBuyNum;
    private int nNeedMoney;

    private CommonTip tip;

    void Awake()
    {
        mTotalStar = 0;
        mPlayerVO = SingletonO<UserModel>.instance.playerVO;
        mItemModel = SingletonO<ItemModel>.instance;
        btnLeftItem.onClick.Add(new EventDelegate(OnLeftClick));
        btnRightItem.onClick.Add(new EventDelegate(OnRightClick));

        // Built once, under the shop at the buy button's position, and played when gold is short.
        tip = CommonTip.Init(StringHelper.gameStrings[10],shop.transform,btnBuy.transform.localPosition);
    }

    public void OnClickAdd()
    {
        // Refuses a step past the player's gold: with gold 100 and PerMoney 30, going from 3 items
        // (90) to 4 (120) is blocked.
        if (nNeedMoney + mItem.PerMoney > mPlayerVO.gold)
            return;
        nBuyNum++;
        nNeedMoney += mItem.PerMoney;
        UpdateLayout();
    }

    public void OnClickReduce()
    {
        // The quantity never goes below 1.
        if (nBuyNum == 1)
            return;
        nBuyNum--;
        nNeedMoney -= mItem.PerMoney;
        UpdateLayout();
    }

    public void OnClickBuy()
    {
        // An item priced above the player's gold starts over budget, so Buy shows the tip and
        // UpdateLayout colours the label red.
        if (mPlayerVO.gold < nNeedMoney)
        {
            tip.Play();
            return;
        }
        // itemInfos is indexed by item ID.
        mPlayerVO.itemInfos[mItemId].itemNum += nBuyNum;
        SingletonO<UserModel>.instance.UpdatePlayerGold(-nNeedMoney);
        GameHUDView.uInstance.UpdateItem(mItemId, mPlayerVO.itemInfos[mItemId].itemNum);
        // After a purchase, the order returns to one unit.
        nBuyNum = 1;
        nNeedMoney = mItem.PerMoney;
        UpdateLayout();
    }

    private void UpdateLayout()
    {
        lbBuyNum.text = nBuyNum.ToString();
        lbNeedMoney.text = nNeedMoney.ToString();
        if (nNeedMoney > mPlayerVO.gold)
            btnBuy.GetComponentInChildren<UILabel>().color = Color.red;
        else
            btnBuy.GetComponentInChildren<UILabel>().color = Color.white;
    }

    public void ShowShop(int tradeItemId)
    {
        Show();
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
        
        GUIUtil.HideAllTip();
        shop.PlayForward();
        mItemId = tradeItemId;

        UpdateItem();

        CallLater("ShowOldMain", 0.2f);
    }

    void ShowOldMain()
    {
        oldManTween.PlayForward();
    }

    private bool isHiding = false;

    public void HideShop()
    {
        // Ignores presses during the 0.7 s hide chain; the Hide override clears the flag.
        if (isHiding) return;
        isHiding = true;
        oldManTween.PlayReverse();
        CallLater("Clear", 0.2f);      
    }

    void Clear()
    {
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        shop.PlayReverse();
        CallLater("Hide", 0.5f);
    }

    public override void Hide()
    {
        base.Hide();
        isHiding = false;
    }

    private void UpdateItem()
    {
        // Item 0 hides the left button and the last item hides the right one, so the step handlers
        // stay within range.
        if (mItemId == 0)
        {
            btnRightItem.gameObject.SetActive(true);
            btnLeftItem.gameObject.SetActive(false);
        }
        else if (mItemId == Config.itemNum - 1)
        {
            btnRightItem.gameObject.SetActive(false);
            btnLeftItem.gameObject.SetActive(true);
        }
        else
        {
            btnLeftItem.gameObject.SetActive(true);
            btnRightItem.gameObject.SetActive(true);
        }

        mItem = mItemModel.staticItemData[mItemId];
        spItem.spriteName = mItem.picName;
        lbItemName.text = mItem.name;
        nBuyNum = 1;
        nNeedMoney = mItem.PerMoney;
        UpdateLayout();
    }

    void OnLeftClick()
    {
        mItemId--;
        UpdateItem();
    }

    void OnRightClick()
    {
        mItemId++;
        UpdateItem();
    }
}
