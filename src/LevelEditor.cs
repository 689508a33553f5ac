/*
 * Runs an in-game level editor panel that edits two stored sets of level definitions:
 * LevelData.xml, an ordered list where a level's number is its position plus one, and
 * BranchLevelData.xml, whose entries are keyed by level number and kept sorted. Loading a level,
 * or picking one in the branch popup, fills the form inputs, rebuilds the block grid and creates
 * one child control per limit condition and per pass condition. The new, insert, delete and change
 * buttons first call Reset and then set a mode flag. The save handlers read that flag to decide
 * how the form becomes a StaticLevelVO and where it goes in the list, then write the whole list
 * back. Limit rows and pass rows share one selection: selecting a row in one group clears every
 * selection in the other group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelEditor : UIBaseView {

    public Transform tranGameManager;

    public Transform tranBlockCollider;
    public Transform limitConditionContainer;
    public Transform passConditionContainer;

    /// <summary>
    /// Item picker slots. Only the first ITEM_NUM entries are read or written, so at least four
    /// must be assigned.
    /// </summary>
    public UIPopupList[] plItems;

    /// <summary>
    /// Each field holds a 1-based level number. The field is parsed with int.Parse, so non-numeric
    /// text throws instead of showing a prompt.
    /// </summary>
    public UIInput iptLoadLevel;
    public UIInput iptInsertLevel;
    public UIInput iptDeleteLevel;
    public UIInput iptChangeLevel;

    public UILabel lbLevel;

    public UIInput iptXNum;
    public UIInput iptYNum;
    public UIInput iptColor;
    public UIInput iptMove;
    public UIInput iptOneStar;
    public UIInput iptTwoStar;
    public UIInput iptThreeStar;

    /// <summary>
    /// Maps condition type ids to display names. passTypeDic below is its inverse and should list
    /// the same pairs, because rows are saved by looking up their displayed name in passTypeDic.
    /// </summary>
    public static Dictionary<int,string> passStringDic = new Dictionary<int, string>(){
        {8,"吸收"},
        {13,"黑泥"},
        {11,"分数"},
        {10,"连爆"},
        {37,"位置小BOSS"},
        {14,"冰块"},
        {28,"箱子"},
        {20,"NPC"},
        {15,"栅栏"},
        {16,"Boss"},
        {12,"石块"},
        {35,"彩虹"},
        {38,"位置中BOSS"},
        {17,"去格子"},
        {25,"气泡"},
        {26,"网"},
        {33,"普通"},
        {34,"限制随机箱子"},
        {36,"技能"},
        {39,"位置大BOSS"},
        {18,"大球"},
        {19,"柱子"},
        {7,"爆炸"},
        {30,"随机箱子"},
        {31,"紫色箱子"},
        {40,"纳米BOSS"},
        {32,"宝藏箱子"},
        {21,"消除"}
        
    };

    public static Dictionary<string,int> passTypeDic = new Dictionary<string, int>(){

        {"吸收",8},
        {"黑泥",13},
        {"分数",11},
        {"连爆",10},
        {"位置小BOSS",37},
        {"冰块",14},
        {"箱子",28},
        {"NPC",20},
        {"栅栏",15},
        {"Boss",16},
        {"石块",12},
        {"彩虹",35},
        {"位置中BOSS",38},
        {"去格子",17},
        {"气泡",25},
        {"网",26},
        {"普通",33},
        {"限制随机箱子",34},
        {"技能",36},
        {"位置大BOSS",39},
        {"大球",18},
        {"柱子",19},
        {"爆炸",7},
        {"随机箱子",30},
        {"紫色箱子",31},
        {"纳米BOSS",40},
        {"宝藏箱子",32},
        {"消除",21}
    };

    /// <summary>
    /// Maps color names to ids 0 to 12. colorStringDic holds the same pairs in the other direction.
    /// </summary>
    public static Dictionary<string,int> colorTypeDic = new Dictionary<string, int>(){
        {"红",0}, 
        {"绿",1},
        {"蓝",2},
        {"黄",3},
        {"青",4},
        {"紫",5},
        {"无",6},
        {"小红",7},
        {"小绿",8},
        {"小蓝",9},
        {"小黄",10},
        {"小青",11},
        {"小紫",12}

    };

    public static Dictionary<int,string> colorStringDic = new Dictionary<int, string>(){
        {0,"红"},
        {1,"绿"},
        {2,"蓝"},
        {3,"黄"},
        {4,"青"},
        {5,"紫"},
        {6,"无"},
        {7,"小红"},
        {8,"小绿"},
        {9,"小蓝"},
        {10,"小黄"},
        {11,"小青"},
        {12,"小紫"}
        
    };

    /// <summary>
    /// Maps skill names to ids 0 to 8. skillStringDic is the reverse table.
    /// </summary>
    public static Dictionary<string,int> skillTypeDic = new Dictionary<string, int>(){

        {"无",0},
        {"小大小",1},
        {"小小大",2},
        {"小大大",3},
        {"四个",4},
        {"V",5},
        {"T",6},
        {"X",7},
        {"五个",8}
    };

    public static Dictionary<int,string> skillStringDic = new Dictionary<int, string>(){

        {0,"无"},
        {1,"小大小"},
        {2,"小小大"},
        {3,"小大大"},
        {4,"四个"},
        {5,"V"},
        {6,"T"},
        {7,"X"},
        {8,"五个"}
    };

    /// <summary>
    /// Maps item names to ids. Save passes every picker value except "无" through this table, so
    /// every other option must be a key here. Loading uses itemStringDic to turn stored ids back
    /// into names.
    /// </summary>
    public static Dictionary<string,int> itemTypeDic = new Dictionary<string, int>(){
        {"锤子",0},
        {"打气筒",1},
        {"重置盘",2},
        {"变色",3},
        {"沙漏",4}
    };

    public static Dictionary<int,string> itemStringDic = new Dictionary<int, string>(){
        {0,"锤子"},
        {1,"打气筒"},
        {2,"重置盘"},
        {3,"变色"},
        {4,"沙漏"}
    };

    /// <summary>
    /// Level currently shown in the form. It is set by OnClickLoad or OnBranchValueChange and
    /// cleared by Reset. InitPassConditions and InitLimitConditions read from it, so it must be set
    /// before they run.
    /// </summary>
    StaticLevelVO selectLevel ;
    /// <summary>
    /// Normal levels in play order. Entry i must have level i + 1; save, insert, delete and swap
    /// renumber entries to keep that true.
    /// </summary>
    List<StaticLevelVO> levels;

    int mType;
    /// <summary>
    /// Number of limit rows. It sets the vertical slot for the next row: row n sits at y = n *
    /// -350.
    /// </summary>
    int mLimitNum;

    /// <summary>
    /// Mode flags that the save handlers check. Reset clears all four, so every button calls Reset
    /// before it sets its own flag; the reverse order would wipe the flag.
    /// </summary>
    bool isInserted = false;
    bool isDeleted = false;
    bool isNew = false;
    bool isChange = false;

    static readonly int ITEM_NUM =  4;

    /// <summary>
    /// Cleared when a level is loaded. Nothing else in this class reads or writes it.
    /// </summary>
    List<Vector2> passPoses;

    Dictionary<int,List<Vector2>> needPoses = new Dictionary<int,List<Vector2>>();

    /// <summary>
    /// Board-side helper. This class calls DeleteAllChildren, ClearOne and the type setter on it
    /// when rows are deleted, selected or reset.
    /// </summary>
    public LevelEditorColliderPos lecp;

    /// <summary>
    /// True while any limit row or any pass row is selected.
    /// </summary>
    public bool IsSelected{
        get{
            return isLimitSelect || isPassSelect;
        }
    }

    /// <summary>
    /// Loads the normal level list, or starts an empty one if nothing is stored. listPSCtrls must
    /// exist before any Reset or load, because DestroyAllPassGo clears it.
    /// </summary>
    private void Start(){
        levels = DataUtil.LoadEditorData<List<StaticLevelVO>>("LevelData.xml");
        listPSCtrls = new List<PassConditionCtrl>();
        if(levels == null){
            levels = new List<StaticLevelVO>();
        }
        needPoses = new Dictionary<int,List<Vector2>>();
        passPoses = new List<Vector2>();
        mLimitNum = 0;

        InitBranches();
    }

    bool isFirstEnter = false;

    /// <summary>
    /// Grid cells hidden by HideBlock, kept so that ShowBlocks can turn them back on. Loading and
    /// Reset empty this list without reactivating the cells.
    /// </summary>
    List<GameObject> listDeletedBlocks = new List<GameObject>();

    /// <summary>
    /// 1-based number of the level the pending action targets. It is shown in the result messages,
    /// and insert, swap and branch delete use it as a position or key.
    /// </summary>
    int tmpSelectedLevel;

    /// <summary>
    /// Reactivates every cell hidden so far. The list is not cleared here, so calling this again
    /// turns the same cells on again.
    /// </summary>
    public void ShowBlocks(){
        foreach(GameObject block in listDeletedBlocks){
            block.SetActive(true);
        }
    }

    public void HideBlock(int x,int y){
        // Cells are named "x_y" by OnNumChange. A missing name would make FindChild return null
        // and throw here.
        GameObject block = tranBlockCollider.FindChild("" + x + "_" + y).gameObject;
        block.SetActive(false);
        print(block.name);
        print(block.activeInHierarchy);
        listDeletedBlocks.Add(block);
    }

    public void ClickOnNumChange(){
        OnNumChange();
        // The grid is rebuilt first, then everything lecp has placed on the old grid is removed.
        lecp.DeleteAllChildren();
    }

    public void OnNumChange(){

        // Returns silently while either size is blank. Non-numeric text still reaches int.Parse
        // and throws.
        if(iptXNum.value  == string.Empty || iptYNum.value  ==  string.Empty){
            return;
        }

        int x = int.Parse(iptXNum.value);
        int y = int.Parse(iptYNum.value);

        // Every cell is destroyed and recreated, so cells hidden on the old grid come back active.
        tranBlockCollider.DestroyAllChildren();

        for(int i = 0; i < x; i ++){
            for(int j = 0; j < y; j ++){

                // Cell (i, j) is named "i_j". Its y position depends on the parity of column i, so
                // odd and even columns are offset from each other. Its z is the negative sorting
                // order, so later-sorted cells sit nearer the camera.
                Instance.InitByLP("BlockCollider",i + "_" + j,tranBlockCollider,new Vector3(BoardPosHelper.cellxToPosX(i),BoardPosHelper.cellyToPosY(j,i % 2),-ChessBoard.GetSortingOrder(i,j,0)));

            }
        }

        // Boards wider or taller than GameConfig.column are shrunk uniformly to fit. For example,
        // with a column value of 9 and a 12 by 8 grid, the scale is 9/12 = 0.75.
        int max = Mathf.Max(x,y);
        if(max > GameConfig.column){
            tranGameManager.localScale = new Vector3((float)GameConfig.column/max,(float)GameConfig.column/max, 1);
        }else{
            tranGameManager.localScale = Vector3.one;
        }

    }

    public void OnCheckIsEmpty(){

    }

    public void OnClickSave(){

        // Delete and swap act only on the stored list and return before any form validation, so
        // the form contents are ignored. For example, deleting level 2 from four levels removes
        // index 1 and renumbers the remaining entries to 2 and 3.
        if(isDeleted){
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 关删除成功！",4,1);
            levels.RemoveAt(int.Parse(iptDeleteLevel.value)-1);
            for(int i = int.Parse(iptDeleteLevel.value) -1 ; i < levels.Count ; i ++){
                levels[i].level = i + 1;
            }
            isDeleted = false;
            iptDeleteLevel.value = string.Empty;
            DataUtil.SaveEditorData<List<StaticLevelVO>>("LevelData.xml",levels);
            return;
        }

        if(isChange){
            // Swaps the stored entries at the loaded level (tmpSelectedLevel) and the typed
            // target, then gives each entry the number of its new slot. For example, with 2 loaded
            // and 5 typed, the two entries trade places and end with levels 2 and 5. Unsaved edits
            // in the form are not part of the swap.
            StaticLevelVO temp = levels[int.Parse(iptChangeLevel.value) - 1];
            levels[int.Parse(iptChangeLevel.value) - 1] = levels[tmpSelectedLevel-1];
            levels[tmpSelectedLevel-1] = temp;
            levels[tmpSelectedLevel-1].level = tmpSelectedLevel;
            levels[int.Parse(iptChangeLevel.value) - 1].level = int.Parse(iptChangeLevel.value);
            isChange = false;
            iptChangeLevel.value = string.Empty;
            // lbLevel now shows the target number, because OnClickChange set it.
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 关与第" + lbLevel.text + "关交换成功！",4,1);
            DataUtil.SaveEditorData<List<StaticLevelVO>>("LevelData.xml",levels);
            return;
        }

        // A grid dimension of "0" is rejected along with a blank one. Other values reach int.Parse
        // unchecked.
        if(iptXNum.value == string.Empty || iptXNum.value == "0" || iptYNum.value == string.Empty || iptYNum.value == "0"){
            GUIUtil.ShowText("the x,y Num is null or empty ",2,1);
            return;
        }
        StaticLevelVO vo = new StaticLevelVO();
         

        vo.itemIds = new List<int>();

        // The level number comes from the label. New, insert and load set the label before save,
        // so in a plain edit it is the loaded level's number.
        vo.level = int.Parse(lbLevel.text);
        if(iptMove.value == string.Empty){
            GUIUtil.ShowText("请输入限制步数!",2,1);
            return;
        }
        vo.limitMove = int.Parse(iptMove.value);

        if(iptOneStar.value == string.Empty){
            GUIUtil.ShowText("请输入一星分数",2,1);
            return;
        }
        vo.oneStarScore = int.Parse(iptOneStar.value);
        
        if(iptTwoStar.value == string.Empty){
            GUIUtil.ShowText("请输入二星分数",2,1);
            return;
        }
        vo.twoStarScore = int.Parse(iptTwoStar.value);
        
        if(iptThreeStar.value == string.Empty){
            GUIUtil.ShowText("请输入三星分数",2,1);
            return;
        }
        vo.threeStarScore = int.Parse(iptThreeStar.value);

        vo.xNum = int.Parse(iptXNum.value);
        vo.yNum = int.Parse(iptYNum.value);
        // A blank color field only shows a prompt. The save continues without assigning
        // chessTypeNum.
        if(iptColor.value == string.Empty){
            GUIUtil.ShowText("请输入本关的棋子颜色" ,2,1);
        }else{
            vo.chessTypeNum = int.Parse(iptColor.value);
        }

        // Empty slots ("无") are skipped, so the saved ids are packed in slot order. For example,
        // slots [A, 无, B, 无] save as two ids, and loading puts them back in slots 0 and 1.
        for(int i = 0 ; i < ITEM_NUM; i ++){
            if(plItems[i].value != "无" ){
                vo.itemIds.Add(itemTypeDic[plItems[i].value]);
            }
        }

        // Both condition lists are rebuilt from the current rows before the
        // at-least-one-pass-condition check. A save that fails the check has still replaced
        // mPassConditions and mLimitConditions.
        SetPassCondition();
        SetLimitCondition();

        vo.passConditions = mPassConditions;

        CStringUtil.DebugLogSplitLine("#");
        CStringUtil.DebugLog<PassCondition>("passCondition",mPassConditions);
        CStringUtil.DebugLogSplitLine("#");

        if(mPassConditions.Count == 0){
            GUIUtil.ShowText("至少需要有一个过关条件,保存失败!",4,1);
            return;
        }
        vo.limitConditions = mLimitConditions;

        CStringUtil.DebugLog<PassCondition>("limitCondition",mLimitConditions);
        CStringUtil.DebugLogSplitLine("#");

        if(isNew){
            levels.Add(vo);
            isNew = false;
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 关新建成功！",4,1);
        }else if(isInserted){
            // Inserts at the chosen position, then renumbers every entry after it, starting at
            // index n (the typed number). For example, inserting at 3 into five levels puts the
            // new entry at index 2 with level 3 and renumbers indices 3 to 5 as 4 to 6.
            levels.Insert(tmpSelectedLevel - 1,vo);
            for(int i = int.Parse(iptInsertLevel.value); i < levels.Count ; i ++){
                levels[i].level = i + 1;
            }
            
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 关插入成功！",4,1);
            isInserted = false;
            iptInsertLevel.value = string.Empty;
        }else{
            // A plain edit overwrites the slot matching the label's level number. The number must
            // be between 1 and the list count, or the indexer throws.
            levels[vo.level-1] = vo;
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 关修改成功！",4,1);
        }
        iptLoadLevel.value = string.Empty;
        iptInsertLevel.value = string.Empty;
        iptDeleteLevel.value = string.Empty;
        DataUtil.SaveEditorData<List<StaticLevelVO>>("LevelData.xml",levels);
    }

    public void OnClickLoad(){

        if (iptLoadLevel.value == string.Empty){
            GUIUtil.ShowText("有数据没有填！",2,1);
            return;
        }
        // tmpSelectedLevel is set before the range check, so a rejected number still replaces the
        // previous selection.
        int targetLevel = int.Parse(iptLoadLevel.value);

        tmpSelectedLevel = targetLevel;
        if(targetLevel > levels.Count || targetLevel <= 0){
            GUIUtil.ShowText("还没有配置这一关",2,1);
            return;
        }

        isNew = false;
        isDeleted = false;
        isInserted = false;

        selectLevel = levels[targetLevel-1];

        lbLevel.text = selectLevel.level.ToString();
        iptMove.value = selectLevel.limitMove.ToString();
        iptOneStar.value = selectLevel.oneStarScore.ToString();
        iptTwoStar.value = selectLevel.twoStarScore.ToString();
        iptThreeStar.value = selectLevel.threeStarScore.ToString();

        // Fills the first slots with the stored items by name and sets the rest to "无". Every
        // stored id must be a key in itemStringDic.
        for(int i = 0 ; i < ITEM_NUM; i ++){
            if(i < selectLevel.itemIds.Count ){
                plItems[i].value = itemStringDic[selectLevel.itemIds[i]];
            }else{
                plItems[i].value = "无";
            }
        }

        // The old rows, board markers and hidden-cell list are cleared before the grid is rebuilt
        // and the new rows are created.
        lecp.DeleteAllChildren();
        DestroyAllLimitGo();
        DestroyAllPassGo();
        passPoses.Clear();
        listDeletedBlocks.Clear();

        // A stored size of zero in either dimension is replaced with the 9 by 8 default grid.
        if(selectLevel.xNum == 0 || selectLevel.yNum == 0){
            iptXNum.value = "9";
            iptYNum.value = "8";
        }else{
            iptXNum.value = selectLevel.xNum.ToString();
            iptYNum.value = selectLevel.yNum.ToString();
        }
        OnNumChange();

        InitPassConditions();
        InitLimitConditions();

        // The color is filled in last, after the conditions are rebuilt.
        iptColor.value = selectLevel.chessTypeNum.ToString();
        
    }

    public void OnClickChange(){
        // The target must be a 1-based level number up to the current count.
        if(int.Parse(iptChangeLevel.value) > levels.Count || int.Parse(iptChangeLevel.value) <= 0){
            GUIUtil.ShowText("没有这一关，请重新输入要交换的关卡!",4,1);
            return;
        }
        // Only the label changes here. The swap itself happens in OnClickSave, which uses
        // tmpSelectedLevel from the last load as the other side of the swap.
        lbLevel.text = iptChangeLevel.value;
        isChange = true;
        GUIUtil.ShowText("点击保存来保存数据",4,1);
    }

    public void OnClickNew(){
        // A new level always goes at the end, numbered one past the current count.
        lbLevel.text = (levels.Count + 1).ToString();
        tmpSelectedLevel = int.Parse(lbLevel.text);
        Reset();
        isNew = true;
        GUIUtil.ShowText("点击保存来保存数据",4,1);
    }

    public void OnClickShow(){
        gameObject.SetActive(!gameObject.activeInHierarchy);
    }

    public void OnClickInsert(){
        // The typed number must be between 1 and count + 1 for the insert in OnClickSave to
        // succeed.
        lbLevel.text = (iptInsertLevel.value);
        tmpSelectedLevel = int.Parse(iptInsertLevel.value);
        Reset();
        isInserted = true;
        GUIUtil.ShowText("点击保存来保存数据",4,1);
    }

    public void OnClickDelete(){
        lbLevel.text = (iptDeleteLevel.value);
        tmpSelectedLevel = int.Parse(iptDeleteLevel.value);
        Reset();
        isDeleted = true;
        GUIUtil.ShowText("点击保存来保存数据",4,1);
    }

    /// <summary>
    /// Clears all rows and board markers, and sets defaults: an empty form, a 9 by 8 grid and every
    /// item slot set to "无". It then clears all four mode flags, so callers set their own flag
    /// afterwards.
    /// </summary>
    private void Reset(){
        lecp.DeleteAllChildren();
        listDeletedBlocks.Clear();
        DestroyAllPassGo();
        DestroyAllLimitGo();

        selectLevel = null;
        iptMove.value = string.Empty;
        iptXNum.value = "9";
        iptYNum.value = "8";
        OnNumChange();
        iptOneStar.value = string.Empty;
        iptTwoStar.value = string.Empty;
        iptThreeStar.value = string.Empty;
        iptColor.value = "111111" ;

        isFirstEnter = true;

        for(int i = 0 ; i < ITEM_NUM; i ++){
            plItems[i].value = "无";
        }

        isNew = false;
        isDeleted = false;
        isInserted = false;
        isChange = false;
    }

    public void OnClickJumpToGuideScene(){  

        // "?" is the label OnToggleBranch sets, meaning no level is chosen yet.
        if(lbLevel.text == "?"){
            GUIUtil.ShowText("请先载入数据再进入新手引导界面",4,1);
            return;
        }
        
        // Only saved levels can be opened. A number above the stored count means the level exists
        // only in the form.
        if(levels.Count <  int.Parse(lbLevel.text)){
            GUIUtil.ShowText("请先保存本关数据再进入新手引导界面",4,1);
            return;
        }

        // The stored entry, not the form, is handed to the next scene through a static field
        // before the scene loads.
        GameEditorConfig.levelVO = levels[int.Parse(lbLevel.text) -1];
        Application.LoadLevel("ProcedureEditor");
    }

    public GameObject goBranchLevel;
    public GameObject goNormalLevel;
    public UIInput iptNewBranch;
    public UIInput iptChangeBranch;
    public UIPopupList plBranches;
    bool isNormal = true;
    /// <summary>
    /// Branch levels are identified by their level field, not their position, and are kept sorted
    /// by it after adds and renumbers.
    /// </summary>
    List<StaticLevelVO> branchLevels;
    bool isNewBranch = false;
    bool isDeleteBranch = false;

    /// <summary>
    /// Fills the branch popup with one entry per stored branch level, in stored order.
    /// </summary>
    private void InitBranches(){
        branchLevels = DataUtil.LoadEditorData<List<StaticLevelVO>>("BranchLevelData.xml");
        if(branchLevels == null){
            branchLevels = new List<StaticLevelVO>();
        }
        foreach(StaticLevelVO vo in branchLevels){
            plBranches.items.Add(vo.level.ToString());
        }
    }

    /// <summary>
    /// Switching between normal and branch mode clears the form, and the "?" label blocks the
    /// guide-scene jump until a level is chosen.
    /// </summary>
    public void OnToggleBranch(){
        isNormal = !isNormal;
        goBranchLevel.SetActive(!isNormal);
        goNormalLevel.SetActive(isNormal);
        Reset();
        lbLevel.text = "?";
    }

    public void OnClickNewBranch(){
        if(iptNewBranch.value == string.Empty){
            GUIUtil.ShowText("请输入要新建的分支关卡号",2,1);
            return;
        }
        // Branch numbers must be unique, so an existing number is refused before the form is
        // reset.
        foreach(StaticLevelVO vo in branchLevels){
            if(vo.level == int.Parse(iptNewBranch.value)){
                GUIUtil.ShowText("分支关卡已存在，请重新输入",4,1);
                return;
            }
        }

        lbLevel.text = iptNewBranch.value;
        tmpSelectedLevel = int.Parse(lbLevel.text);
        Reset();
        isNew = true;
        GUIUtil.ShowText("点击保存来保存新建的第 " + iptNewBranch.value + " 分支关卡数据",4,1);
    }

    public void OnClickChangeBranch(){
        if(plBranches.value == string.Empty ){
            GUIUtil.ShowText("请先在列表里选择要修改的关卡号",4,1);
            return;
        }
        // A blank new number, or the same number as the selected one, keeps the current number.
        // Any other number must not already be used by another branch. Reset is not called, so the
        // form's current edits are what get saved.
        if(iptChangeBranch.value == string.Empty || iptChangeBranch.value == plBranches.value ){
            lbLevel.text = plBranches.value;
        }else{
            foreach(StaticLevelVO vo in branchLevels){
                if(vo.level == int.Parse(iptChangeBranch.value)){
                    GUIUtil.ShowText("要替换的分支关卡号已存在，请重新输入",4,1);
                    return;
                }
            }
            lbLevel.text = iptChangeBranch.value;
        }
        
        tmpSelectedLevel = int.Parse(lbLevel.text);
        isChange = true;
        GUIUtil.ShowText("点击保存来保存修改的第" + tmpSelectedLevel + "分支关数据!",4,1);
    }

    public void OnClickDeleteBranch(){
        // Uses the number selected in the popup. A blank selection would make int.Parse throw.
        tmpSelectedLevel = int.Parse(plBranches.value);
        Reset();
        isDeleted = true;
        GUIUtil.ShowText("点击保存来保存数据",4,1);
    }

    public void OnClickSaveBranch(){
         
        if(isDeleted){
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 分支关删除成功！",4,1);
            // Finds the entry by level number, removes it, and removes its popup entry. The popup
            // value is then cleared, and OnBranchValueChange ignores an empty value.
            branchLevels.Remove(branchLevels.Find(x => x.level == tmpSelectedLevel));
            isDeleted = false;
            plBranches.items.Remove(tmpSelectedLevel.ToString());
            plBranches.value = string.Empty;
            Reset();
            DataUtil.SaveEditorData<List<StaticLevelVO>>("BranchLevelData.xml",branchLevels);
            return;
        }

        if(iptXNum.value == string.Empty || iptXNum.value == "0" || iptYNum.value == string.Empty || iptYNum.value == "0"){
            GUIUtil.ShowText("the x,y Num is null or empty ",2,1);
            return;
        }
        StaticLevelVO vo = new StaticLevelVO();
         

        vo.itemIds = new List<int>();

        // The remaining validation and form reading are the same as in OnClickSave. Only the way
        // the VO is placed into branchLevels differs.
        vo.level = int.Parse(lbLevel.text);
        if(iptMove.value == string.Empty){
            GUIUtil.ShowText("请输入限制步数!",2,1);
            return;
        }
        vo.limitMove = int.Parse(iptMove.value);

        if(iptOneStar.value == string.Empty){
            GUIUtil.ShowText("请输入一星分数",2,1);
            return;
        }
        vo.oneStarScore = int.Parse(iptOneStar.value);
        
        if(iptTwoStar.value == string.Empty){
            GUIUtil.ShowText("请输入二星分数",2,1);
            return;
        }
        vo.twoStarScore = int.Parse(iptTwoStar.value);
        
        if(iptThreeStar.value == string.Empty){
            GUIUtil.ShowText("请输入三星分数",2,1);
            return;
        }
        vo.threeStarScore = int.Parse(iptThreeStar.value);

        vo.xNum = int.Parse(iptXNum.value);
        vo.yNum = int.Parse(iptYNum.value);
        if(iptColor.value == string.Empty){
            GUIUtil.ShowText("请输入本关的棋子颜色" ,2,1);
        }else{
            vo.chessTypeNum = int.Parse(iptColor.value);
        }

        for(int i = 0 ; i < ITEM_NUM; i ++){
            if(plItems[i].value != "无" ){
                vo.itemIds.Add(itemTypeDic[plItems[i].value]);
            }
        }

        SetPassCondition();
        SetLimitCondition();

        vo.passConditions = mPassConditions;

        CStringUtil.DebugLogSplitLine("#");
        CStringUtil.DebugLog<PassCondition>("passCondition",mPassConditions);
        CStringUtil.DebugLogSplitLine("#");

        if(mPassConditions.Count == 0){
            GUIUtil.ShowText("至少需要有一个过关条件,保存失败!",4,1);
            return;
        }
        vo.limitConditions = mLimitConditions;

        CStringUtil.DebugLog<PassCondition>("limitCondition",mLimitConditions);
        CStringUtil.DebugLogSplitLine("#");

        if(isNew){
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 分支关新建成功！",4,1);
            plBranches.items.Add(tmpSelectedLevel.ToString());
            branchLevels.Add(vo);
            // Keeps branchLevels sorted by ascending level after an add. The popup item is
            // appended as is, so popup order follows insertion rather than this sort.
            branchLevels.Sort((left,right)=>{
                    if(left.level > right.level){
                        return 1;
                    }else if(left.level == right.level){
                        return 0;
                    }else{
                        return -1;
                    }
                });
        }else if(isChange){
            // oldLevel is the number before the change. The popup entry and the stored entry are
            // both located by that number and replaced with the new number and VO.
            int oldLevel = int.Parse(plBranches.value);
            plBranches.items[plBranches.items.FindIndex(x=> x == plBranches.value)] = tmpSelectedLevel.ToString();
            // The entry is replaced first: setting the value fires OnBranchValueChange, which looks it up.
            branchLevels[branchLevels.FindIndex(x=> x.level == oldLevel)] = vo;
            plBranches.value = tmpSelectedLevel.ToString();
            branchLevels.Sort((left,right)=>{
                if(left.level > right.level){
                    return 1;
                }else if(left.level == right.level){
                    return 0;
                }else{
                    return -1;
                }
            });
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 分支关修改成功！",4,1);
        }else{
            // A plain edit replaces the entry whose level equals the label's number. If no entry
            // matches, FindIndex returns -1 and the indexer throws.
            branchLevels[branchLevels.FindIndex(x=> x.level == vo.level)] = vo;
            GUIUtil.ShowText("第 " + tmpSelectedLevel + " 分支关修改成功！",4,1);
        }
        iptLoadLevel.value = string.Empty;
        iptInsertLevel.value = string.Empty;
        iptDeleteLevel.value = string.Empty;
        DataUtil.SaveEditorData<List<StaticLevelVO>>("BranchLevelData.xml",branchLevels);
    }

    public void OnBranchValueChange(){
        // UIPopupList.current is the popup that raised this change event. A cleared value, such as
        // after a branch delete, loads nothing.
        if(UIPopupList.current.value == string.Empty){
            return;
        }

        int targetLevel = int.Parse(UIPopupList.current.value);

        tmpSelectedLevel = targetLevel;

        isNew = false;
        isDeleted = false;
        isInserted = false;

        // The selected number must exist in branchLevels, or selectLevel is null and the next line
        // throws.
        selectLevel = branchLevels.Find(x=>x.level == targetLevel);

        lbLevel.text = selectLevel.level.ToString();
        iptMove.value = selectLevel.limitMove.ToString();
        iptOneStar.value = selectLevel.oneStarScore.ToString();
        iptTwoStar.value = selectLevel.twoStarScore.ToString();
        iptThreeStar.value = selectLevel.threeStarScore.ToString();

        for(int i = 0 ; i < ITEM_NUM; i ++){
            if(i < selectLevel.itemIds.Count ){
                plItems[i].value = itemStringDic[selectLevel.itemIds[i]];
            }else{
                plItems[i].value = "无";
            }
        }

        lecp.DeleteAllChildren();
        DestroyAllLimitGo();
        DestroyAllPassGo();
        passPoses.Clear();
        listDeletedBlocks.Clear();

        if(selectLevel.xNum == 0 || selectLevel.yNum == 0){
            iptXNum.value = "9";
            iptYNum.value = "8";
        }else{
            iptXNum.value = selectLevel.xNum.ToString();
            iptYNum.value = selectLevel.yNum.ToString();
        }
        OnNumChange();

        InitPassConditions();
        InitLimitConditions();

        iptColor.value = selectLevel.chessTypeNum.ToString();
    }

    /// <summary>
    /// Reading this checks every limit row for a selection. Setting it to true clears all pass
    /// selections through isPassSelect. Setting it to false deselects every limit row. The two
    /// properties call each other only with false, so the calls stop after one step.
    /// </summary>
    public bool isLimitSelect{
        get{
            foreach(LimitConditionCtrl limitCtrl in limitCtrls){
                if(limitCtrl.IsSelected){
                    return true;
                }
            }
            return false;
        }
        set{
            if(value){
                isPassSelect = false;
            }else{
                foreach(LimitConditionCtrl limitCtrl in limitCtrls){
                    limitCtrl.IsSelected = false;
                }
            }
        }
    }

    List<LimitConditionCtrl> limitCtrls = new List<LimitConditionCtrl>();

    /// <summary>
    /// Resets the row count so the next row goes back to the top slot.
    /// </summary>
    private void DestroyAllLimitGo(){
        mLimitNum = 0;
        limitCtrls.Clear();
        limitConditionContainer.DestroyAllChildren();
    }

    private void InitLimitConditions(){

        foreach(PassCondition limitCondition in selectLevel.limitConditions){
            AddOneLimitCondition(limitCondition);
        }

    }

    List<PassCondition> mLimitConditions;

    private void SetLimitCondition(){

        // Builds a fresh list, one condition per row in on-screen order. The type comes from the
        // row's display name via passTypeDic, and the row's count becomes data.
        mLimitConditions = new List<PassCondition>();

        foreach(LimitConditionCtrl limitCtrl in limitCtrls){
            PassCondition condition = new PassCondition();
            condition.type = passTypeDic[limitCtrl.value];
            condition.poses = limitCtrl.poses;
            condition.data = limitCtrl.count;
            condition.chessType = limitCtrl.chessType;
            mLimitConditions.Add(condition);
        }
    }

    private void AddOneLimitCondition(PassCondition condition){
        // Row n is placed 350 units below row n-1, using the count before it is incremented.
        GameObject gameObj = Instance.InitByLP("LimitCondition","LimitCondition",limitConditionContainer,new Vector3(0,mLimitNum * -350));
        LimitConditionCtrl limitCtrl = gameObj.GetComponent<LimitConditionCtrl>();
        limitCtrl.InitWithCondition(condition,this,lecp);
        limitCtrls.Add(limitCtrl);
        limitCtrl.onDelete += OnRemoveOne;
        limitCtrl.onSelect += OnSelectBegin;
        mLimitNum ++;
    }
    
    public void OnClickAddLimitCondition(){
        GameObject gameObj = Instance.InitByLP("LimitCondition","LimitCondition",limitConditionContainer,new Vector3(0,mLimitNum * -350));
        LimitConditionCtrl limitCtrl = gameObj.GetComponent<LimitConditionCtrl>();
        // A null condition starts an empty row. Otherwise this matches AddOneLimitCondition.
        limitCtrl.InitWithCondition(null,this,lecp);
        limitCtrls.Add(limitCtrl);
        limitCtrl.onDelete += OnRemoveOne;
        limitCtrl.onSelect += OnSelectBegin;
        mLimitNum ++;
    }

    private void OnRemoveOne(object obj){
        LimitConditionCtrl limitCtrl = obj as LimitConditionCtrl;
        // The index is taken before removal so that only the rows below the deleted one move up a
        // slot.
        int index = limitCtrls.IndexOf(limitCtrl);
        limitCtrls.Remove(limitCtrl);
        DestroyImmediate(limitCtrl.gameObject);
        for(int i = index; i < limitCtrls.Count ; i ++){
            limitCtrls[i].transform.localPosition = new Vector3(0,i * -350);
        }
        mLimitNum -- ;
        print(limitCtrl.value);
        // When the removed row's type is the one mapped to 17 in passTypeDic, the grid cells it
        // hid are shown again. Then lecp clears the markers for that type.
        if(limitCtrl.value == "去格子"){
            ShowBlocks();
        }
        lecp.ClearOne(passTypeDic[limitCtrl.value]);
    }

    private void OnSelectBegin(LimitConditionCtrl lcc,string value){
        // Board clicks are tagged with the chosen row's type id before the selection changes.
        lecp.type = passTypeDic[value];
        foreach(LimitConditionCtrl limitCtrl in limitCtrls){
            if(limitCtrl != lcc){
                limitCtrl.IsSelected = false;
            }
        }
        print("choose");
        // Clicking the selected row again deselects it. Only a newly selected row clears the
        // pass-row selections.
        lcc.IsSelected = !lcc.IsSelected;
        if(lcc.IsSelected){
            isLimitSelect = true;
        }
    }

    private void OnLimitChange(){

    }

    /// <summary>
    /// Mirrors isLimitSelect for pass rows. Setting it to true deselects every limit row.
    /// </summary>
    public bool isPassSelect{
        get{
            foreach(PassConditionCtrl passCtrl in listPSCtrls){
                if(passCtrl.IsSelected){
                    return true;
                }
            }
            return false;
        }
        set{
            if(value){
                isLimitSelect = false;
            }else{
                foreach(PassConditionCtrl passCtrl in listPSCtrls){
                    passCtrl.IsSelected = false;
                }
            }
        }
    }

    List<PassConditionCtrl> listPSCtrls ;
    /// <summary>
    /// Number of pass rows. It sets the next row's name, its position (290 units apart) and its
    /// 1-based number.
    /// </summary>
    int mPsNum;

    public void InitPassConditions(){
        // Rows form pairs: row 2k takes row 2k-1's type as its invoke condition, and odd rows use
        // SCORE. For example, conditions [A, B, C] give invoke conditions SCORE, A.type and SCORE.
        for(int i  = 0; i < selectLevel.passConditions.Count ; i ++){
            GameObject gameObj = Instance.InitByLP("PassCondition",mPsNum.ToString(),passConditionContainer,new Vector3(0,-290 * mPsNum));
            PassConditionCtrl passCtrl = gameObj.GetComponent<PassConditionCtrl>();
            passCtrl.InitWithCondition(i + 1,
                                       selectLevel.passConditions[i],
                                       (i + 1) % 2 == 0 ? (Condition)selectLevel.passConditions[i-1].type : Condition.SCORE,
                                       this,
                                       lecp);
            listPSCtrls.Add(passCtrl);
            mPsNum++;
        }
    }

    /// <summary>
    /// index is 1-based. Numbers above the row count are ignored, and zero or negative numbers
    /// throw.
    /// </summary>
    public void SetInvokeCondition(int index, Condition condition){
        if(index <= listPSCtrls.Count){
            listPSCtrls[index-1].invokeCondition = condition;
        }
    }
   
    List<PassCondition> mPassConditions;

    /// <summary>
    /// Builds the pass list from the rows in order, copying type, positions, data and chess type
    /// from each row.
    /// </summary>
    public void SetPassCondition(){

        mPassConditions = new List<PassCondition>();

        foreach(PassConditionCtrl passCtrl in listPSCtrls){
            PassCondition condition = new PassCondition();
            condition.type = passCtrl.conditionType;
            condition.poses = passCtrl.poses;
            condition.data = passCtrl.data;
            condition.chessType = passCtrl.chessType;
            mPassConditions.Add(condition);
        }

    }

    public void OnClickAddPassCondition(){
        GameObject gameObj = Instance.InitByLP("PassCondition",mPsNum.ToString(),passConditionContainer,new Vector3(0,-290 * mPsNum));
        PassConditionCtrl passCtrl = gameObj.GetComponent<PassConditionCtrl>();
        mPsNum++;
        PassCondition condition = new PassCondition();
        // mPsNum is already incremented, so it is the new row's 1-based number. Even rows start as
        // SCORE and take the type of row mPsNum-1 (index mPsNum-2) as their invoke condition. Odd
        // rows start as NORMAL with SCORE as their invoke condition.
        if(mPsNum % 2 == 0){
            condition.type = (int)Condition.SCORE;
        }else{
            condition.type = (int)Condition.NORMAL;
        }
        passCtrl.InitWithCondition(mPsNum, 
                                   condition, 
                                   mPsNum % 2 == 0 ? (Condition)listPSCtrls [mPsNum - 2].conditionType :Condition.SCORE,
                                   this, 
                                   lecp);
        // For example, with one row present, adding makes row 2, which starts as SCORE and takes
        // row 1's type as its invoke condition.
        listPSCtrls.Add(passCtrl);
    }

    public void DeleteOnePS(PassConditionCtrl psCtrl){
        // All remaining rows are re-placed and renumbered 1..n. Invoke conditions are not
        // recomputed, so pairs after the deleted row keep their earlier links.
        listPSCtrls.Remove(psCtrl);
        Destroy(psCtrl.gameObject);
        for(int i  = 0 ; i < listPSCtrls.Count ; i ++){
            listPSCtrls[i].transform.localPosition = new Vector3(0,i * -290);
            listPSCtrls[i].index = i+1;
        }
        mPsNum--;
    }

    /// <summary>
    /// Selects exactly one pass row. Setting isPassSelect to true also clears every limit-row
    /// selection.
    /// </summary>
    public void ClearOtherSelect(PassConditionCtrl psCtrl){
        for(int i = 0; i < listPSCtrls.Count ; i ++){
            listPSCtrls[i].IsSelected = false;
        }
        psCtrl.IsSelected = true;
        isPassSelect = true;
    }

    private void DestroyAllPassGo(){
        mPsNum = 0;
        listPSCtrls.Clear();
        passConditionContainer.DestroyAllChildren();
    }
}
