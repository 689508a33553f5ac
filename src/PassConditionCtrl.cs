/*
 * Drives one row in the level editor's list of pass and invoke conditions. Rows alternate by
 * index. Odd rows hold an invoke condition (NORMAL, NPC or BOX), and the conditionType setter
 * reports it to the editor for the next row. Even rows hold a pass condition and keep the invoke
 * type of the row before them, which decides which count input is used. InitWithCondition stores
 * the index, editor and position helper, sets the type, and fills the panel from saved data. After
 * that, popup changes go through OnValueChange, which refuses types the row's parity does not
 * allow and shows the matching sub-panel. The poses and data properties read the panel back, and
 * selection points LevelEditorColliderPos at the row's type so board taps record cells for it.
 */
using UnityEngine;
using System.Collections.Generic;
public class PassConditionCtrl : MonoBehaviour
{
    public UIPopupList plPassConditions;

    public GameObject score;
    public GameObject posChooser;
    public GameObject colorBall;
    public GameObject skillChooser;
    public GameObject goBoss;
    public UILabel lbSelect;
    public UISprite lbSelectBg;
    public UILabel lbIndex;

    /// <summary>
    /// Changed only through the conditionType setter, which checks the row's parity.
    /// </summary>
    int _conditionType;
    public string value;

    int _index;
    Condition _invokeCondition;

    UIInput iptTmpCount;
    UIInput[] iptColorCount;
    UIPopupList[] plTmpColors;
    UIPopupList plBosses;
    bool isInited;
    bool mIsSelecting;

