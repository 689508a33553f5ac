/*
 * Drives one limit-condition row in an editor panel. A popup picks the condition by its display
 * string, which LevelEditor.passTypeDic maps to a type. The two random-box values show the goRB
 * panel, where items are added as (item code, count) pairs. Every other value shows goOther, which
 * has a layer count and a cell chooser backed by LevelEditorColliderPos. InitWithCondition must
 * run first: it stores the editor and position helper and sets isInited, after which OnValueChange
 * starts reacting. The poses property packs the row for saving, and OnSetItems unpacks the same
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitConditionCtrl : MonoBehaviour {

    public UIPopupList popup;
    UIButton chooseBtn;
    public UIButton deleteBtn;
    UIInput ipLayerCount;

    public GameObject goRB;
    UIInput iptTmpItemCount;
    UIPopupList plTmpItems;
    UIPopupList plTmpItemList;

    public GameObject goOther;

    /// <summary>
    /// onDelete receives this row; onSelect receives the row and its current value string.
    /// </summary>
    public System.Action<object> onDelete;
    public System.Action<LimitConditionCtrl, string> onSelect;

    bool isInited;
    

    bool mIsSelected;
    public string value;
    public int type;
    
    LevelEditor mEditor;
    LevelEditorColliderPos mLecp;
    /// <summary>
    /// Each entry has x set to an item code from dicBoxItemNames and y set to a count. Entries are
    /// appended together with plTmpItemList.items, so the same index refers to the same item in
    /// both, and OnDeleteItem relies on that.
    /// </summary>
    List<Vector2> rbTypeWithNumList=new List<Vector2>();

    /// <summary>
    /// dicBoxItemNames and dicBoxItemTypes map display name to item code and back. An item must
    /// appear in both, or adding it fails the lookup in OnAddItem, or reloading it fails the lookup
    /// in OnSetItems.
    /// </summary>
    Dictionary<string, int> dicBoxItemNames = new Dictionary<string, int>()
    {
        {"怒气",0},
        {"彩虹",1},
        {"黑泥",2},
        {"栅栏",3},
        {"分数",10},
        {"连爆",11},
        {"吸收", 12},
        {"爆炸", 13},
        {"金币", 15},
        {"BOSS", 4},
        {"冰块", 5},
        {"石头", 6},
        {"网", 7},
        {"气泡", 8},
        {"空", 9},
    };
    Dictionary<int, string> dicBoxItemTypes = new Dictionary<int, string>()
    {
        {0,"怒气"},
        {1,"彩虹"},
        {2,"黑泥"},
        {3,"栅栏"},
		{10, "分数"},
        {11, "连爆"},
        {12, "吸收"},
        {13, "爆炸"},
        {15, "金币"},
        {4, "BOSS"},
        {5, "冰块"},
        {6, "石头"},
        {7, "网"},
        {8, "气泡"},
        {9, "空"},
    };

    public List<Vector2> poses
    {
        get
        {
            List<Vector2> result = new List<Vector2>();
            // For the plain random-box value, the live item list is returned itself rather than a
            // copy.
            if (value == "随机箱子")
            {
                return rbTypeWithNumList;
            }
            else if (value == "限制随机箱子")
            {
                // The limited variant packs item pairs, then a (-1,-1) separator, then the cells
                // recorded for this type. For example, items (1,3) and (5,2) with cell (4,6) give
                // [(1,3),(5,2),(-1,-1),(4,6)].
                for (int i = 0; i < rbTypeWithNumList.Count; i++)
                {
                    result.Add(rbTypeWithNumList[i]);

                }
                result.Add(-Vector2.one);
                List<Vector2> cellPoses = mLecp.GetPos(type);
                for (int i = 0; i < cellPoses.Count; i++)
                {
                    result.Add(cellPoses[i]);
                }

            }
            else
            {

                if (mLecp.GetPos(type) != null)
                {
                    // CopyTo clears the new list and appends the positions, so the row gets a
                    // copy.
                    mLecp.GetPos(type).CopyTo(result);

                }
            }

            return result;
        }
    }
    /// <summary>
    /// Random-box rows have no layer input and give 0. Empty text gives 1. Other text is parsed,
    /// and non-numeric text makes int.Parse throw.
    /// </summary>
    public int count
    {
        get
        {
            if (ipLayerCount == null)
                return 0;
            else if (ipLayerCount.value == string.Empty)
                return 1;
            else
                return int.Parse(ipLayerCount.value);
        }
    }
    public int chessType
    {
        get
        {
            return 0;
        }
    }
    /// <summary>
    /// chooseBtn is assigned by InitWithCondition and OnValueChange. When the button is hidden, as
    /// for the plain random-box value, only the flag is stored and the label is left unchanged.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return mIsSelected;
        }
        set
        {
            mIsSelected = value;
            if (!chooseBtn.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mIsSelected)
            {
                chooseBtn.GetComponentInChildren<UILabel>().text = "确认";

                chooseBtn.GetComponentInChildren<UISprite>().color = Color.red;
            }
            else
            {
				print (chooseBtn);
                chooseBtn.GetComponentInChildren<UILabel>().text = "选择";
                chooseBtn.GetComponentInChildren<UISprite>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// With a null condition, a new row takes its type from the popup's current value; otherwise
    /// the popup is set to the saved condition's string. The item list is cleared first, so
    /// initialising again does not pile up items.
    /// </summary>
    public void InitWithCondition(PassCondition condition, LevelEditor editor,LevelEditorColliderPos lecp)
    {
        mEditor = editor;
        mLecp = lecp;
        rbTypeWithNumList.Clear();
        if (condition != null)
        {

            this.type = condition.type;
            this.value = LevelEditor.passStringDic[condition.type];
            // On the first call isInited is still false, so an OnValueChange raised by this
            // assignment returns early.
            this.popup.value = this.value;
        }
        else
        {
            this.value = popup.value;
            this.type = LevelEditor.passTypeDic[this.value];
        }
        goRB.SetActive(false);
        goOther.SetActive(false);
        if (value == "随机箱子" || value == "限制随机箱子")
        {
            goRB.SetActive(true);
            // Child components are picked by order: the first popup is the item picker, the first
            // input is the count, and the second popup is the list of added items.
            plTmpItems = goRB.GetComponentsInChildren<UIPopupList>()[0];
            iptTmpItemCount = goRB.GetComponentsInChildren<UIInput>()[0];
            plTmpItemList = goRB.GetComponentsInChildren<UIPopupList>()[1];
            chooseBtn = goRB.transform.FindChild("ChooseLimitCondition").GetComponent<UIButton>();
            ipLayerCount = null;

            // Only reached with a random-box value; a new row (null condition) has no items yet.
            if (condition != null)
                OnSetItems(condition);
            if (value == "随机箱子")
            {
                chooseBtn.gameObject.SetActive(false);
            }
            else
            {
                chooseBtn.gameObject.SetActive(true);
            }

        }
        else
        {
            goOther.SetActive(true);
            ipLayerCount = goOther.GetComponentInChildren<UIInput>();
            chooseBtn = goOther.transform.FindChild("ChooseLimitCondition").GetComponent<UIButton>();
			if (condition != null)
			{
				// Saved cells become markers through mLecp, and the layer count is restored from
				// condition.data.
				mLecp.SetPos (condition.poses,condition.type);
				ipLayerCount.value = condition.data.ToString();
			}
        }
        isInited = true;
    }

    /// <summary>
    /// Switches panels the same way as InitWithCondition but loads no saved data. rbTypeWithNumList
    /// and the item popup are left as they are.
    /// </summary>
    public void OnValueChange()
    {
        if (!isInited)
            return;
        value = popup.value;
        print(value);
        type = LevelEditor.passTypeDic[value];
        goRB.SetActive(false);
        goOther.SetActive(false);
        if (value == "随机箱子" || value == "限制随机箱子")
        {
            goRB.SetActive(true);
            plTmpItems = goRB.GetComponentsInChildren<UIPopupList>()[0];
            iptTmpItemCount = goRB.GetComponentsInChildren<UIInput>()[0];
            plTmpItemList = goRB.GetComponentsInChildren<UIPopupList>()[1];

            chooseBtn = goRB.transform.FindChild("ChooseLimitCondition").GetComponent<UIButton>();
            ipLayerCount = null;
            if (value == "随机箱子")
            {
                chooseBtn.gameObject.SetActive(false);
            }
            else
            {
                chooseBtn.gameObject.SetActive(true);

            }
        }
        else
        {
            goOther.SetActive(true);
            ipLayerCount = goOther.GetComponentInChildren<UIInput>();
            chooseBtn = goOther.transform.FindChild("ChooseLimitCondition").GetComponent<UIButton>();
        }
    }

    public void OnSelected()
    {
        if (onSelect != null)
        {
            onSelect(this, value);
        }
    }

    public void OnDelete()
    {
        if (onDelete != null)
        {
            onDelete(this);
        }
    }

    public void OnAddItem()
    {
        // The count is parsed from the input, so empty or non-numeric text throws. The entry is
        // labelled "name×count", for example "name×3", and the newest entry becomes the selected
        // one.
        rbTypeWithNumList.Add(new Vector2(dicBoxItemNames[plTmpItems.value], int.Parse(iptTmpItemCount.value)));
        string name = plTmpItems.value + "×" + iptTmpItemCount.value;
        plTmpItemList.items.Add(name);
        plTmpItemList.value = name;
    }

    public void OnDeleteItem()
    {
        // The selected label's index in the popup is also its index in rbTypeWithNumList. With
        // duplicate labels IndexOf finds the first one, and its pair is equal, so both lists still
        // lose matching entries. After removal the first entry, or nothing, is selected.
        int index = plTmpItemList.items.IndexOf(plTmpItemList.value);
        if (index < 0)
            return;
        plTmpItemList.items.RemoveAt(index);
        if (plTmpItemList.items.Count > 0)
        {
            plTmpItemList.value = plTmpItemList.items[0];
        }
        else
        {
            plTmpItemList.value = string.Empty;
        }
        rbTypeWithNumList.RemoveAt(index);
    }

    /// <summary>
    /// Reads in two stages. Entries before the (-1,-1) separator become items, and entries after it
    /// become cells. Without a separator, every entry is treated as an item. For example,
    /// [(1,3),(-1,-1),(4,6)] gives item code 1 with count 3, and cell (4,6) is handed to mLecp.
    /// </summary>
    void OnSetItems(PassCondition condition)
    {
        int stage = 1;
        List<Vector2> otherTypes = new List<Vector2>();
        for (int i = 0; i < condition.poses.Count;i++ )
        {
            Vector2 v = condition.poses[i];
            if (stage == 1)
            {
                if (v == -Vector2.one)
                {
                    stage = 2;
                }
                else
                {
                    rbTypeWithNumList.Add(new Vector2((int)v.x,(int)v.y));
                    string name = dicBoxItemTypes[(int)v.x] + "×" + (int)v.y;
                    plTmpItemList.items.Add(name);
                    plTmpItemList.value = name;
                }
            }
            else if(stage == 2)
            {
                otherTypes.Add(v);
            }
        }
        // SetPos is called only when at least one cell followed the separator.
        if (otherTypes.Count > 0)
            mLecp.SetPos(otherTypes, condition.type);
    }
}
