/*
 * Extends the board with shape queries, move hints, the scripted tutorial and goal counting. Shape
 * queries build position lists layer by layer from GetDirChess, GetOneLineChess, GetAroundPos and
 * ChessBoardHelper stepping. CalPossibleMove scans allChess for every move that would complete
 * three in a line and stores the deduplicated result in possibleMoveList. The CalMoveTime
 * coroutine later picks from that list to flash a hint after an idle countdown. Tutorial methods
 * walk a levelProcedure tree by matching swaps and step guideStep through scripted dialogue.
 * Target methods raise counters in alreadyBombChessDic or alreadyAttachItemDic and report what is
 * left to the HUD, most of them only while endMoveStep is -1.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 棋盘
/// </summary>
public partial class ChessBoard : FLEventDispatcherMono
{
    /// <summary>
    /// 获取三行棋子坐标
    /// </summary>
    /// <param name="center"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    public List<List<Vector2>> GetThreeLinePosList(Vector2 center, ChessDirection dir)
    {
        // The result holds up to three lists, ordered left, centre, right. A side whose first cell
        // does not exist (GetDirChess gives -Vector2.one) is left out, so callers cannot assume
        // three entries or fixed indexes.
        List<List<Vector2>> threeLineList = new List<List<Vector2>>();
        // The two side lines start at the neighbours one direction step either way from dir, so
        // all three lines run parallel along dir.
        ChessDirection rightDir = ChessDirectionHelper.GetNearbyDirection(dir, 1);
        ChessDirection leftDir = ChessDirectionHelper.GetNearbyDirection(dir, -1);
        Vector2 rightPos = GetDirChess(center, rightDir, 1);
        Vector2 leftPos = GetDirChess(center, leftDir, 1);
        Vector2 centerPos = GetDirChess(center, dir, 1);

        // Each side is checked on its own, so one missing neighbour does not drop the other lines.
        if (leftPos != -Vector2.one) 
        {
            List<Vector2> linePosList = GetOneLineChess(leftPos, dir);
            // The starting neighbour is put at index 0, so each list begins next to center and
            // continues with what GetOneLineChess returns along dir.
            linePosList.Insert(0, leftPos);
            threeLineList.Add(linePosList);
        }
        if (centerPos != -Vector2.one) 
        {
            List<Vector2> linePosList = GetOneLineChess(centerPos, dir);
            linePosList.Insert(0, centerPos);
            threeLineList.Add(linePosList);
        }
        if (rightPos != -Vector2.one) 
        {
            List<Vector2> linePosList = GetOneLineChess(rightPos, dir);
            linePosList.Insert(0, rightPos);
            threeLineList.Add(linePosList);
        }
        return threeLineList;
    }
    /// <summary>
    /// 获取扇形棋子坐标
    /// </summary>
    /// <param name="center"></param>
    /// <param name="leftDir"></param>
    /// <param name="rightDir"></param>
    /// <returns></returns>
    public List<List<Vector2>> GetFanShapedPosList(Vector2 center, ChessDirection leftDir, ChessDirection rightDir)
    {
        List<List<Vector2>> fanShapedPosList = new List<List<Vector2>>();
        // When leftDir is one step past rightDir the span covers every direction, so the fan
        // becomes full rings. Rings at distance 1, 2, ... from GetAroundPos each become one list,
        // stopping at the first empty ring.
        if (leftDir == ChessDirectionHelper.GetNearbyDirection(rightDir, 1))  
        {
            int dis = 1;
            List<Vector2> posList = GetAroundPos(center, dis);
            while (posList.Count > 0) 
            {
                fanShapedPosList.Add(posList);
                dis++;
                posList = GetAroundPos(center, dis);
            }
        }
        else
        {
            // Otherwise the two boundary seeds are the neighbours one step outside the range on
            // each side. Together with the neighbours in between they form the seed row that is
            // pushed outward.
            Vector2 beginPos = ChessBoardHelper.GetChessDirPos(center, ChessDirectionHelper.GetNearbyDirection(leftDir, -1), 1);
            Vector2 endPos = ChessBoardHelper.GetChessDirPos(center, ChessDirectionHelper.GetNearbyDirection(rightDir, 1), 1);
            List<Vector2> posList = new List<Vector2>();
            List<ChessDirection> dirList = ChessDirectionHelper.GetRangeDirections(leftDir, rightDir);
            posList.Add(beginPos);
            for (int i = 0; i < dirList.Count; i++)
            {
                posList.Add(ChessBoardHelper.GetChessDirPos(center, dirList[i], 1));
            }
            posList.Add(endPos);

            // dirList is padded so that every seed in posList has a direction at the same index.
            // GetOneRunFanShapedPosList reads dirList[i] for each posList[i], so dirList must be
            // at least as long as posList.
            dirList.Insert(0, leftDir);
            dirList.Insert(dirList.Count - 1, rightDir);
            // Layer 0 is the seed row itself. Each later layer moves every seed dis steps along
            // its own direction, and the loop ends at the first layer with no in-range cell.
            int dis = 0;
            List<Vector2> fanShapedList = GetOneRunFanShapedPosList(posList, dirList, dis);
            while (fanShapedList.Count > 0) 
            {
                fanShapedPosList.Add(fanShapedList);
                dis++;
                fanShapedList = GetOneRunFanShapedPosList(posList, dirList, dis);
            }
        }
        return fanShapedPosList;
    }

    /// <summary>
    /// Builds one fan layer: every seed posList[i] is moved dis steps along dirList[i] and the
    /// in-range results are kept. The gaps between consecutive moved points are then filled with
    /// the cells on the straight line between them. Moved points off the board still serve as line
    /// endpoints, so a layer can hold cells from a segment whose ends lie outside.
    /// </summary>
    public List<Vector2> GetOneRunFanShapedPosList(List<Vector2> posList, List<ChessDirection> dirList, int dis)
    {
        List<Vector2> runPosList = new List<Vector2>();
        List<Vector2> disPosList = new List<Vector2>();

        for (int i = 0; i < posList.Count; i++)
        {
            // disPosList gets an entry for every seed, in range or not, so its index i stays
            // aligned with posList and dirList for the segment pass below.
            disPosList.Add(ChessBoardHelper.GetChessDirPos(posList[i], dirList[i], dis));
            //增加非法过滤判断
            if (JudgeVector2InRange(disPosList[i]))
            {
                // At distance 0 the seed at index 6 is not added as a direct point; at any other
                // distance every in-range point is.
                if (dis == 0 && i == 6)
                {
                }
                else
                {
                    runPosList.Add(disPosList[i]);
                }
            }
        }
        // A pair (i, i+1) is joined only when ChessBoardHelper reports a straight-line direction
        // between the two points. -1 means there is none, and that gap is only logged and left
        // unfilled.
        for (int i = 0; i < disPosList.Count - 1; i++)
        {
            int type = ChessBoardHelper.GetTwoPointDirection(disPosList[i], disPosList[i + 1]);
            if (type != -1)
            {
                List<Vector2> addPosList = ChessBoardHelper.GetLinePosListByDir(disPosList[i], disPosList[i + 1], (ChessDirection)type);
                for (int j = 0; j < addPosList.Count; j++)
                {
                    // Segment cells are range-checked on their own because the endpoints may lie
                    // off the board.
                    if (JudgeVector2InRange(addPosList[j]))
                    {
                        runPosList.Add(addPosList[j]);
                    }
                }

            }
            else
            {
                Debug.LogError("not in line dir!!  From : " + disPosList[i] + " To : " + disPosList[i + 1]);
            }
        }
        return runPosList;

    }


    /// <summary>
    /// 如果有可以移动步数，随机显示
    /// </summary>
    public void ShowPossibleMoveTip()
    {
        // -1 marks the countdown as not yet started, so the first call launches CalMoveTime. Any
        // call, the first included, also sets the countdown to the full wait, which restarts the
        // idle timer.
        if (moveTipTime == -1) 
        {
            moveTipTime = GameConfig.waitTimeForShowMoveTip;
            // Stopping by name before starting keeps two copies of the coroutine from decrementing
            // moveTipTime at once. The string form matters because StopCoroutine(string) only
            // stops coroutines started with the string overload.
            StopCoroutine("CalMoveTime");
            StartCoroutine("CalMoveTime");
        }
        moveTipTime = GameConfig.waitTimeForShowMoveTip;
    }

    /// <summary>
    /// Ticks once per second. On each tick there is a 20% chance, while unlocked, that the front
    /// chess of seeList plays its SEE animation and is moved to the back, so idle animations cycle
    /// through the list. When the countdown reaches zero it is reset to the full wait in both
    /// branches, so the loop keeps running until the coroutine is stopped.
    /// </summary>
    private IEnumerator CalMoveTime() 
    {
        while (moveTipTime > 0) 
        {
            yield return new WaitForSeconds(1);
            if (UnityEngine.Random.value <= 0.2f && !IsLocked && seeList.Count > 0) 
            {
                seeList[0].PlayAnim(RoleAnimType.SEE, -1, ChessType.NULL);
                Chess temp = seeList[0];
                seeList.RemoveAt(0);
                seeList.Add(temp);
            }
            moveTipTime--;
            if (moveTipTime <= 0) 
            {
                // A hint is shown only when the board is not locked and no tutorial is visible;
                // otherwise the countdown just restarts.
                if (!IsLocked && !GameGuideController.isShow)
                {
                    moveTipTime = GameConfig.waitTimeForShowMoveTip;
                    List<MoveInfo> chessMoveList = new List<MoveInfo>();
                    List<MoveInfo> bombMoveList = new List<MoveInfo>();
                    // Entries with equal from and to are tap moves on a rainbow chess (see
                    // CalPossibleMove). Real swaps are preferred, and a tap move is hinted only
                    // when no swap exists.
                    for (int i = 0; i < possibleMoveList.Count; i++)
                    {
                        if (possibleMoveList[i].fromPos != possibleMoveList[i].toPos)
                        {
                            chessMoveList.Add(possibleMoveList[i]);
                        }
                        else
                        {
                            bombMoveList.Add(possibleMoveList[i]);
                        }
                    }

                    MoveInfo currentShowMove = null;
                    if (chessMoveList.Count > 0)
                    {
                        currentShowMove = chessMoveList[UnityEngine.Random.Range(0, chessMoveList.Count)];
                    }
                    else if (bombMoveList.Count > 0)
                    {
                        currentShowMove = bombMoveList[UnityEngine.Random.Range(0, bombMoveList.Count)];
                    }
                    if (currentShowMove != null)
                    {
                        // Both ends of the chosen move are highlighted; for a tap move the same
                        // cell is highlighted twice.
                        FxController.Instance.ShowMoveTip(currentShowMove.fromPos);
                        FxController.Instance.ShowMoveTip(currentShowMove.toPos);
                    }
                }
                else 
                {
                    moveTipTime = GameConfig.waitTimeForShowMoveTip;
                }
            }
        }
    }

    /// <summary>
    /// 计算当前步数能移动多少次
    /// </summary>
    private void CalPossibleMove()
    {
        // Rebuilds possibleMoveList from scratch. A touchable rainbow chess counts as a tap move
        // (from equals to). For every other touchable cell pos the code looks for a pair that a
        // chess moved into pos would complete: neighbours at directions d and d+3 with pos between
        // them, or the two cells at distance 1 and 2 along one direction d. If the pair is both
        // rainbow, or both the same normal type, each other touchable, connectable neighbour of
        // that kind gives MoveInfo(neighbour, pos).
        possibleMoveList.Clear();
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                Vector2 pos = new Vector2(i, j);
                Chess chess = allChess[i][j];
                // The rainbow check runs before the untouchable check, so a rainbow must still be
                // touchable to count. Its position comes from chess.position rather than from the
                // loop indices.
                if (chess.chessType == ChessType.RAINBOW && !chess.JudgeIfUntouchable())
                {
                    MoveInfo canBombMove = new MoveInfo(chess.position, chess.position);
                    possibleMoveList.Add(canBombMove);
                    continue;
                }
                if (chess.JudgeIfUntouchable())
                {
                    continue;
                }
                // Only d = 0..2 is scanned because d and d+3 are tested together as one pair;
                // scanning 3..5 as well would find the same pairs again.
                for (int direction = 0; direction < 3; direction++) 
                {
                    Vector2 nextPos = GetDirChess(pos, (ChessDirection)direction, 1);
                    Vector2 nextNextPos = GetDirChess(pos, (ChessDirection)(direction + 3), 1);
                    // Both pair cells must exist, and GetDirChess returns -Vector2.one where there
                    // is no cell.
                    if (nextPos != -Vector2.one && nextNextPos != -Vector2.one)
                    {
                        Chess nextChess = GetChess(nextPos);
                        Chess nextnextChess = GetChess(nextNextPos);
                        if (nextnextChess.IfCanConnect() && nextChess.IfCanConnect())
                        {
                            if (nextChess.chessType == ChessType.RAINBOW && nextnextChess.chessType == ChessType.RAINBOW)
                            {
                                for (int nextDirection = 0; nextDirection < 6; nextDirection++)
                                {
                                    // The two pair cells are skipped as sources, since moving one
                                    // of them into pos would break the pair itself.
                                    if (nextDirection == direction || nextDirection == direction + 3)
                                    {
                                        continue;
                                    }
                                    Vector2 nextAroundPos = GetDirChess(pos, (ChessDirection)nextDirection, 1);
                                    if (nextAroundPos != -Vector2.one)
                                    {
                                        if (GetChess(nextAroundPos).chessType == ChessType.RAINBOW
                                            && GetChess(nextAroundPos).IfCanConnect()
                                            && !GetChess(nextAroundPos).JudgeIfUntouchable())
                                        {
                                            MoveInfo topMove = new MoveInfo(nextAroundPos, pos);
                                            possibleMoveList.Add(topMove);
                                        }
                                    }
                                }
                            }
                            else if (GameConfig.JudgeIfNormalChess(nextChess.chessType) && GameConfig.JudgeIfNormalChess(nextnextChess.chessType))
                            {
                                ChessType type = nextChess.chessType;
                                // Two normal chess of different types form no pair, and continue
                                // goes on to the next direction d.
                                if (type != nextnextChess.chessType)
                                {
                                    continue;
                                }
                                for (int nextDirection = 0; nextDirection < 6; nextDirection++)
                                {
                                    if (nextDirection == direction || nextDirection == direction + 3)
                                    {
                                        continue;
                                    }
                                    Vector2 nextAroundPos = GetDirChess(pos, (ChessDirection)nextDirection, 1);
                                    if (nextAroundPos != -Vector2.one
                                        && !GetChess(nextAroundPos).JudgeIfUntouchable() 
                                        && GetChess(nextAroundPos).IfCanConnect()
                                        && GetChess(nextAroundPos).chessType == type
                                        )
                                    {
                                        // Example: pos (2,3) has both pair cells of normal type T
                                        // and a touchable, connectable T neighbour at direction 1.
                                        // That records MoveInfo(that neighbour, (2,3)).
                                        MoveInfo topMove = new MoveInfo(nextAroundPos, pos);
                                        possibleMoveList.Add(topMove);
                                    }
                                }
                            }
                        }
                    }
                }
                // Straight-line pattern: pos plus the two cells beyond it in direction d. Only
                // direction d is excluded as a source, since that neighbour belongs to the pair.
                // The same move can be found by both patterns or from several directions, and the
                // Distinct call below removes the repeats.
                for (int direction = 0; direction < 6; direction++) 
                {
                    Vector2 nextPos = GetDirChess(pos, (ChessDirection)direction, 1);
                    Vector2 nextNextPos = GetDirChess(pos, (ChessDirection)direction, 2);
                    if (nextPos != -Vector2.one && nextNextPos != -Vector2.one)
                    {
                        Chess nextChess = GetChess(nextPos);
                        Chess nextnextChess = GetChess(nextNextPos);
                        if (nextnextChess.IfCanConnect() && nextChess.IfCanConnect())
                        {
                            if (nextChess.chessType == ChessType.RAINBOW && nextnextChess.chessType == ChessType.RAINBOW)
                            {
                                for (int nextDirection = 0; nextDirection < 6; nextDirection++)
                                {
                                    if (nextDirection == direction)
                                    {
                                        continue;
                                    }
                                    Vector2 nextAroundPos = GetDirChess(pos, (ChessDirection)nextDirection, 1);
                                    if (nextAroundPos != -Vector2.one)
                                    {
                                        if (GetChess(nextAroundPos).chessType == ChessType.RAINBOW
                                            && !GetChess(nextAroundPos).JudgeIfUntouchable() 
                                            && GetChess(nextAroundPos).IfCanConnect())
                                        {
                                            MoveInfo topMove = new MoveInfo(nextAroundPos, pos);
                                            possibleMoveList.Add(topMove);
                                        }
                                    }
                                }
                            }
                            else if (GameConfig.JudgeIfNormalChess(nextChess.chessType) && GameConfig.JudgeIfNormalChess(nextnextChess.chessType))
                            {
                                ChessType type = nextChess.chessType;
                                if (type != nextnextChess.chessType)
                                {
                                    continue;
                                }
                                for (int nextDirection = 0; nextDirection < 6; nextDirection++)
                                {
                                    if (nextDirection == direction)
                                    {
                                        continue;
                                    }
                                    Vector2 nextAroundPos = GetDirChess(pos, (ChessDirection)nextDirection, 1);
                                    if (nextAroundPos != -Vector2.one && !GetChess(nextAroundPos).JudgeIfUntouchable() && GetChess(nextAroundPos).IfCanConnect() && GetChess(nextAroundPos).chessType == type)
                                    {
                                        MoveInfo topMove = new MoveInfo(nextAroundPos, pos);
                                        possibleMoveList.Add(topMove);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // MoveInfoComparer decides which entries count as duplicates, so the count below reflects
        // distinct moves only.
        possibleMoveList = possibleMoveList.Distinct(new MoveInfoComparer()).ToList<MoveInfo>();
        currentPossibleMove = possibleMoveList.Count;
        // The HUD, and the level editor in editor mode, get the real count before ifFreeMove
        // replaces currentPossibleMove with 99. The display keeps the true number while later
        // readers of currentPossibleMove see 99.
        GameHUDView.uInstance.SetPossibleMove(currentPossibleMove);
        if (Config.mode == GameMode.EditorMode)
        {
            GameProcedureEditorMain.Instance.SetPossibleMove(currentPossibleMove);
        }
        if (ifFreeMove)
        {
            currentPossibleMove = 99;
        }
    }
    /// <summary>
    /// 当前步数无法移动，从新获取颜色
    /// </summary>
    private void ChangeChessColorToMoveable()
    {
        // The tip text comes from the shared string table, and the board change itself is left to
        // the RefreshLayout coroutine, which runs over later frames.
        GameHUDView.uInstance.ShowTip(StringHelper.gameStrings[14], Color.white);
        StartCoroutine(RefreshLayout());
    }

    /// <summary>
    /// 随机获取一只普通怪兽,体型大的不进入待命队列
    /// </summary>
    /// <returns></returns>
    public Chess GetRandomNormalChess(bool isMustSmall = true)
    {
        // Candidates are normal-type chess that have no attachment and are not empty. With
        // isMustSmall true (the default), any chess for which IsBigChess is true is skipped.
        List<Chess> normalChessList = new List<Chess>();
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                if (GameConfig.JudgeIfNormalChess(allChess[i][j].chessType) && !allChess[i][j].ifHasAttachment && !allChess[i][j].isEmpty)
                {
                    if (isMustSmall && IsBigChess(allChess[i][j].energy))
                        continue;
                    normalChessList.Add(allChess[i][j]);
                }
            }
        }
        // Returns null when no candidate is left, so callers must handle null.
        if (normalChessList.Count > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Count-1 can be picked.
            return normalChessList[UnityEngine.Random.Range(0, normalChessList.Count)];
        }
        else
        {
            return null;
        }

    }
    /// <summary>
    /// 计算两个邻居的方向
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <returns></returns>
    public ChessDirection GetChessDir(Vector2 from, Vector2 to)
    {
        // Works on a six-direction grid where vertical neighbours share x and columns are offset
        // by parity. For a side neighbour the parity of from.x decides how an equal y is read: in
        // an even column it counts as top, in an odd column as bottom. Example: (2,3) to (1,3)
        // gives LEFT_TOP, and (3,3) to (2,3) gives LEFT_BOTTOM. Only adjacent cells give a
        // meaningful result; equal positions return TOP.
        if (from.x == to.x)
        {
            if (from.y > to.y)
            {
                return ChessDirection.BOTTOM;
            }
            else
            {
                return ChessDirection.TOP;
            }
        }
        else
        {
            if (from.x > to.x)
            {
                // from.x is a float, so parity is tested with % 2f; this works only when the
                // coordinates hold whole numbers.
                if (from.x % 2f == 0f)
                {
                    if (to.y >= from.y)
                    {
                        return ChessDirection.LEFT_TOP;
                    }
                    else
                    {
                        return ChessDirection.LEFT_BOTTOM;
                    }
                }
                else
                {
                    if (to.y > from.y)
                    {
                        return ChessDirection.LEFT_TOP;
                    }
                    else
                    {
                        return ChessDirection.LEFT_BOTTOM;
                    }
                }
            }
            else
            {
                if (from.x % 2f == 0f)
                {
                    if (to.y >= from.y)
                    {
                        return ChessDirection.RIGTH_TOP;
                    }
                    else
                    {
                        return ChessDirection.RIGHT_BOTTOM;
                    }
                }
                else
                {
                    if (to.y > from.y)
                    {
                        return ChessDirection.RIGTH_TOP;
                    }
                    else
                    {
                        return ChessDirection.RIGHT_BOTTOM;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 判断是否为大怪兽
    /// </summary>
    /// <param name="energy"></param>
    /// <returns></returns>
    public static bool IsBigChess(int energy) 
    {
        // Energy 1 or less counts as small: energy 1 is small and energy 2 is big.
        return energy > 1;
    }

    /// <summary>
    /// 获取下一步的关卡过程,用于游戏教程
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    private void GetNextMoveProcedure(Vector2 from, Vector2 to)
    {
        // Advances the scripted tutorial after a swap between from and to, matching a step in
        // either order. With no active step it only looks at levelProcedure.firstStep, and only on
        // the first move (moveStep 0), so levelProcedure must be set at that point. The guide and
        // its text for the matched step are loaded from GameGuide by guideIndex.
        if (moveProcedure == null)
        {
            if (moveStep == 0)
            {
                // There is no break here, so if several first steps match, the last one wins.
                for (int i = 0; i < levelProcedure.firstStep.Count; i++)
                {
                    MoveInfo move = levelProcedure.firstStep[i].move;
                    if ((move.fromPos == from && move.toPos == to)
                        || (move.fromPos == to && move.toPos == from))
                    {
                        moveProcedure = levelProcedure.firstStep[i];
                        currentGameGuide = SingletonO<GameGuide>.instance.GetGameGuide(moveProcedure.guideIndex);
                        currentGameGuideDepict = SingletonO<GameGuide>.instance.GetGameGuideDepict(moveProcedure.guideIndex);
                    }
                }
            }
        }
        else
        {
            bool ifFound = false;
            for (int i = 0; i < moveProcedure.nextStep.Count; i++)
            {
                MoveInfo move = moveProcedure.nextStep[i].move;
                if ((move.fromPos == from && move.toPos == to)
                    || (move.fromPos == to && move.toPos == from))
                {
                    moveProcedure = moveProcedure.nextStep[i];
                    currentGameGuide = SingletonO<GameGuide>.instance.GetGameGuide(moveProcedure.guideIndex);
                    currentGameGuideDepict = SingletonO<GameGuide>.instance.GetGameGuideDepict(moveProcedure.guideIndex);
                    ifFound = true;
                    break;
                }
            }
            // A swap that matches none of the next steps leaves the script, and moveProcedure
            // becomes null.
            if (!ifFound)
            {
                moveProcedure = null;
            }
        }
        // supplyLayerNum is reset after every swap, whether or not a step matched.
        supplyLayerNum = 0;
    }

    /// <summary>
    /// 判断是否是手动指定的步骤
    /// </summary>
    public void JudgeIfManualProcedure()
    {
        // All procedure state is cleared first. A level without a procedure, or any mode other
        // than normal, therefore starts with no script, ifShow false and bombing allowed.
        moveProcedure = null;
        levelProcedure = null;
        ifShow = false;
        ifBomb = true;
        if (Config.mode == GameMode.NormalMode)
        {
            levelProcedure = SingletonO<GameProcedure>.instance.GetLevelProcedure(levelVO.level);
            if (levelProcedure != null)
            {
                // ChangeIfBomb sets the field, and its editor-only side effects do not run here
                // because the mode is normal.
                ChangeIfBomb(levelProcedure.ifBomb);
                currentGameGuide = SingletonO<GameGuide>.instance.GetGameGuide(levelProcedure.guideIndex);
                currentGameGuideDepict = SingletonO<GameGuide>.instance.GetGameGuideDepict(levelProcedure.guideIndex);
            }
        }
    }

    /// <summary>
    /// 改变是否可以报废控制
    /// </summary>
    /// <param name="enable"></param>
    /// <returns></returns>
    public bool ChangeIfBomb(bool enable)
    {
        // In editor mode the new value is pushed to the editor UI and, when a procedure is being
        // edited, stored in it too. Returns the value just set.
        ifBomb = enable;
        if (Config.mode == GameMode.EditorMode)
        {
            GameProcedureEditorMain.Instance.SetChangeBombable(ifBomb);
            if (procedure != null)
            {
                procedure.ifBomb = ifBomb;
            }
        }
        return ifBomb;
    }
    /// <summary>
    /// 是否显示引导语
    /// </summary>
    /// <returns></returns>
    public bool IfShowGuide()
    {
        // Guides show only in normal mode, and then only when UserModel reports this level as the
        // last level or the game runs in the macOS editor.
        if (Config.mode == GameMode.NormalMode)
        {
            return SingletonO<UserModel>.instance.IsLastLevel(levelVO.level) || Application.platform == RuntimePlatform.OSXEditor;
        }
        return false;
    }

    /// <summary>
    /// 判断是否显示游戏引导
    /// </summary>
    public void JudgeIfShowGameGuide()
    {
        // tipInfo carries defaults for the scripted dialogue lines. Its content position starts
        // from the current guide or 3, but every dialogue branch overrides it.
        OneGameGuide tipInfo = new OneGameGuide(-1, 1, 1, -Vector3.one, -Vector3.one, -1, currentGameGuide != null ? currentGameGuide.contentPosIndex : 3, true, false, new List<Vector2>(), new List<Vector2>());

        // stopTime is cleared on every path that shows nothing, here and in the final else.
        if (!IfShowGuide())
        {
            stopTime = false;
            return;
        }

        // Levels 1 to 6 open with a short dialogue on move 0. guideStep -1 starts it by setting
        // guideStep to the number of lines, and each later call shows the next line and decrements
        // it. Trace for level 2: -1 sets 3 (line one), 3 becomes 2 (line two), 2 becomes 1 (line
        // three). The next call, with guideStep 1, falls through to the final else. Each line
        // picks content position 1 or 2.
        if (Config.mode == GameMode.NormalMode && levelVO.level == 1 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 2;
            string content = "诺瓦，我要打败你！";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 1 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "就凭你？我可是高手！你知道怎么玩吗？";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 2 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 3;
            string content = "看好你的钱袋！";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 2 && moveStep == 0 && guideStep == 3)
        {
            guideStep--;
            string content = "它们怎么了？";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 2 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "它们会因为你的愚蠢而缩水！";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 3 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 2;
            string content = "人和人工智能的区别是什么？";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 3 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "有脑子和没脑子的区别！";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 4 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 3;
            string content = "听说你把一个小队灭了？";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 4 && moveStep == 0 && guideStep == 3)
        {
            guideStep--;
            string content = "嗯！";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 4 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "那些家伙一定是野生动物考察队的！";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 5 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 3;
            string content = "你在做什么？罗阻......";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 5 && moveStep == 0 && guideStep == 3)
        {
            guideStep--;
            string content = "思考怎样去一个没有我存在的地方......";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 5 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "你存在过吗？";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 6 && moveStep == 0 && guideStep == -1)
        {
            guideStep = 2;
            string content = "我这身装甲你羡慕不来的！";
            tipInfo.contentPosIndex = 1;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else if (Config.mode == GameMode.NormalMode && levelVO.level == 6 && moveStep == 0 && guideStep == 2)
        {
            guideStep--;
            string content = "谢谢你让我见识了猪是长什么样子的！";
            tipInfo.contentPosIndex = 2;
            GameGuideController.Instance.ShowTip(content, tipInfo, true);
        }
        else
        {
            // After any dialogue, the pending guide from the level or the matched step is shown
            // once and cleared, and guideStep returns to -1. guideStep2 moves from 0 to 1 to 2;
            // any other value becomes -1.
            if (currentGameGuide != null)
            {
                GameGuideController.Instance.ShowTip(currentGameGuideDepict, currentGameGuide, false);
                currentGameGuide = null;
                currentGameGuideDepict = string.Empty;

                guideStep = -1;
                if (guideStep2 == 0 || guideStep2 == 1)
                {
                    guideStep2++;
                }
                else
                {
                    guideStep2 = -1;
                }
            }
            else
            {
                // Nothing is pending, so stopTime is simply cleared.
                stopTime = false;
            }
        }
    }
    /// <summary>
    /// Shows the tap-to-bomb guide, passing touchToBombChessPosList as both highlight lists and its
    /// first entry as both positions, so the list must not be empty. ifShow is set and
    /// clickSpecialChess is cleared before the tip appears.
    /// </summary>
    private void ShowSpecialGameGuide() 
    {
        string content = "点击这只突然躁动的大布丁，它可以和其他大布丁形成连爆哦";
        ifShow = true;
        clickSpecialChess = false;
        OneGameGuide tipInfo = new OneGameGuide(0, 0, 0, touchToBombChessPosList[0], touchToBombChessPosList[0], -1, 1, false, true, touchToBombChessPosList, touchToBombChessPosList);
        GameGuideController.Instance.ShowTip(content, tipInfo, true);
    }

    /// <summary>
    /// 获取剩余个数
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetLeftNum(int type)
    {
        // With exactly six tracked types the goal is one shared total: targetNum minus the sum of
        // all counts, e.g. targetNum 30 with counts summing to 12 gives 18. Otherwise each type
        // has its own goal, e.g. target 10 with 4 done gives 6, and type must be a key of both
        // dictionaries.
        int result = 0;
        if (alreadyBombChessDic.Count == 6)
        {
            foreach (int i in alreadyBombChessDic.Keys)
            {
                result += alreadyBombChessDic[i];
            }
            result = targetNum - result;
        }
        else
        {
            result = targetBombChessDic[type] - alreadyBombChessDic[type];
        }
        return result;
    }

    /// <summary>
    /// 达成一个目标
    /// </summary>
    /// <param name="chess"></param>
    private void ReachOneTarget(Chess chess)
    {
        // Only chess types tracked in alreadyBombChessDic count; any other type is ignored with no
        // effect.
        if (alreadyBombChessDic.ContainsKey(IntType(chess)))
        {
            alreadyBombChessDic[IntType(chess)]++;
            leftNum = GetLeftNum(IntType(chess));
            // Past the goal leftNum goes negative; the HUD update is then skipped, but the effect
            // still plays.
            if (leftNum >= 0)
            {
                GameHUDView.uInstance.ShowReachTarget(cPassCondition, chess.transform.position, IntType(chess), leftNum, 1);
            }
            FxController.Instance.PlayReachOneTarget(chess.position);
        }
    }

    /// <summary>
    /// 由技能模式激活的目标
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type"></param>
    private void ReachOneSkillBombTarget(Vector2 pos, int type)
    {
        if (alreadyBombChessDic.ContainsKey(type))
        {
            // A skill bomb counts only under the SKILL condition, even when its type is tracked.
            if (cPassCondition == Condition.SKILL)
            {
                alreadyBombChessDic[type]++;
                leftNum = GetLeftNum(type);
                if (leftNum >= 0)
                {
                    GameHUDView.uInstance.ShowReachTarget(cPassCondition, GetChess(pos).transform.position, type, leftNum, 1);
                }
                FxController.Instance.PlayReachOneTarget(pos);
            }
        }
    }

    /// <summary>
    /// 一个单独的棋子爆炸
    /// </summary>
    /// <param name="chess"></param>
    public void OneChessBomb(Chess chess)
    {
        // Counting happens only in normal mode while endMoveStep is -1. BOSS and REMOVE count the
        // chess directly, and BARRIER counts it only when it carries a barrier attachment.
        if (Config.mode == GameMode.NormalMode && endMoveStep == -1)
        {
            if (cPassCondition == Condition.BOSS || cPassCondition == Condition.REMOVE)
            {
                ReachOneTarget(chess);
            }
            if (cPassCondition == Condition.BARRIER)
            {
                if(chess.IfContainAttachmentType(AttachmentType.BARRIER)){
                    // Counts one barrier and shows it at the chess's world position.
                    BarrierSuckOneChess(chess.transform.position,1);
                    FxController.Instance.PlayReachOneTarget(chess.position);
                }
            }
        }
    }

    private void OneChessBeSucked(Chess chess)
    {
        // Under REMOVE a sucked chess is only recorded, and only once, in removeChessList;
        // RemoveChess counts it later.
        if (endMoveStep != -1)
            return;
        if (!removeChessList.Contains(chess))
        {
            if (cPassCondition == Condition.REMOVE)
            {
                removeChessList.Add(chess);
            }
        }
    }

    private void OneRunChessSuck(Chess chess)
    {
        if (endMoveStep != -1)
            return;
        // SUCK counts immediately, while REMOVE is deferred through removeChessList as in
        // OneChessBeSucked.
        if (cPassCondition == Condition.SUCK)
        {
            ReachOneTarget(chess);
        }
        if (!removeChessList.Contains(chess))
        {
            if (cPassCondition == Condition.REMOVE)
            {
                removeChessList.Add(chess);
            }
        }
    }
    private void RemoveChess()
    {
        // Counts each recorded chess once, then clears the list so the next flush starts empty.
        for (int i = 0; i < removeChessList.Count; i++)
        {
            ReachOneTarget(removeChessList[i]);
        }
        removeChessList.Clear();
    }

    /// <summary>
    /// 一个棋子被螺旋传送带传送
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="count"></param>
    private void OneRunChessBeMoved(Vector2 pos, int count)
    {
        if (endMoveStep != -1)
            return;
        Chess chess = GetChess(pos);
        // Under BARRIER a moved chess with a barrier attachment counts, and count is passed on to
        // the HUD.
        if (cPassCondition == Condition.BARRIER)
        {
            if (GetChess(pos).IfContainAttachmentType(AttachmentType.BARRIER))
            {
                BarrierSuckOneChess(chess.transform.position, count);
                FxController.Instance.PlayReachOneTarget(pos);
            }
        }
        // Whatever the condition, one covering attachment is stripped per move: a bubble if
        // present, otherwise a net, never both in one call.
        if (GetChess(pos).IfContainAttachmentType(AttachmentType.BUBBLE))
        {
            GetChess(pos).RemoveAttachItem(AttachmentType.BUBBLE);
        }else if(GetChess(pos).IfContainAttachmentType(AttachmentType.NET))
        {
            GetChess(pos).RemoveAttachItem(AttachmentType.NET);
        }
    }

    public void BarrierSuckOneChess(Vector3 pos,int count)
    {
        // The barrier tally always rises by one, whatever count is; count is only forwarded to the
        // HUD. AttachmentType.BARRIER must already be a key of alreadyAttachItemDic.
        alreadyAttachItemDic[AttachmentType.BARRIER]++;
        leftNum = targetNum - alreadyAttachItemDic[AttachmentType.BARRIER];
        if (leftNum >= 0)
        {
            GameHUDView.uInstance.ShowReachTarget(Condition.BARRIER, pos, 6, leftNum, count);
        }
    }



    /// <summary>
    /// 达成1个附加组件目标
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type"></param>
    public void OneAttachRemove(Vector2 pos, AttachmentType type)
    {
        if (endMoveStep != -1)
            return;
        // Only attachment types present in alreadyAttachItemDic are tracked, and only in normal
        // mode. The remaining count uses the shared targetNum, e.g. targetNum 8 with 3 removed
        // gives 5.
        if (Config.mode == GameMode.NormalMode && alreadyAttachItemDic.ContainsKey(type))
        {
            alreadyAttachItemDic[type]++;
            Condition condition = AttachmentToCondition(type);
            leftNum = targetNum - alreadyAttachItemDic[type];
            if (leftNum >= 0)
            {
                GameHUDView.uInstance.ShowReachTarget(condition, ChessBoard.Instance.GetChess(pos).transform.position, 6, leftNum, 1);
            }
            FxController.Instance.PlayReachOneTarget(pos);
        }
    }
    /// <summary>
    /// 被随机箱破坏，随机箱模式只会下沉随机箱
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="typeAndCount"></param>
    public void OneRandomBoxBreak(Vector2 pos, Vector2 typeAndCount)
    {
        // typeAndCount packs two ints: x is the RandomBoxType and y the monster size used by the
        // BOSS case.
        int randomBoxType = (int)typeAndCount.x;
        int monsterType = (int)typeAndCount.y;
        Debug.Log((RandomBoxType)randomBoxType + " " + pos + " " + typeAndCount.y);
        switch (randomBoxType)
        {
            case (int)RandomBoxType.EMPTY:
                GetChess(pos).isEmpty = false;
                // Range(1, 101) gives 1..100. A roll of 1-2 (2%) becomes MONEY, and 3-12 (10%)
                // becomes RAINBOW unless JudgeRainbowIfNotAppear returns true. Everything else,
                // including a blocked rainbow roll, becomes NULL.
                int chance = UnityEngine.Random.Range(1, 101);
                if (chance <= 2)
                {
                    GetChess(pos).RefreshType(ChessType.MONEY);
                }
                else if (chance > 2 && chance <= 12 && !JudgeRainbowIfNotAppear())
                {
                    GetChess(pos).RefreshType(ChessType.RAINBOW);
                }
                else
                {
                    GetChess(pos).RefreshType(ChessType.NULL);
                }
                break;
            case (int)RandomBoxType.BLOCK:
                GetChess(pos).isEmpty = false;
                GetChess(pos).RefreshType(ChessType.BLOCK);
                break;
            case (int)RandomBoxType.MONEY:
                GetChess(pos).isEmpty = false;
                GetChess(pos).RefreshType(ChessType.MONEY);
                break;
            case (int)RandomBoxType.RAINBOW:
                GetChess(pos).isEmpty = false;
                GetChess(pos).RefreshType(ChessType.RAINBOW);
                break;
            case (int)RandomBoxType.BOSS:
                // monsterType 2 gives MIDDLE_BOSS, 3 gives BIG_BOSS, and any other value
                // SMALL_BOSS.
                ChessType type = ChessType.SMALL_BOSS;
                if (monsterType == 2)
                {
                    type = ChessType.MIDDLE_BOSS;
                }
                else if (monsterType == 3)
                {
                    type = ChessType.BIG_BOSS;
                }
                // The boss is counted, and its hp controller and hp are set from the chosen type
                // before RefreshType is called.
                currentExistMonster++;
                GetChess(pos).hp_ctrl.Reset(type);
                GetChess(pos).hp = JudgeTypeHp(type);
                GetChess(pos).isEmpty = false;
                GetChess(pos).RefreshType(type);
                break;
            default:
                // Unknown box types are deferred by appending pos and typeAndCount as two
                // consecutive entries, so readers of waitToUseRandomTypeList must consume it in
                // pairs.
                waitToUseRandomTypeList.Add(pos);
                waitToUseRandomTypeList.Add(typeAndCount);
                break;
        }
        // Normal and boss chess play the jump animation; every other result uses PlayJumpOut.
        if (GameConfig.JudgeIfNormalChess(GetChess(pos).chessType) || GetChess(pos).IsBoss(GetChess(pos).chessType))
        {
            GetChess(pos).PlayAnim(RoleAnimType.JUMP, -1, ChessType.NULL);
        }
        else
        {
            GetChess(pos).PlayJumpOut();
        }

        // Only when processStep is 1 does the box type feed into JudgeTypeNextCondition.
        if (processStep == 1)
        {
            JudgeTypeNextCondition((RandomBoxType)randomBoxType);
        }
    }
}