    LevelEditor mEditor;
    LevelEditorColliderPos mLecp;
    /// <summary>
    /// Needs index and mEditor set first, as InitWithCondition does. Odd rows accept only NORMAL,
    /// NPC or BOX and tell the editor about the next row; for example, row 3 set to NPC reports NPC
    /// for row 4. Even rows refuse those three. A refused value leaves _conditionType unchanged and
    /// shows an on-screen message.
    /// </summary>
    public int conditionType
    {
        get { return _conditionType; }
        set
        {
            Debug.Log("Set Conditon type : " + value);
            if (index % 2 == 1)
            {
                if (value == (int)Condition.NORMAL || value == (int)Condition.NPC || value == (int)Condition.BOX)
                {
                    _conditionType = value;
                    mEditor.SetInvokeCondition(index + 1, (Condition)value);
                }
                else
                {
                    Debug.LogError("Set invoke Conditon is wrong!!!!!");
                    GUIUtil.ShowText("触发设置错误......", 2);
                }

            }
            else
            {
                if (value == (int)Condition.NORMAL || value == (int)Condition.NPC || value == (int)Condition.BOX)
                {
                    Debug.LogError("Set Pass Conditon is wrong!!!!!");
                    GUIUtil.ShowText("过关设置错误......", 2);
                }
                else
                {
                    _conditionType = value;
                }
            }
        }
    }
    /// <summary>
    /// NORMAL gives an empty list. Types not handled by an earlier branch get a copy of the cells
    /// recorded for that type, or an empty list if the type has none.
    /// </summary>
    public List<Vector2> poses
    {
        get
        {
            List<Vector2> result = new List<Vector2>();
            if (conditionType == (int)Condition.SUCK || conditionType == (int)Condition.BOMB || conditionType == (int)Condition.REMOVE)
            {
                // Three slots of (colour code, count). An empty count reads as 0, non-numeric text
                // throws, and each popup label is turned into a code through colorTypeDic.
                string countText1 = iptColorCount[0].value;
                string countText2 = iptColorCount[1].value;
                string countText3 = iptColorCount[2].value;
                int count1 = countText1 == string.Empty ? 0 : int.Parse(countText1);
                int count2 = countText2 == string.Empty ? 0 : int.Parse(countText2);
                int count3 = countText3 == string.Empty ? 0 : int.Parse(countText3);
                result.Add(new Vector2(LevelEditor.colorTypeDic[plTmpColors[0].value], count1));
                result.Add(new Vector2(LevelEditor.colorTypeDic[plTmpColors[1].value], count2));
                result.Add(new Vector2(LevelEditor.colorTypeDic[plTmpColors[2].value], count3));
            }
            else if(conditionType==(int)Condition.SKILL)
            {
                // Same three-slot layout as the colour branch, but each label is mapped through
                // skillTypeDic.
                string countText1 = iptColorCount[0].value;
                string countText2 = iptColorCount[1].value;
                string countText3 = iptColorCount[2].value;
                int count1 = countText1 == string.Empty ? 0 : int.Parse(countText1);
                int count2 = countText2 == string.Empty ? 0 : int.Parse(countText2);
                int count3 = countText3 == string.Empty ? 0 : int.Parse(countText3);
                result.Add(new Vector2(LevelEditor.skillTypeDic[plTmpColors[0].value], count1));
                result.Add(new Vector2(LevelEditor.skillTypeDic[plTmpColors[1].value], count2));
                result.Add(new Vector2(LevelEditor.skillTypeDic[plTmpColors[2].value], count3));
            }
            else if (conditionType == (int)Condition.BOSS && invokeCondition != Condition.BOX)//击杀类型
            {
                // Each boss entry is split into its hundreds and its remainder below 100; for
                // example, "1203" gives (1200, 3). A non-numeric entry makes int.Parse throw.
                foreach (string s in plBosses.items)
                {
                    int val = int.Parse(s);
                    result.Add(new Vector2(val - val % 100, val % 100));
                }

            }
            else if (conditionType != (int)Condition.NORMAL)
            {
                // CopyTo clears result and appends the positions, so the row gets a copy of the
                // shared list.
                if (mLecp.GetPos(conditionType) != null)
                {
                    mLecp.GetPos(conditionType).CopyTo(result);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Gives 0 when no count input has been assigned or its text is empty; other text is parsed.
    /// </summary>
    public int data
    {
        get
        {
            if (iptTmpCount == null || iptTmpCount.value == string.Empty)
            {
                return 0;
            }
            else
            {
                return int.Parse(iptTmpCount.value);
            }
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
    /// The setter also shows the number on lbIndex.
    /// </summary>
    public int index
    {
        get { return _index; }
        set
        {
            _index = value;
            lbIndex.text = _index.ToString();
        }
    }

    /// <summary>
    /// Accepts only NORMAL, NPC or BOX. Any other value keeps the previous one and shows an
    /// on-screen message.
    /// </summary>
    public Condition invokeCondition
    {
        get { return _invokeCondition; }
        set
        {
            if (value == Condition.NORMAL || value == Condition.NPC || value == Condition.BOX)
            {
                _invokeCondition = value;
            }
            else
            {
                Debug.LogError("invoke Conditon is wrong!!!!!   " + value);
                GUIUtil.ShowText("触发条件错误!", 2);
            }
        }
    }

    /// <summary>
    /// Only the flag, the label text and the background colour change here; ClickOnSelect handles
    /// the editor side.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return mIsSelecting;
        }
        set
        {
            mIsSelecting = value;
            if (mIsSelecting)
            {
                lbSelect.text = "确认";

                lbSelectBg.color = Color.red;
            }
            else
            {
                lbSelect.text = "选择";
                lbSelectBg.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Selecting asks the editor to clear every other row's selection and points mLecp at this
    /// row's type, so taps record cells for it. Deselecting leaves mLecp's type as it was.
    /// </summary>
    public void ClickOnSelect()
    {
        print("select");
        IsSelected = !IsSelected;
        if (IsSelected)
        {
            mEditor.ClearOtherSelect(this);
            mLecp.type = conditionType;
        }
    }

    public void OnClickAddBoss()
    {
        try
        {
            // Takes the boss panel's list, and a local field hides iptTmpCount; errors from bad
            // input are shown as text rather than thrown.
            plBosses = goBoss.GetComponentInChildren<UIPopupList>();
            UIInput iptTmpCount = goBoss.GetComponentsInChildren<UIInput>()[0];
            // The text is added as typed; poses later parses each entry as an integer.
            plBosses.items.Add(iptTmpCount.value);
            plBosses.value = iptTmpCount.value;
        }
        catch (System.Exception e)
        {
            GUIUtil.ShowText(e.Message, 2.0f);
        }
    }

    public void OnClickDelete()
    {
        print("delete");
        mEditor.DeleteOnePS(this);
        // Type comes from the popup, which always shows the row's type (OnValueChange puts back a
        // refused one).
        mLecp.type = LevelEditor.passTypeDic[plPassConditions.value];
        // mLecp keeps one list per type, so this removes the cells and markers of every row that
        // shares this type.
        mLecp.ClearOne(mLecp.type);
        IsSelected = false;
    }

    public void OnValueChange()
    {
        
        Debug.Log("OnValueChange");
        
        if (!isInited)
            return;
        value = plPassConditions.value;
		// A type the row refuses leaves conditionType as it was, and the list is put back on it
		// (which runs this again), so the panel below never shows another type.
		conditionType = LevelEditor.passTypeDic[value];
		if (conditionType != LevelEditor.passTypeDic[value])
		{
			plPassConditions.value = LevelEditor.passStringDic[conditionType];
			return;
		}
        // All five sub-panels are hidden, and then only the one matching the new type is shown.
        mLecp.type = conditionType;
        score.SetActive(false);
        posChooser.SetActive(false);
        colorBall.SetActive(false);
        skillChooser.SetActive(false);
        goBoss.SetActive(false);
        switch (LevelEditor.passTypeDic[value])
        {
            case 10://分数
            case 11://连爆
                score.SetActive(true);
                iptTmpCount = score.GetComponentInChildren<UIInput>();
                break;
            case 7://网
            case 8://气泡
            case 21://吸收
                colorBall.SetActive(true);
                iptColorCount = colorBall.GetComponentsInChildren<UIInput>();
                plTmpColors = colorBall.GetComponentsInChildren<UIPopupList>();
                break;
            case 36://技能
                skillChooser.SetActive(true);
                iptColorCount = skillChooser.GetComponentsInChildren<UIInput>();
                plTmpColors = skillChooser.GetComponentsInChildren<UIPopupList>();
                break;
            case 13://爆炸
            case 14://冰块
            case 15://障碍
            case 20://npc
            case 25://泡泡
            case 26://网
            case 28://箱子
                posChooser.SetActive(true);
                // Even rows choose the count input by their invoke type: the first input for BOX,
                // the second for NPC or NORMAL. Odd rows always use the second.
                if (index % 2 == 0)
                {
                    Debug.Log("invokeCondition :" + invokeCondition);
                    if (invokeCondition == Condition.NPC || invokeCondition == Condition.NORMAL)
                        iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
                    else if (invokeCondition == Condition.BOX)
                        iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[0];
                    else
                        Debug.LogError("Error!!!");
                }
                else
                {
                    iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
                }
                break;
			// Shows the position panel but always uses its second input, whatever the row's
			// parity.
			case 30:
				posChooser.SetActive(true);
				iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
				break;
            case 16://击杀类型
                goBoss.SetActive(true);
                // The boss panel's popup lists the boss entries, and its second input is the
                // count.
                plBosses = goBoss.GetComponentInChildren<UIPopupList>();
                iptTmpCount = goBoss.GetComponentsInChildren<UIInput>()[1];
                Debug.Log(plBosses.gameObject.name + " " + iptTmpCount.gameObject.name); ;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// index is set before conditionType because the setter branches on its parity. isInited is set
    /// early, so an OnValueChange raised by the popup assignment in InitComponet is not skipped.
    /// invokeCondition is only set on even rows, and before InitComponet, because the position
    /// panel picks its input from it.
    /// </summary>
    public void InitWithCondition(int idx,PassCondition condition, Condition preType, LevelEditor editor,LevelEditorColliderPos lecp)
    {
        Debug.Log("InitWithCondition");
        index = idx;
        mLecp = lecp;
        mEditor = editor;
        isInited = true;

        conditionType = condition.type;
        if (index % 2 == 0)
        {
            invokeCondition = preType;
        }
        InitComponet(condition);

    }

    /// <summary>
    /// Shows and fills only the sub-panel for the current type; it does not hide the others first.
    /// </summary>
    void InitComponet(PassCondition condition)
    {
        Debug.Log("InitComponet");
        value = LevelEditor.passStringDic[conditionType];
        plPassConditions.value = value;
        switch (LevelEditor.passTypeDic[value])
        {
            case 10://分数
            case 11://连爆
                score.SetActive(true);
                iptTmpCount = score.GetComponentInChildren<UIInput>();
                iptTmpCount.value = condition.data.ToString();
                break;
            case 7://网
            case 8://气泡
            case 21://吸收
                colorBall.SetActive(true);
                iptColorCount = colorBall.GetComponentsInChildren<UIInput>();
                plTmpColors = colorBall.GetComponentsInChildren<UIPopupList>();

                // Colour rows need at least two saved pairs; each code is turned back into a popup
                // label through colorStringDic.
                plTmpColors[0].value = LevelEditor.colorStringDic[(int)condition.poses[0].x];
                plTmpColors[1].value = LevelEditor.colorStringDic[(int)condition.poses[1].x];
                // With fewer than three pairs, the third slot gets the blank choice and an empty
                // count, which poses later reads as 0.
                if (condition.poses.Count < 3)
                {
                    plTmpColors[2].value = "无";
                    iptColorCount[2].value = string.Empty;
                }
                else
                {
                    plTmpColors[2].value = LevelEditor.colorStringDic[(int)condition.poses[2].x];
                    iptColorCount[2].value = ((int)condition.poses[2].y).ToString();
                }
                iptColorCount[0].value = ((int)condition.poses[0].y).ToString();
                iptColorCount[1].value = ((int)condition.poses[1].y).ToString();
                break;
            case 36://技能
                skillChooser.SetActive(true);
                iptColorCount = skillChooser.GetComponentsInChildren<UIInput>();
                plTmpColors = skillChooser.GetComponentsInChildren<UIPopupList>();

                // Skill rows read three saved entries without checking the count.
                plTmpColors[0].value = LevelEditor.skillStringDic[(int)condition.poses[0].x];
                plTmpColors[1].value = LevelEditor.skillStringDic[(int)condition.poses[1].x];
                plTmpColors[2].value = LevelEditor.skillStringDic[(int)condition.poses[2].x];
                iptColorCount[0].value = ((int)condition.poses[0].y).ToString();
                iptColorCount[1].value = ((int)condition.poses[1].y).ToString();
                iptColorCount[2].value = ((int)condition.poses[2].y).ToString();
                break;
            case 13://爆炸
            case 14://冰块
            case 15://障碍
            case 20://npc
            case 25://泡泡
            case 26://网
            case 28://箱子
                posChooser.SetActive(true);
                if (index % 2 == 0)
                {
                    Debug.Log("invokeCondition :" + invokeCondition);
                    if (invokeCondition == Condition.NPC || invokeCondition == Condition.NORMAL)
                        iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
                    else if (invokeCondition == Condition.BOX)
                        iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[0];
                    else
                        Debug.LogError("Error!!!");
                }
                else
                {
                    iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
                }
                iptTmpCount.value = condition.data.ToString();
                // Saved cells are handed to mLecp, which replaces the type's positions and adds
                // markers.
                mLecp.SetPos(condition.poses, condition.type);
                break;
			case 30:
				posChooser.SetActive(true);
				iptTmpCount = posChooser.GetComponentsInChildren<UIInput>()[1];
				iptTmpCount.value = condition.data.ToString();
				break;
            case 16://击杀类型
                goBoss.SetActive(true);
                plBosses = goBoss.GetComponentInChildren<UIPopupList>();
                iptTmpCount = goBoss.GetComponentsInChildren<UIInput>()[1];
                foreach (var item in condition.poses)
                {
                    // Each entry is rebuilt as x + y, undoing the split in poses; for example,
                    // (1200, 3) gives "1203".
                    plBosses.items.Add(((int)(item.x + item.y)).ToString());
                }
                // The first saved boss becomes the selected entry; with none, the popup's value is
                // left as it was.
                if (condition.poses.Count > 0)
                {
                    Vector2 item = condition.poses[0];
                    plBosses.value = ((int)(item.x + item.y)).ToString();
                }
                iptTmpCount.value = condition.data.ToString();
                break;
            default:
                break;
        }
        Debug.Log("InitComponet end");
    }
}
