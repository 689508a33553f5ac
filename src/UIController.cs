/*
 * Tracks the HUD's item buttons by item id and keeps one of them chosen at a time. Awake gathers
 * the child buttons into an array, apart from the id dictionary that SetNum, ClearSelected,
 * GetPropPos and the selection loop read, so only ids in that dictionary can be updated. SetNum
 * makes a button clickable only while its count is positive, and OnChooseItemBtn toggles a button
 * and unchooses every other chosen one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UIController : MonoBehaviour
{
    private static UIController _instance;
    public static UIController Instance
    {
        get
        {
            return _instance;
        }
    }

    private Dictionary<int, ItemBtnCtrl> itemBtnCtrlList;

    private ItemBtnCtrl[] itemBtnObjList;

    private tk2dTextMesh timeText;

    /// <summary>
    /// -1 means no item is chosen.
    /// </summary>
    private int _selectedItemId = -1;	
    public int selectedItemId
    {
        get { return _selectedItemId; }
    }

    void Awake()
    {
        _instance = this;
        itemBtnCtrlList = new Dictionary<int, ItemBtnCtrl>();
        itemBtnObjList = GetComponentsInChildren<ItemBtnCtrl>();
    }

    public void SetNum(int itemId, int num)
    {
        // Ids not in the dictionary are ignored.
        if (!itemBtnCtrlList.ContainsKey(itemId))
        {
            return;
        }
        itemBtnCtrlList[itemId].SetNum(num);
        if (num <= 0)
        {
            itemBtnCtrlList[itemId].SetClickable(false);
        }
        else
        {
            itemBtnCtrlList[itemId].SetClickable(true);
        }
    }

    public void ShowTip(tk2dUIItem item)
    {
        Dictionary<int, StaticItemVO> itemVOList = SingletonO<ItemModel>.instance.staticItemData;
        ItemBtnCtrl itemBtnCtrl = item.GetComponent<ItemBtnCtrl>();
    }

    public void ClearSelected()
    {
        if (itemBtnCtrlList.ContainsKey(_selectedItemId))
        {
            itemBtnCtrlList[_selectedItemId].SetChoose(false);
        }
        _selectedItemId = -1;
    }
	
    public void OnChooseItemBtn(tk2dUIItem item)
    {
        ItemBtnCtrl tmpItemBtnCtrl = item.GetComponent<ItemBtnCtrl>();
        // Choosing a button that is already chosen unchooses it and leaves no selection.
        if (tmpItemBtnCtrl.isChoose)
        {
            _selectedItemId = -1;
            tmpItemBtnCtrl.SetChoose(false);
        }
        else
        {
            _selectedItemId = tmpItemBtnCtrl.itemId;
            tmpItemBtnCtrl.SetChoose(true);
            foreach (KeyValuePair<int, ItemBtnCtrl> pair in itemBtnCtrlList)
            {
                if (pair.Key == tmpItemBtnCtrl.itemId)
                {
                    continue;
                }
                if (pair.Value.isChoose)
                {
                    pair.Value.SetChoose(false);
                }
            }
        }
    }
	
	public void SetTimeLabelActive(bool isEnable)
	{
		this.timeText.gameObject.SetActive(isEnable);
	}
	
	public Vector3 GetPropPos(int itemId)
	{
		if (itemBtnCtrlList.ContainsKey(itemId))
        {
            Vector3 temp = itemBtnCtrlList[itemId].transform.localPosition;
			// z is forced to -10; unknown ids give Vector3.zero.
			return new Vector3(temp.x, temp.y, -10);
        }
        else
        {
            return Vector3.zero;
        }
	}
	
	public void SetTimeLabel(int sec)
	{
		// Example: 3725 seconds shows "Time: 1:2:5", with no zero padding; hours beyond 23 roll
		// into days, which are not shown.
		TimeSpan time = new TimeSpan(0, 0, sec);
		timeText.text = "Time: " + time.Hours + ":" + time.Minutes + ":" + time.Seconds;
	}
	
	public void SetScale(float radio)
	{
		// A radio of 2 halves the scale.
		this.transform.localScale = Vector3.one/radio;
	}
}
