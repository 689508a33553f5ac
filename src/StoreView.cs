/*
 * Store panel with gold and magic item tabs. The first Show builds both lists from ItemModel and
 * Config. ShowHasBackPanel also hides the calling view, remembers it and selects a tab, so Back
 * can bring that view back instead of only reversing the background tween.
 */
using UnityEngine;

public class StoreView : UIBaseView
{
    public Transform tranGoldContainer;
    public Transform tranMagicContainer;

    private ItemModel mItemModel;

    private UIBaseView lastView;

    public GameObject goNoBack;

    public UIToggle tgItem;
    public UIToggle tgMoney;

    void Awake()
    {
        mItemModel = SingletonO<ItemModel>.instance;
    }

	public override void Show ()
	{
	    base.Show();


        if (!isInited)
        {
            InitGoldItems();
            InitMagicItems();
            isInited = true;
        }
        else
        {
            //魔法可能会增加
            tranMagicContainer.GetComponent<UIGrid>().Reposition();
            NGUITools.FindInParents<UIScrollView>(tranMagicContainer).ResetPosition();
        }

        ViewHelp.GetView<BgCullView>().TweenPlayForward();
    }

    //商店界面有来源界面，返回退到来源界面
    public void ShowHasBackPanel(UIBaseView backView = null,EStoreType type = EStoreType.Money)
    {
        Show();
        // lastView is replaced on each call, and a null backView clears it so Back reverses the
        // background instead.
        lastView = backView;
        if (backView != null)
        {
            backView.Hide();
        }

        switch (type)
        {
            case EStoreType.Money:
                // Setting a toggle selects its tab; any other EStoreType leaves the tabs as they
                // were.
                tgMoney.value = true;
                break;
            case EStoreType.Item:
                tgItem.value = true;
                break;
        }
       
    }

    //商店界面无来源界面，返退隐藏商店界面
    public void Back()
    {
        Hide();
        if (lastView != null)
        {
            lastView.TweenPlayForward();
        }
        else
        {
            ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        }
    }

    private void InitGoldItems()
    {

        // Keys run from 1 to Count, so staticGoldItemData must be indexed from 1; each item object
        // is named by its key.
        for (int i = 1; i <= mItemModel.staticGoldItemData.Count; i++)
        {
            var goldItem =
                Instance.Init(PrefabConfig.GoldItem, i.ToString(), tranGoldContainer).GetComponent<GoldItemCtrl>();
            goldItem.SetGoldItem(mItemModel.staticGoldItemData[i]);
        }
        tranGoldContainer.GetComponent<UIGrid>().Reposition();

        tranGoldContainer.GetComponent<CommonButtonCtrl>().Init();
        // The handler is subscribed only here, inside the one-time init, so it is not added twice.
        tranGoldContainer.GetComponent<CommonButtonCtrl>().onClick+= OnClickGoldItem;
    }


    private void InitMagicItems()
    {
        for (int i = 0; i < Config.itemNum; i++)
        {
            var item = Instance.Init(PrefabConfig.MagicItem, i.ToString(), tranMagicContainer).GetComponent<MagicItemCtrl>();
            item.SetMagicItem(i);
        }
        tranMagicContainer.GetComponent<UIGrid>().Reposition();
    }

    private void OnClickGoldItem(object i)
    {
        int index = (int) i;
    }
}
