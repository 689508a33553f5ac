/*
 * Builds the in-game booster bar and tracks which booster is selected. InitItems spawns one
 * ItemUnit per booster, keyed by its index, and that index is also the item id the clicks pass
 * back. OnClickItem either uses a booster at once or toggles it as the single selected one, and
 * booster 3 also drives the colour-change panel. ClearSelected and UpdateItem drop the selection
 * and refresh counts when they are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCtrl : MonoBehaviour
{

    [HideInInspector]
    /// <summary>
    /// 当前选择的道具，未选择则为-1
    /// </summary>
    public int selectedItemId;

    [HideInInspector]
    /// <summary>
    /// 当前选中的道具序号
    /// </summary>
    public int selectedItemOrder;

    private PlayerVO mPlayerVO;
    private bool isInited;
    private Dictionary<int, ItemUnit> itemsDic = new Dictionary<int, ItemUnit>();

    void Awake()
    {
        mPlayerVO = SingletonO<UserModel>.instance.playerVO;
        selectedItemId = -1;
    }

    void OnClickLeftBtn()
    {

    }

    void OnClickRightBtn()
    {

    }

    public void InitItems()
    {
        // Runs at most once per object and never in editor mode, so repeated calls neither spawn
        // duplicate units nor add a duplicate key to itemsDic.
        if (Config.mode == GameMode.EditorMode || isInited)
        {
            return;
        }
        for (int i = 0; i < Config.itemNum; i++)
        {
            // Units sit 250 apart starting at x = -450, so item 0 is at -450 and item 2 at 50.
            ItemUnit itemUnit = Instance.InitByLP(PrefabConfig.Item, PrefabConfig.Item + i.ToString(), transform, new Vector3(-450 + 250 * i, 10, 0)).GetComponent<ItemUnit>();
            PlayerItemInfo itemInfo = mPlayerVO.itemInfos[i];
            itemUnit.onClickAddItem += OnClickAddItem;
            itemUnit.InitItem(i, itemInfo.itemNum);
            itemsDic.Add(i, itemUnit);
            itemUnit.GetComponent<CommonButton>().AddClickListener(OnClickItem, i);
        }
        isInited = true;
    }

    void OnClickItem(object obj)
    {
        int itemId = (int)obj;
        // A booster with none left can be neither selected nor used.
        if (itemsDic[itemId].num == 0)
        {
            return;
        }
        foreach (int key in itemsDic.Keys) {
            if (itemId != key) {
                itemsDic[key].isChosen = false;
            }
        }
        // Another booster taking over from the colour-change one closes its colour panel.
        if (selectedItemId == 3 && itemId != 3) {
            ChangeColorPanelCtrl.Instance.Hide();
        }
        // Instant-use boosters apply at once and never stay selected; the booster they deselected
        // is no longer selected either.
        if (ItemModel.isClickUse(itemId))
        {
            selectedItemId = -1;
            ChessBoard.Instance.UseProp(itemId);
            return;
        }
        // Clicking the selected booster again deselects it.
        itemsDic[itemId].isChosen = !itemsDic[itemId].isChosen;
        // 点到换色那个道具的时候调出换色面板
        if (itemId == 3) {
            if (itemsDic[itemId].isChosen) {
                ChangeColorPanelCtrl.Instance.Show();
            } else {
                ChangeColorPanelCtrl.Instance.Hide();
            }
        }
        // selectedItemId follows the clicked unit's chosen flag, with -1 meaning that nothing is
        // selected.
        if (itemsDic[itemId].isChosen)
        {
            selectedItemId = itemId;
        }
        else
        {
            selectedItemId = -1;
        }
        
    }


    void OnClickAddItem(object obj)
    {
        // 进入商城界面，指定道具选择页面为itemId
        int itemId = (int)obj;
        ViewHelp.GetView<ShopView>().ShowShop(itemId);
    }

    /// <summary>
    /// 清除选择状态
    /// </summary>
    public void ClearSelected()
    {
        if (selectedItemId == -1)
        {
            return;
        }
        // Only the selected unit needs clearing, because OnClickItem keeps at most one unit
        // chosen.
        itemsDic[selectedItemId].isChosen = false;
        selectedItemId = -1;
        
    }

    public void UpdateItem(int itemId, int num)
    {
        itemsDic[itemId].UpdateItem(num);
    }

    public Vector3 GetPos(int itemId)
    {
        return itemsDic[itemId].transform.position;
    }
}
