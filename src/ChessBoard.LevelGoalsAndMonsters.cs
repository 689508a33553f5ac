/*
 * Sets up and tracks level goals on the board. SetLevelData loads the pass conditions as
 * invoke/pass pairs at even/odd indices. AnalyzePassData seeds the board, the progress
 * dictionaries and the targets for the current pair, and AnalyzeLimitData places the level's fixed
 * obstacles, bosses and random boxes. ReachTarget compares progress with the targets and moves to
 * the next pair when one is met; IsLevelModeEnd turns that result into a win or an end check. Boss
 * spawns are scheduled onto move steps, MonsterMove relocates big bosses, and JudgeSwapInfo scores
 * possible moves a few per call for the guided move in StartAISwapData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// 棋盘(棋子、随机生成,交换等都在此func中)
/// </summary>
public partial class ChessBoard : FLEventDispatcherMono {
    /// <summary>
    /// Reads waitToUseRandomTypeList as pairs: an even entry is a board position, and the entry
    /// after it packs the box type in x and its count in y, so the list must hold an even number of
    /// entries. Each pair applies its effect at that position, and the list is cleared once all
    /// pairs have run. Example: entries (3,4) and (BUBBLE,2) add a bubble attachment with count 2
    /// to the chess at (3,4).
    /// </summary>
    public void UseWaitToUseRandomTypeList()
    {
        for (int i = 0;i < waitToUseRandomTypeList.Count;i+=2) {
            Vector2 pos = waitToUseRandomTypeList[i];
            RandomBoxType boxType = (RandomBoxType)(int)waitToUseRandomTypeList[i + 1].x;
            int boxNum = (int)waitToUseRandomTypeList[i + 1].y;
            switch (boxType) { 
                case RandomBoxType.ANGER:
                    AddAnger(pos,boxNum);
                    break;
                case RandomBoxType.BARRIER:
                    // Barriers get a count of 1 whatever boxNum holds.
                    GetChess(pos).AddAttachItem(AttachmentType.BARRIER,1);
                    break;
                case RandomBoxType.BUBBLE:
                    GetChess(pos).AddAttachItem(AttachmentType.BUBBLE,boxNum);
                    break;
                case RandomBoxType.CLAY:
                    // boxNum counts every clay piece, including the one on the origin cell; the
                    // rest spread to its neighbours.
                    int leftTypeNum = boxNum - 1;//除去自身还有几个boss
                    Chess bossChess = GetChess(pos);
                    bossChess.AddAttachItem(AttachmentType.CLAY,1);
                    // emptyList holds neighbours with no clay yet. noBaseList holds the origin
                    // plus neighbours with zero or one clay, which are the only cells whose clay
                    // count may be raised.
                    List<Vector2> emptyList = new List<Vector2>();
                    List<Vector2> noBaseList = new List<Vector2>();
                    noBaseList.Add(pos);
                    for (int j=0;j < bossChess.aroundChessList.Count;j++) {
                        Chess tempChess = bossChess.aroundChessList[j];
                        // Neighbours that are blockers or special pieces, or that carry a barrier,
                        // chess box, ice or random box, are skipped and never receive clay.
                        if (tempChess.chessType == ChessType.BLOCK || tempChess.chessType == ChessType.MONEY ||
                            tempChess.chessType == ChessType.MOVE_BLOCK || tempChess.chessType == ChessType.NPC ||
                            tempChess.chessType == ChessType.TREASURE_BOX || tempChess.chessType == ChessType.POND
                            || tempChess.chessType == ChessType.PILLAR || tempChess.IfContainAttachmentType(AttachmentType.BARRIER) ||
                            tempChess.IfContainAttachmentType(AttachmentType.CHESS_BOX) ||
                            tempChess.IfContainAttachmentType(AttachmentType.ICE)
                            || tempChess.IfContainAttachmentType(AttachmentType.RANDOM_BOX)) {
                            continue;
                        }
                        int tempClayCount = tempChess.GetAttachmentCount(AttachmentType.CLAY);
                        if (tempClayCount == 0) {
                            emptyList.Add(tempChess.position);
                            noBaseList.Add(tempChess.position);
                        }
                        if (tempClayCount == 1) {
                            noBaseList.Add(tempChess.position);
                        }   
                    }
                    // First pass: a new clay layer goes on up to leftTypeNum random clay-free
                    // neighbours, each picked once because it is removed from emptyList. Example:
                    // boxNum 4 with two clay-free neighbours gives leftTypeNum 3 and tempNum 2,
                    // leaving 1 for the second pass.
                    int tempNum = leftTypeNum > emptyList.Count ? emptyList.Count : leftTypeNum;
                    for (int j=0;j < tempNum;j++) {
                        int randomIndex = UnityEngine.Random.Range(0,emptyList.Count);
                        GetChess(emptyList[randomIndex]).AddAttachItem(AttachmentType.CLAY, 1);
                        emptyList.RemoveAt(randomIndex);
                    }
                    // Second pass: any remainder raises the clay count on random cells from
                    // noBaseList, which still includes the origin and the neighbours just given
                    // clay. It stops once that list is used up, so clay beyond its size is not
                    // placed.
                    if (leftTypeNum - tempNum > 0)
                    {
                        int tempNum1 = (leftTypeNum - tempNum) > noBaseList.Count ? noBaseList.Count : (leftTypeNum - tempNum);
                        for (int j = 0;j < tempNum1;j++) {
                            int randomIndex1 = UnityEngine.Random.Range(0, noBaseList.Count);
                            GetChess(noBaseList[randomIndex1]).AddAttachItemCount(AttachmentType.CLAY);
                            noBaseList.RemoveAt(randomIndex1);
                        }
                    }
                    break;
                case RandomBoxType.ICE:
                    GetChess(pos).AddAttachItem(AttachmentType.ICE,boxNum);
                    break;
                case RandomBoxType.NET:
                    GetChess(pos).AddAttachItem(AttachmentType.NET,boxNum);
                    break;
                
                default:
                    break;
            }
           
        }
        waitToUseRandomTypeList.Clear();
    }
    /// <summary>
    /// Takes the type of a random box. When the type matches the current pass condition, it
    /// registers the matching progress counter, pushes the task to the HUD, sets targetNum and
    /// switches processStep to 2. A type that does not match leaves the goal state untouched.
    /// Dictionary.Add throws on an existing key, so an attachment goal must not already be in
    /// alreadyAttachItemDic.
    /// </summary>
    private void JudgeTypeNextCondition(RandomBoxType type)
    {
        // Reads the pass half of the current pair, so cPassConditionIndex + 1 must be inside
        // mLevelPassConditions.
        int next = mLevelPassConditions[cPassConditionIndex + 1].data;
        bool isEqual = false;//相等才真正表示update
        switch (type)
        {
            case RandomBoxType.CLAY:
                if (cPassCondition == Condition.CLAY)
                {
                    alreadyAttachItemDic.Add(AttachmentType.CLAY, 0);
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                    isEqual = true;
                }
                break;
            case RandomBoxType.BARRIER:
                if (cPassCondition == Condition.BARRIER) {
                    alreadyAttachItemDic.Add(AttachmentType.BARRIER, 0);
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                    isEqual = true;
                }
                break;
            case RandomBoxType.BOSS:
                if (cPassCondition == Condition.BOSS)
                {
                    // BOSS, SUCK, BOMB_CHESS and REMOVE take the target from per-type entries
                    // instead of data, and those helpers update the HUD themselves.
                    next = AnalyzeBoss();
                    isEqual = true;
                }
                break;
            case RandomBoxType.ICE:
                if (cPassCondition == Condition.ICE)
                {
                    alreadyAttachItemDic.Add(AttachmentType.ICE, 0);
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                    isEqual = true;
                }
                break;
            case RandomBoxType.NET:
                if (cPassCondition == Condition.NET)
                {
                    alreadyAttachItemDic.Add(AttachmentType.NET, 0);
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                    isEqual = true;
                }
                break;
            case RandomBoxType.BUBBLE:
                if (cPassCondition == Condition.BUBBLE)
                {
                    alreadyAttachItemDic.Add(AttachmentType.BUBBLE, 0);
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                    isEqual = true;
                }
                break;
            case RandomBoxType.SCORE:
                if (cPassCondition == Condition.SCORE)
                {
                    isEqual = true;
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                }
                break;
            case RandomBoxType.SUCK:
                if (cPassCondition == Condition.SUCK)
                {
                    next = AddBombDicColor();
                    isEqual = true;
                }
                break;
            case RandomBoxType.BOMB_CHESS:
                if (cPassCondition == Condition.BOMB)
                {
                    next = AddBombDicColor();
                    isEqual = true;
                }
                break;
            case RandomBoxType.REMOVE:
                if (cPassCondition == Condition.REMOVE)
                {
                    next = AddBombDicColor();
                    isEqual = true;
                }
                break;
            case RandomBoxType.COMBO:
                if (cPassCondition == Condition.COMB)
                {
                    isEqual = true;
                    GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>() { { 6, next } });
                }
                break;
            default:
                break;
        }
        if (isEqual)
        {
            targetNum = next;
            processStep = 2;       
        }
    }

    /// <summary>
    /// Walks every limit condition and prepares the board. Attachment conditions stack info.data
    /// layers on each listed cell. Boss positions turn cells into bosses and count them in
    /// currentExistMonster. Block-like conditions change the chess type. Condition types without a
    /// case are ignored.
    /// </summary>
    private void AnalyzeLimitData()
    {
        foreach (var info in mLevelLimitConditions)
        {
            switch ((Condition)info.type)
            {
                case Condition.CLAY:
                case Condition.ICE:
                case Condition.BARRIER:
                case Condition.BUBBLE:
                case Condition.NET:
                    foreach (Vector2 pos in info.poses) {
                        GetChess(pos).AddAttachItem(ConditionToAttachment((Condition)info.type), info.data);
                    }
                    break;
                case Condition.BOSS_POS_SMALL:
                case Condition.BOSS_POS_MIDDLE:
                case Condition.BOSS_POS_BIG:
                    // Maps the three boss-position conditions onto the three boss chess types by
                    // offset. This requires both enums to list small, middle and big with
                    // consecutive values in the same order. Example: BOSS_POS_BIG gives SMALL_BOSS
                    // + 2.
                    ChessType genType = (ChessType)((int)info.type - (int)Condition.BOSS_POS_SMALL + (int)ChessType.SMALL_BOSS);
                    foreach (Vector2 pos in info.poses) {
                        currentExistMonster++;
                        GetChess(pos).hp_ctrl.Reset(genType);
                        // Each boss cell gets the hp that JudgeTypeHp returns for its type, after
                        // its hp controller has been reset to that type.
                        GetChess(pos).hp = JudgeTypeHp(genType);
                        GetChess(pos).RefreshType(genType);
                    }
                    break;
                case Condition.CHESS_BOX:
                    foreach (Vector2 pos in info.poses) { 
                        // A chess box always sits on a PURPLE chess, and info.data sets the
                        // attachment count.
                        GetChess(pos).AddAttachItem(ConditionToAttachment((Condition)info.type),info.data);
                        GetChess(pos).RefreshType(ChessType.PURPLE);
                    }
                    break;
                case Condition.BIGBALL:
                    foreach (Vector2 pos in info.poses) { 
                        GetChess(pos).energy = 3;
                        GetChess(pos).RefreshType(ChessType.NULL);
                    }
                    break;
                case Condition.BLOCK:
                case Condition.POND:
                case Condition.PILLAR:
                case Condition.RAINBOW:
                    foreach (Vector2 pos in info.poses)
                    {
                        GetChess(pos).RefreshType(ConditionToChessType((Condition)info.type));
                    }
                    break;
                case Condition.TREASURE_BOX:
                    //可视区域内有宝箱且还没有获得宝箱，才生成宝箱和对应的种子
                    if (!SingletonO<UserModel>.instance.HasGotTreasure(Config.level))
                    {
                        foreach (Vector2 pos in info.poses)
                        {
                            GetChess(pos).RefreshType(ConditionToChessType((Condition)info.type));
                        }
                    }                    
                    break;
                case Condition.LIMIT_RANDOM_BOX:
                    // The poses list holds random box type/count entries, then a -Vector2.one
                    // separator, then the positions to cover. Without the separator every entry is
                    // read as a type and no box is placed. Example: (2,1), (4,3), (-1,-1), (0,0),
                    // (5,5) yields two types and two positions.
                    List<Vector2> randomTypes = new List<Vector2>();
                    List<Vector2> randomPoses = new List<Vector2>();
                    int analyzePhase = 1;
                    for (int i = 0;i < info.poses.Count;i++) {
                        if (analyzePhase == 1)
                        {
                            if (info.poses[i] == -Vector2.one)
                            {
                                analyzePhase = 2;
                            }
                            else
                            {
                                randomTypes.Add(info.poses[i]);
                            }
                        }
                        else
                        {
                            randomPoses.Add(info.poses[i]);
                        }    
                    }                   
                    // Each position draws a random remaining type, which is then removed, so no
                    // type is used twice. The type list must hold at least as many entries as
                    // there are positions.
                    for (int i = 0;i < randomPoses.Count;i++) {
                        Vector2 pos = randomPoses[i];
                        GetChess(pos).AddAttachItem(AttachmentType.RANDOM_BOX, 1);
                        int randomIndex = UnityEngine.Random.Range(0,randomTypes.Count);
                        GetChess(pos).randomBoxTypeAndCount = randomTypes[randomIndex];
                        randomTypes.RemoveAt(randomIndex);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 解析关卡数据
    /// </summary>
    private void AnalyzePassData(PassCondition invokeCondition, PassCondition psCondition)
    {
        //提示栏数据
        int targetNum = 0;
        // Sets up one invoke/pass pair. NPC and BOX invokes stay at processStep 1 and leave
        // this.targetNum unchanged. NORMAL moves to processStep 2 and copies the local targetNum,
        // which shadows the field, into this.targetNum.
        cInvokeCondition = (Condition)invokeCondition.type;
        cPassCondition = (Condition)psCondition.type;
        // The progress and target dictionaries are emptied for each pair, so the Add calls below
        // and in the helpers can register their keys again.
        alreadyBombChessDic.Clear();
        alreadyAttachItemDic.Clear();
        targetBombChessDic.Clear();
        switch ((Condition)invokeCondition.type)
        {
            case Condition.NPC:
                processStep = 1;//引导步骤
                foreach (Vector2 vec2 in invokeCondition.poses)
                {
                    GetChess(vec2).RefreshType(ConditionToChessType((Condition)invokeCondition.type));
                }
                break;
            case Condition.BOX:
                processStep = 1;//引导步骤
                //给宝箱上放随机盒子图像
                List<Vector2> randomTypes = new List<Vector2>(mLevelLimitConditions[0].poses);
                foreach (Vector2 vec2 in invokeCondition.poses)
                {
                    GetChess(vec2).AddAttachItem(ConditionToAttachment(Condition.RANDOM_BOX), 1);
                    int randomIndex = UnityEngine.Random.Range(0, randomTypes.Count);
                    GetChess(vec2).randomBoxTypeAndCount = randomTypes[randomIndex];
                    randomTypes.RemoveAt(randomIndex);
                }
                GameHUDView.uInstance.SetTask(Condition.BOX,new Dictionary<int, int>() { { 6, 1 } });
                break;
            case Condition.NORMAL:
                processStep = 2;//引导步骤
                switch ((Condition)psCondition.type)
                {
                    case Condition.COMB:                       
                    case Condition.SCORE:    
                        targetNum = psCondition.data;
                        GameHUDView.uInstance.SetTask((Condition)psCondition.type, new Dictionary<int, int>() { { 6, targetNum } });
                        break;
                    case Condition.SKILL:
                        // The skill target is summed from the (id, count) entries of the current
                        // pass condition, and the HUD task is set inside the helper.
                        targetNum = AddBombSkillDic();
                        
                        break;
                    case Condition.BOMB:
                    case Condition.SUCK:
                    case Condition.REMOVE:
                        targetNum = AddBombDicColor();
                        break;
                    case Condition.RANDOM_BOX:
                        targetNum = psCondition.data;
                        alreadyAttachItemDic.Add(AttachmentType.RANDOM_BOX, 0);
                        GameHUDView.uInstance.SetTask((Condition)psCondition.type, new Dictionary<int, int>() { { 6, targetNum } });
                        break;
                    case Condition.CLAY:
                    case Condition.ICE:
                    case Condition.BUBBLE:
                    case Condition.NET:
                        // For these attachments the target is the number of covered cells, not the
                        // layer count: psCondition.data layers go on each listed cell. Example: 5
                        // positions with data 2 give two layers per cell and targetNum 5.
                        foreach (Vector2 pos in psCondition.poses)
                        {
                            GetChess(pos).AddAttachItem(ConditionToAttachment(cPassCondition), psCondition.data);
                        }
                        targetNum = psCondition.poses.Count;
                        alreadyAttachItemDic.Add(ConditionToAttachment(cPassCondition), 0);
                        GameHUDView.uInstance.SetTask((Condition)psCondition.type, new Dictionary<int, int>() { { 6, targetNum } });
                        break;
                    // Barriers always get one layer per cell, and here data is the target count
                    // instead of the layer count.
                    case Condition.BARRIER:
                        foreach (Vector2 pos in psCondition.poses)                        
                        {
                            GetChess(pos).AddAttachItem(ConditionToAttachment(cPassCondition), 1);
                        }
                        targetNum = psCondition.data;
                        alreadyAttachItemDic.Add(ConditionToAttachment(cPassCondition), 0);
                        GameHUDView.uInstance.SetTask((Condition)psCondition.type, new Dictionary<int, int>() { { 6, targetNum } });
                        break;
                    case Condition.BOSS:
                        //特俗类型boss单独处理
                        CalMonsterChessApear(psCondition.poses);
                        targetNum = AnalyzeBoss();
                        break;
                    case Condition.NANO_BOSS:
                        // NANO_BOSS leaves the local targetNum at 0, so the HUD task shows 0 and
                        // this.targetNum becomes 0.
                        GameHUDView.uInstance.SetTask(cPassCondition,new Dictionary<int, int>() { { 6, targetNum } });
                        break;
                }
                this.targetNum = targetNum;
                break;
            default:
                // Other invoke types only log. The conditions and emptied dictionaries set above
                // still apply, and processStep and this.targetNum keep their earlier values.
                Debug.LogError("invoke condition is wrong!");
                break;
        }  
    }

    /// <summary>
    /// Reads three (color, count) entries from the current pass condition's poses, so at least
    /// three are needed. A color of 6 registers no fixed color. When all three colors are 6, color
    /// keys 0 to 5 are all tracked and the HUD gets one combined count under key 6. Duplicate
    /// colors other than 6 make Dictionary.Add throw. Example: (2,10), (4,8), (6,0) tracks colors 2
    /// and 4 and returns 18.
    /// </summary>
    private int AddBombDicColor()
    {
        PassCondition colorInfo = mLevelPassConditions[cPassConditionIndex + 1];
        int allNum = 0;
        Dictionary<int, int> dic = new Dictionary<int, int>();
        int num1 = (int)colorInfo.poses[0].x;
        int num2 = (int)colorInfo.poses[1].x;
        int num3 = (int)colorInfo.poses[2].x;
        if (num1 == 6 && num2 == 6 && num3 == 6)//随机6种颜色
        {
            for (int i = 0; i < 6; i++)
            {
                alreadyBombChessDic.Add(i, 0);
            }
            dic.Add(6, (int)colorInfo.poses[0].y + (int)colorInfo.poses[1].y + (int)colorInfo.poses[2].y);
        }
        if (num1 != 6)
        {
            alreadyBombChessDic.Add(num1, 0);
            targetBombChessDic.Add(num1, (int)colorInfo.poses[0].y);
            dic.Add(num1, (int)colorInfo.poses[0].y);
        }
        if (num2 != 6)
        {
            alreadyBombChessDic.Add(num2, 0);
            targetBombChessDic.Add(num2, (int)colorInfo.poses[1].y);
            dic.Add(num2, (int)colorInfo.poses[1].y);
        }
        if (num3 != 6)
        {
            alreadyBombChessDic.Add(num3, 0);
            targetBombChessDic.Add(num3, (int)colorInfo.poses[2].y);
            dic.Add(num3, (int)colorInfo.poses[2].y);
        }
        GameHUDView.uInstance.SetTask(cPassCondition, dic);
        // The total also adds the counts of slots marked 6. In the all-six case, ReachTarget
        // compares the summed progress of all six colors against this total.
        allNum = (int)colorInfo.poses[0].y + (int)colorInfo.poses[1].y + (int)colorInfo.poses[2].y;

        return allNum;
    }

    /// <summary>
    /// Reads (id, count) entries from the current pass condition and skips id 0. Indexer assignment
    /// means a repeated id replaces its entry, while every count is still added to the returned
    /// total. The HUD dictionary holds only the nonzero ids.
    /// </summary>
    private int AddBombSkillDic()
    {
        PassCondition bombInfo = mLevelPassConditions[cPassConditionIndex + 1];
        int num = 0;
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < bombInfo.poses.Count; i++)
        {
            int id = (int)bombInfo.poses[i].x;
            int index = (int)bombInfo.poses[i].y;
            if (id != 0)
            {
                alreadyBombChessDic[id] = 0;
                targetBombChessDic[id] = index;
                dic[id] = index;
                num += index;
            }
        }
        GameHUDView.uInstance.SetTask(cPassCondition, dic);

        return num;
    }

    /// <summary>
    /// 解析boss关卡数据
    /// </summary>
    /// <returns></returns>
    private int AnalyzeBoss()
    {
        // Decodes data as decimal digit groups: the last two digits are the small boss count, the
        // next two the middle, and the rest the big. Example: 20301 gives num3 2, num2 3 and num1
        // 1, and the method returns 6.
        PassCondition bossTarget = mLevelPassConditions[cPassConditionIndex + 1];
        int num3 = bossTarget.data / 10000;
        int num2 = (bossTarget.data - num3 * 10000)/100;
        int num1 = bossTarget.data - num3 * 10000 - num2 * 100;

        // The ContainsKey guards keep existing progress when this runs again for the same boss
        // type. In that case the target for that type is not replaced either.
        if (num1 > 0 && !alreadyBombChessDic.ContainsKey((int)ChessType.SMALL_BOSS))
        {
            alreadyBombChessDic.Add((int)ChessType.SMALL_BOSS, 0);
            targetBombChessDic.Add((int)ChessType.SMALL_BOSS, num1);
        }
        if (num2 > 0 && !alreadyBombChessDic.ContainsKey((int)ChessType.MIDDLE_BOSS))
        {
            alreadyBombChessDic.Add((int)ChessType.MIDDLE_BOSS, 0);
            targetBombChessDic.Add((int)ChessType.MIDDLE_BOSS, num2);
        }
        if (num3 > 0 && !alreadyBombChessDic.ContainsKey((int)ChessType.BIG_BOSS))
        {
            alreadyBombChessDic.Add((int)ChessType.BIG_BOSS, 0);
            targetBombChessDic.Add((int)ChessType.BIG_BOSS, num3);
        }

        // The HUD receives a new copy, so later changes to targetBombChessDic do not show through
        // that reference.
        GameHUDView.uInstance.SetTask(cPassCondition, new Dictionary<int, int>(targetBombChessDic));

        return num1 + num2 + num3;
    }

    private void ResetLevelData()
    {
        // Clears progress, task picture names and leftNum. targetBombChessDic is emptied per pair
        // in AnalyzePassData instead.
        alreadyBombChessDic.Clear();
        alreadyAttachItemDic.Clear();
        listTaskPicNames.Clear();
        leftNum = 0;
    }
    /// <summary>
    /// 设置当前关卡数据
    /// </summary>
    private void SetLevelData()
    {
        // The order matters. The lists must be loaded before AnalyzePassData, whose BOX branch
        // reads mLevelLimitConditions. AnalyzeLimitData runs afterwards, so boss positions are
        // added to currentExistMonster after a BOSS pass condition has reset it to 0 through
        // CalMonsterChessApear.
        ResetLevelData();
        cPassConditionIndex = 0;
        mLevelPassConditions = levelVO.passConditions;
        mLevelLimitConditions = levelVO.limitConditions;
        AnalyzePassData(mLevelPassConditions[cPassConditionIndex], mLevelPassConditions[cPassConditionIndex + 1]);
        AnalyzeLimitData();
    }
    /// <summary>
    /// 获取当前为第几步
    /// </summary>
    /// <returns></returns>
    public int GetCurrentStep() {
        // Counts guide steps. Each finished pair before cPassConditionIndex adds one for a BOX or
        // NPC invoke and one for its pass condition; a NORMAL invoke adds nothing. The current
        // pair adds one while processStep is 1. At processStep 2 it adds one for a NORMAL invoke
        // and two otherwise. Example: pairs [NPC, X, NORMAL, Y] at index 2 with processStep 2 give
        // 1 + 1 + 1 = 3.
        int step = 0;
        for (int i = 0;i < cPassConditionIndex;i++) {
            if (i % 2 == 0)
            {
                Condition invokeCondition = (Condition)mLevelPassConditions[i].type;
                if (invokeCondition == Condition.BOX || invokeCondition == Condition.NPC)
                {
                    step += 1;
                }
            }
            else {
                step += 1;
            }
        }
        if (processStep == 1) {
            step += 1;
        }
        else if(processStep == 2) { 
            Condition ps = (Condition)mLevelPassConditions[cPassConditionIndex].type;
            if (ps == Condition.NORMAL)
            {
                step += 1;
            }
            else { 
                step += 2;
            }
        }
        return step;
    }

    public bool ReachTarget()
    {
        // Returns false at processStep 1 and for NPC invokes. Otherwise it checks the current
        // goal; when the goal is met it advances to the next pair. It returns true only when no
        // pair is left, so a met goal followed by another pair still returns false.
        if (processStep == 1)
            return false;
        if (cInvokeCondition == Condition.NPC)
        {
            return false;
        }
        else if (cInvokeCondition == Condition.NORMAL || cInvokeCondition == Condition.BOX)
        {
            int already = 0;
            bool isEqual = true;
            switch (cPassCondition)
            {
                case Condition.SCORE:
                    already = _score;
                    isEqual = targetNum - already <= 0;
                    break;
                case Condition.COMB:
                    already = bestCombo;
                    isEqual = targetNum - already <= 0;
                    break;
                case Condition.BLOCK:
                    already = alreadyBombChessDic[(int)ConditionToChessType(cPassCondition)];
                    isEqual = targetNum - already <= 0;
                    break;
                case Condition.CLAY:
                case Condition.ICE:
                case Condition.BARRIER:
                case Condition.BUBBLE:
                case Condition.NET:
                case Condition.RANDOM_BOX:
                    already = alreadyAttachItemDic[ConditionToAttachment(cPassCondition)];
                    isEqual = targetNum - already <= 0;
                    break;
                case Condition.SKILL:
                    isEqual = true;
                    foreach (int id in targetBombChessDic.Keys)
                    {
                        if (alreadyBombChessDic[id] < targetBombChessDic[id])
                        {
                            isEqual = false;
                            break;
                        }
                    }
                    break;
                case Condition.BOMB:
                case Condition.SUCK:
                case Condition.REMOVE:
                    // Fewer than six keys means fixed colors, and each is checked against its own
                    // target. Six keys means the all-colors case from AddBombDicColor, where the
                    // sum of all progress is compared with targetNum. Example: targetNum 30 with
                    // progress 10, 12, 8, 0, 0 and 0 sums to 30 and passes.
                    if (alreadyBombChessDic.Count < 6)
                    {
                        foreach (int id in alreadyBombChessDic.Keys)
                        {
                            if (alreadyBombChessDic[id] < targetBombChessDic[id])
                            {
                                isEqual = false;
                            }
                        }
                    }
                    else {
                        int tempbroke = 0;
                        foreach (int id in alreadyBombChessDic.Keys)
                        {
                            tempbroke += alreadyBombChessDic[id];
                        }
                        if (tempbroke < targetNum) {
                            isEqual = false;
                        }
                    }
                    break;
                case Condition.BOSS:
                    // Every boss type with a registered counter must reach its own target.
                    foreach (int id in alreadyBombChessDic.Keys) {
                        if (alreadyBombChessDic[id] < targetBombChessDic[id]) {
                            isEqual = false;
                        }
                    }
                    break;
            }
            if (isEqual)
            {
                // Each pair takes two entries, so the next pair starts two further on.
                // AnalyzePassData then empties the progress dictionaries for it.
                cPassConditionIndex += 2;
                if (cPassConditionIndex >= mLevelPassConditions.Count)
                {
                    //Level over
                    return true;
                }
                else
                {
                    AnalyzePassData(mLevelPassConditions[cPassConditionIndex], mLevelPassConditions[cPassConditionIndex + 1]);
                }
            }
        }
        return false;
    }
    /// <summary>
    /// example:为关卡模式并且是有限移动步数
    /// </summary>
    /// <returns></returns>
    public bool LevelModeLimitIsMove()
    {
        // limitMove from 0 to 99 means a move limit, 100 is the endless case checked by
        // LevelModeLimitIsEndlessMove, and negative values are handled as time limits in
        // IsLevelModeEnd.
        if (levelVO.limitMove >= 0 && levelVO.limitMove < 100)
            return true;
        else { 
            return false;
        }
    }
    /// <summary>
    /// 无限步数(限时0-100)
    /// </summary>
    /// <returns></returns>
    private bool LevelModeLimitIsEndlessMove() {
        return levelVO.limitMove == 100;
    }
    /// <summary>
    /// 是否为关卡模式
    /// </summary>
    /// <returns></returns>
    private bool IsLevelModeEnd()
    {
        // Checks, in order, goal completion, exhausted moves, exhausted time, and a board with no
        // possible move; only the first three can return true. On completion moveProcedure is
        // dropped. With ifBomb set, GetGameOverBombs runs with true for move-limited levels or
        // false for time-limited ones; otherwise the win is dispatched directly.
        if (ReachTarget())
        {
            moveProcedure = null;
            if (ifBomb && LevelModeLimitIsMove())
            {
                StartCoroutine(GetGameOverBombs(true));
            }
            else if (ifBomb && levelVO.limitMove < 0)
            {
                StartCoroutine(GetGameOverBombs(false));
            }
            else
            {
                DispatchGameWin();
            }
            return true;
        }
        else if (LevelModeLimitIsMove() && levelVO.limitMove - moveStep + extraStep <= 0)
        {
            return IsEnd();
        }
        else if (levelVO.limitMove < 0 && remainTime <= 0)
        {
            return IsEnd();
        }
        else if (currentPossibleMove == 0)
        {
            // With no possible move, the board recolors chess so that a move exists, and the level
            // continues with false.
            ChangeChessColorToMoveable();
        }
        return false;
    }
    /// <summary>
    /// 派发胜利事件
    /// </summary>
    private void DispatchGameWin()
    {
        result = new ChessBoardEventType(ChessBoardEventType.MODE_WIN);
        DispatchResult();
    }
    /// <summary>
    /// 属性的切换
    /// </summary>
    /// <param name="condition"></param>
    /// <returns></returns>
    private AttachmentType ConditionToAttachment(Condition condition)
    {
        // A direct cast, which relies on Condition and AttachmentType sharing numeric values for
        // each attachment goal.
        return (AttachmentType)condition;
    }
    private ChessType ConditionToChessType(Condition condition)
    {
        // BOSS maps to SMALL_BOSS, and any condition without a branch gives ChessType.NULL.
        if (condition == Condition.BOSS) {
            return ChessType.SMALL_BOSS;
        }
        if (condition == Condition.POND)
        {
            return ChessType.POND;
        }
        else if (condition == Condition.BLOCK)
        {
            return ChessType.BLOCK;
        }
        else if (condition == Condition.PILLAR)
        {
            return ChessType.PILLAR;
        }
        else if (condition == Condition.NPC)
        {
            return ChessType.NPC;
        }
        else if (condition == Condition.TREASURE_BOX)
        {
            return ChessType.TREASURE_BOX;
        }
        else if (condition == Condition.RAINBOW)
        {
            return ChessType.RAINBOW;
        }
        else {
            return ChessType.NULL;
        }      
    }
    private Condition AttachmentToCondition(AttachmentType type)
    {
        return (Condition)type;
    }
    /// <summary>
    /// 目标判断
    /// </summary>
    /// <param name="chess"></param>
    /// <returns></returns>
    private int IntType(Chess chess)
    {
        // For REMOVE goals, chess that are not big are keyed as their type plus 7, so they are
        // counted apart from big chess of the same type.
        if (cPassCondition == Condition.REMOVE)
        {
            return chess.IsBigChess(chess.energy) ? (int)chess.chessType : (int)chess.chessType + 7;
        }
        return (int)chess.chessType;
    }

    #region 产生怪物数据 斡旋方法
    /// <summary>
    /// 计算怪物出现时机
    /// </summary>
    public void CalMonsterChessApear(List<Vector2> sequenceList) {
        // Spreads the boss entries over steps up to limitMove / 2. Entry k (counting from 1) of
        // len appears at step k * average, rounded half up, and maps to the type list built by
        // GetMonsterTypeAndNum. Example: limitMove 20 with three entries gives average 3.33 and
        // steps 3, 7 and 10. Entries that round to the same step replace the earlier list.
        currentExistMonster = 0;
        stepAppearChess.Clear();
        int mLevelLimitMove = levelVO.limitMove / 2;//调整所有怪物都在后半程出现
        if (sequenceList.Count > 0)
        {
            int len = sequenceList.Count;
            float average = (float)mLevelLimitMove / len;
            // i counts down while the index Count - i counts up, so entries are read in list
            // order.
            for (int i = len; i > 0; i--)
            {
                int num = 0;
                float temp = average * (sequenceList.Count - i + 1);
                // Rounds half up: 6.5 becomes 7 and 6.4 stays 6.
                if (temp >= (int)temp + 0.5f)
                {
                    num = (int)temp + 1;
                }
                else { 
                    num = (int)temp;
                }
               
                stepAppearChess[num] = GetMonsterTypeAndNum(sequenceList[sequenceList.Count-i]);
            }
        }
    }

    /// <summary>
    /// 查看步数最小时间
    /// </summary>
    /// <returns></returns>
    private int GetMonsterLowStep()
    {
        // Returns the smallest scheduled step, or -1 when nothing is scheduled. The start value
        // 1000 caps the result at 1000.
        int index = 1000;
        if (stepAppearChess.Count > 0)
        {
            foreach (KeyValuePair<int, List<ChessType>> pair in stepAppearChess)
            {
                if (pair.Key < index)
                {
                    index = pair.Key;
                }
            }
        }
        else
        {
            return -1;
        }
        return index;
    }

    private ChessType GetNextMonsterType(int index)
    {
        // Takes the first pending type at that step and removes the step once its list is empty.
        // The key must be present and its list must not be empty.
        ChessType genType = stepAppearChess[index][0];
        stepAppearChess[index].RemoveAt(0);
        if (stepAppearChess[index].Count == 0)
        {
            stepAppearChess.Remove(index);
        }
        return genType;
    }

    /// <summary>
    /// 添加特殊生成boss类型
    /// </summary>
    /// <param name="moveStep"></param>
    /// <param name="type"></param>
    private void AddSpecilalGenBoss(int moveStep, ChessType type)
    {
        // Schedules the type for the following step and appends it to any types already waiting
        // there.
        int next = moveStep + 1;
        if (!stepAppearChess.ContainsKey(next))
        {
            stepAppearChess[next] = new List<ChessType>();
        }
        stepAppearChess[next].Add(type);
    }

    /// <summary>
    /// 获得nanoboss种类与数目
    /// </summary>
    /// <param name="info">x为种类，y为数目</param>
    /// <returns></returns>
    private List<ChessType> GetMonsterTypeAndNum(Vector2 info) { 
        // x selects the boss type (100, 200 and 300 give small, middle and big) and y gives how
        // many to add. Any other x produces an empty list.
        int typeNum = (int)info.x;
        int num = (int)info.y;
        List<ChessType> typeList = new List<ChessType>();
        for (int i = 0; i < num; i++)
        {
            switch (typeNum)
            {
                case 100:
                    typeList.Add(ChessType.SMALL_BOSS);
                    break;
                case 200:
                    typeList.Add(ChessType.MIDDLE_BOSS);
                    break;
                case 300:
                    typeList.Add(ChessType.BIG_BOSS);
                    break;

            }

        }
        return typeList;
    }

    /// <summary>
    /// 添加被吸过的怪兽
    /// </summary>
    /// <param name="pos"></param>
    public void AddHurtMonster(Vector2 pos) {
        hurtBossList.Add(pos);
    }

    /// <summary>
    /// 怪物移动判定
    /// </summary>
    /// <returns></returns>
    public IEnumerator MonsterMoveJudge()
    {
        // Moves monsters at most once while isMonsterMove is false and monsters exist, then takes
        // IsLocked from ProcessSuck. Otherwise the board is unlocked without moving.
        if (!isMonsterMove && currentExistMonster > 0)
        {
            yield return StartCoroutine(MonsterMove());
            isMonsterMove = true;
            IsLocked = ProcessSuck();
        }else
            IsLocked = false;
        
    }

    /// <summary>
    /// 怪物移动
    /// </summary>
    /// <returns></returns>
    public IEnumerator MonsterMove()
    {
        // Runs in two phases. The scan picks a destination for each big boss that may move. The
        // apply loop then copies each boss onto its destination, animates it and records hp gains
        // and wait turns. After the animation it refreshes the cells, adds hp and refills the
        // empty cells.
        bool isMove = false;
        List<Chess> bigChessList = new List<Chess>();
        List<Chess> targetChess = new List<Chess>();
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                Vector2 tempPos = allChess[i][j].position;
                // Bosses hit during this turn (hurtBossList) do not move. A moveBossList entry
                // makes a boss wait that many calls, counting down by one each call.
                if (allChess[i][j].chessType == ChessType.BIG_BOSS && !hurtBossList.Contains(tempPos)) {
                    if (moveBossList.ContainsKey(tempPos) && moveBossList[tempPos] > 0)
                    {
                        moveBossList[tempPos] -=1;
                        if (moveBossList[tempPos] <= 0) {
                            moveBossList.Remove(tempPos);
                        }
                    }
                    else
                    {
                        List<Chess> aroundChess = allChess[i][j].aroundChessList;
                        List<Chess> normalChessList = new List<Chess>();

                        //合法化数据 只能吃吞掉普通棋子
                        for (int k = 0; k < aroundChess.Count; k++)
                        {
                            if (GameConfig.JudgeIfNormalChess(aroundChess[k].chessType)
                                || aroundChess[k].chessType == ChessType.RAINBOW)
                            {
                                // Only normal or rainbow neighbours that are filled and carry no
                                // attachment can be taken.
                                if (!aroundChess[k].isEmpty && !aroundChess[k].ifHasAttachment) {
                                    normalChessList.Add(aroundChess[k]);
                                }
                            }
                        }
                        if (normalChessList.Count > 0)
                        {
                            Chess nextMoveTo = normalChessList[UnityEngine.Random.Range(0, normalChessList.Count)];
                            // Marking both target and origin empty during the scan stops a later
                            // boss in the same scan from picking either cell, since empty cells
                            // fail the filled check above.
                            nextMoveTo.isEmpty = true;
                            //release current
                            allChess[i][j].isEmpty = true;

                            bigChessList.Add(allChess[i][j]);
                            targetChess.Add(nextMoveTo);
                        }
                    }
                }
            }
        }
        //移动加加血
        Dictionary<Vector2, int> addHpDic = new Dictionary<Vector2, int>();
        // Hp gain and wait turns come from the target's type and energy, read before the boss
        // state overwrites them. A normal big chess gives +2 hp and a 2-turn wait; a normal one
        // gives +1 and 1 turn. A rainbow always gives 2 turns, and heals to the full JudgeTypeHp
        // value when big, otherwise +5.
        for (int i = 0; i < bigChessList.Count; i++)
        {
            if (GameConfig.JudgeIfNormalChess(targetChess[i].chessType))
            {
                if (IsBigChess(targetChess[i].energy))
                {
                    addHpDic[targetChess[i].position] = 2;
                    // moveBossList is keyed by the destination, so the countdown follows the boss
                    // to its new cell.
                    moveBossList[targetChess[i].position] = 2;
                }
                else {
                    addHpDic[targetChess[i].position] = 1;
                    moveBossList[targetChess[i].position] = 1;
                }
            }
            else { 
                moveBossList[targetChess[i].position] = 2;
                if (IsBigChess(targetChess[i].energy))
                {
                    addHpDic[targetChess[i].position] = JudgeTypeHp(bigChessList[i].chessType)-bigChessList[i].hp;
                }
                else {
                    addHpDic[targetChess[i].position] = 5;
                }
            }
            // The destination takes the boss's energy, hp and type. The old boss cell then
            // animates to that position and is marked empty.
            targetChess[i].energy = bigChessList[i].energy;
            targetChess[i].hp = bigChessList[i].hp;
            targetChess[i].chessType = bigChessList[i].chessType;
            targetChess[i].isEmpty = false;
            SoundManager.Instance.PlayEffect(SoundType.BossMove);
            bigChessList[i].MoveToCell(targetChess[i].position,GameConfig.suckTime);
            bigChessList[i].isEmpty = true;
            isMove = true;
        }
        // The hurt list is emptied on every call, so a hit skips only the next movement check.
        hurtBossList.Clear();
        if (isMove)
        {
            // Waits for the move animation before refreshing cells and applying hp, then refills
            // the emptied cells.
            yield return new WaitForSeconds(GameConfig.suckTime);
            foreach (var pair in addHpDic) {
                GetChess(pair.Key).RefreshType(ChessType.NULL);
                if (pair.Value > 0) {
                    GetChess(pair.Key).AddHp(pair.Value);
                }
            }
            yield return StartCoroutine(AddToEmpty(false));
        }
    }
    #endregion

    #region AI求解
    /// <summary>
    /// Plays one guided move in Level mode and does nothing otherwise. It locks input, waits for
    /// the board to settle, picks a move, shows the finger, unlocks and performs the move. At level
    /// 2 or below with no move given, a random possible move is used. Otherwise JudgeSwapInfo is
    /// polled every 0.5 s until it finishes, and then GetSwapData chooses. A move whose from equals
    /// to is played as a click.
    /// </summary>
    private IEnumerator StartAISwapData(SwapInfo next)
    {
        if (Config.mode == GameMode.Level)
        {
            isLock = true;
            if (possibleMoveList.Count > 0)
            {
                //等待棋盘稳定
                yield return new WaitForSeconds(GameConfig.genTime + 0.2f);
                if (levelVO.level <= 2 && next == null)//第一手不能断
                {
                    next = new SwapInfo();
                    MoveInfo swapChessInfo = possibleMoveList[UnityEngine.Random.Range(0, possibleMoveList.Count)];
                    next.from = swapChessInfo.fromPos;
                    next.to = swapChessInfo.toPos;
                }
                if (next == null)
                {
                    while (!JudgeSwapInfo())
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                    yield return new WaitForSeconds(0.2f);
                    next = GetSwapData(levelVO.level);
                }
                yield return new WaitForSeconds(1.0f);
                GameGuideController.Instance.ShowFingerAction(next.from, next.to,FingerType.point);
                yield return new WaitForSeconds(1.5f);
                isLock = false;
                if (next.from != next.to)
                {
                    SwapChess(next.from, next.to);
                }
                else
                {
                    ClickChess(next.from);
                }
            }
            else
            {
                // With no possible moves, the lock is released at once and no guide is shown.
                isLock = false;
            }
        }
    }

    public SwapInfo GetGameGuideSwapData()
    {
        // -Vector2.one marks an unset finger position, so data is returned only when a guide
        // exists and both positions are set.
        if (currentGameGuide != null && currentGameGuide.fromFingerPos != -Vector2.one && currentGameGuide.toFingerPos != -Vector2.one)
        {
            return new SwapInfo() { from = currentGameGuide.fromFingerPos, to = currentGameGuide.toFingerPos };
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 将消除大于threshold的全局可交换棋子可能交换信息算出来 特点：是递增算法
    /// </summary>
    public bool JudgeSwapInfo()
    {
        // Evaluates possibleMoveList in chunks across calls, saving the position in
        // swapInfoJudgeIndex. It returns false after a chunk so the caller can wait, and returns
        // true once all moves are done, resetting the index to 0. swapInfoList is cleared only
        // when starting from index 0, so results accumulate across chunks. Example: the first call
        // runs from 0 and stops at i = 2 (trunckNum 1 times max 2); the next resumes at 2 with
        // trunckNum 2 and stops at 4.
        int max = 2;//每帧处理数据不能太多 否则会造成主线程堵塞
        if (swapInfoJudgeIndex == 0)
            swapInfoList.Clear();
        int trunckNum = swapInfoJudgeIndex / max + 1;
        for (int i = swapInfoJudgeIndex; i < possibleMoveList.Count; i++)
        {
            MoveInfo swapChessInfo = possibleMoveList[i];
            // Each move is tried by swapping the data without animation, running bomb and suck
            // detection in trial mode and recording the result. Swapping back restores the board,
            // so the next move starts from the real layout.
            SwapChessData(swapChessInfo.fromPos, swapChessInfo.toPos, false);
            List<Chess> affectSuckSource = new List<Chess>();
            affectSuckSource.Add(GetChess(swapChessInfo.fromPos));
            affectSuckSource.Add(GetChess(swapChessInfo.toPos));
            DetectBombInfo(true);
            DetectSuckInfo(affectSuckSource, true);
            JudgeOneSwapInfo(swapChessInfo);
            //recover
            SwapChessData(swapChessInfo.fromPos, swapChessInfo.toPos, false);
            swapInfoJudgeIndex = i;//状态改变
            // The last index never pauses, so the final chunk always ends with true.
            if (trunckNum * max == i && i != possibleMoveList.Count - 1)
            {
                return false;
            }
        }
        swapInfoJudgeIndex = 0;
        return true;
    }
    #endregion
}
