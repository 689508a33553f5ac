/*
 * Simulates bomb chains layer by layer to count combos and scores, runs the end-of-level bonus
 * bombs, tracks anger and best combo, drives the level-procedure editor, and offers
 * board-coordinate queries. In the chain simulation, currentLayer is drained one bomb at a time.
 * Each drained bomb queues the detonatable neighbours it reaches into nextLayer. That list is
 * sorted by distance to its root, numbered and scored, then copied back into currentLayer until no
 * new layer appears. The editor methods share procedure, editMove, supplyLayerNum and
 * currentEditList, so they depend on the order in which a move is selected, its refills are edited
 * and its completion is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class ChessBoard : FLEventDispatcherMono
{
    /// <summary>
    /// Returns the total number of bomb groups produced across all chain layers. Each call to a
    /// layer processor adds one list to lbList, and the per-layer counts are summed into
    /// totalSupCount. If currentLayer is still empty after seeding, the result is 0.
    /// </summary>
    public int DetectComboNumByAi()
    {
        // Rebuilt from srList on every call, so entries from an earlier detection never carry
        // over.
        bombTypeDic.Clear();
        int totalSupCount = 0;

        if (srList.Count > 0)
        {
            // A full-screen entry at index 0 replaces every other entry; only its center is
            // registered.
            if (srList[0].type == BombType.FULL_SCREEN)
            {
                AddPairToBombTypeDic(BombType.FULL_SCREEN, srList[0].center);
            }
            else
            {
                for (int i = 0; i < srList.Count; ++i)
                {
                    AddPairToBombTypeDic(srList[i].type, srList[i].center);
                    // A FOUR bomb also registers a second origin, the second position of its first
                    // result, so it counts as two sources.
                    if (srList[i].type == BombType.FOUR)
                    {
                        AddPairToBombTypeDic(BombType.FOUR, srList[i].resultList[0].posList[1]);
                    }
                }
            }
        }

        // The loop below then reads currentLayer as filled by this seeding step.
        InitFirstRunBomb();

        if (currentLayer.Count > 0)
        {
            int currentSeqNum = 0;
            int runNum = 0;
            do
            {
                List<List<LayerBomb>> lbList = new List<List<LayerBomb>>();
                nextLayer.Clear();
                // currentSeqNum accumulates across layers and seeds the sequence numbers of the next
                // layer. For example, 3 bombs then 2 bombs gives seeds of 3 and then 5.
                currentSeqNum += currentLayer.Count;
                while (currentLayer.Count > 0)
                {
                    // The first layer uses the first-run processing and every later layer uses the
                    // radius-1 spread, so runNum must only be incremented after the whole layer
                    // is drained.
                    if (runNum == 0)
                    {
                        List<LayerBomb> lb = ProcessFirstLayerBombData();
                        lbList.Add(lb);
                    }
                    else
                    {
                        List<LayerBomb> lb = ProcessLayerBombData();
                        lbList.Add(lb);
                    }
                }
                // Sorting must happen before CalNextLayerBombHurt, because sequence numbers and
                // scores are handed out by list index, nearest to the root first.
                NextRunListSortByDis();
                CalNextLayerBombHurt(currentSeqNum);
                // nextLayer is copied rather than moved, so the loop condition can still read its
                // count; it is only cleared at the top of the next pass.
                for (int i = 0; i < nextLayer.Count; ++i)
                {
                    currentLayer.Add(nextLayer[i]);
                }
                ++runNum;

                totalSupCount += lbList.Count;
               
            } while (nextLayer.Count > 0);
            
        }
        return totalSupCount;
    }

    /// <summary>
    /// Pops the head of currentLayer and returns it together with the bombs it triggers on the ring
    /// of radius 1. Neighbours that keep the chain going are pushed into nextLayer by
    /// JudgeIfAddLayerBomb, not into this result.
    /// </summary>
    List<LayerBomb> ProcessLayerBombData()
    {
        List<LayerBomb> result = new List<LayerBomb>();
        LayerBomb currentBomb = currentLayer[0];
        currentLayer.RemoveAt(0);
        result.Add(currentBomb);
        // time1, the start of a next-run bomb, lies one run time plus half the offset after this
        // bomb. time2, the same-run hit, lies one single-bomb time after it. ifFirst is false, so
        // the center's hurt is not recomputed here.
        List<LayerBomb> lb = GetRoundBomb(1, currentBomb, currentBomb.time + GameConfig.oneRunBombTime + GameConfig.oneRunBombOffsetTime / 2, currentBomb.time + GameConfig.singleBombTime, false);

        for (int i = 0; i < lb.Count; ++i)
        {
            result.Add(lb[i]);
        }
        currentBomb.bombRound = 1;
        return result;

    }

    /// <summary>
    /// Collects the pieces on the ring of roundNum around the center and sorts each into a
    /// next-layer bomb or a same-run hit. With ifFirst, the center's hurt is first set to (seq - 1)
    /// * seqExtraHurt plus the round bonus. For example, seq 3 with SMALL_DIR gives 2 *
    /// seqExtraHurt + 3.
    /// </summary>
    List<LayerBomb> GetRoundBomb(int roundNum, LayerBomb center, float time1, float time2, bool ifFirst = true)
    {
        List<LayerBomb> result = new List<LayerBomb>();
        List<Chess> aroundChessList = GetAroundChess(center.pos, roundNum);
        if (ifFirst)
        {
            center.hurt = (center.seq - 1) * GameConfig.seqExtraHurt + GetExtraRoundHurt(center.type);
        }
        for (int i = 0; i < aroundChessList.Count; ++i)
        {
            JudgeIfAddLayerBomb(center, aroundChessList[i], time1, time2, result);
        }
        return result;
    }
    /// <summary>
    /// 判断引信是否开始继续传播或者扣动本次爆炸的hp
    /// </summary>
    void JudgeIfAddLayerBomb(LayerBomb center, Chess chess, float time1, float time2, List<LayerBomb> container)
    {
        // A piece that can still be reached creates a new LayerBomb. A piece that cannot already
        // holds one from another source, and only its timing may change.
        if (chess.IfCanOtherBomb())
        {
            // Detonatable pieces and suck centers spread the chain. They start at time1 in the
            // next run with zeroed sequence and hurt; CalNextLayerBombHurt fills those in later.
            if (chess.IfCanBeDetonated() || IsSuckCenter(chess))
            {
                LayerBomb lb = new LayerBomb(center.run + 1, time1, 0, 0, 0, 0, chess, chess.position, center.rootPos, center.type, center);
                chess.AddBombLayer(lb);
                nextLayer.Add(lb);
            }
            else
            {
                // Other reachable pieces are hit in the same run at time2. They inherit the
                // center's seq and hurt and go only into the caller's container.
                LayerBomb lb = new LayerBomb(center.run, time2, center.seq, center.hurt, 10, 0, chess, chess.position, center.rootPos, center.type, center);
                chess.AddBombLayer(lb);
                container.Add(lb);
            }
        }
        else
        {
            LayerBomb lb = chess.GetLastLayerBomb();
            if (lb != null)
            {
                // A time of -1 is a sentinel for "one single-bomb time after the predecessor", so
                // both sides are resolved to concrete times before they are compared.
                float otherCenterTime = time2 == -1 ? center.time + GameConfig.singleBombTime : time2;
                float myStartTime = lb.time == -1 ? lb.preLayerBomb.time + GameConfig.singleBombTime : lb.time;
                // When two bombs of the same run reach the same piece, the piece keeps the earlier
                // hit. For example, an existing start of 1.2 and a new hit at 0.9 set lb.time to
                // 0.9.
                if (lb.run == center.run && otherCenterTime < myStartTime)
                {
                    lb.time = otherCenterTime;
                }
            }
        }
    }

    /// <summary>
    /// Linear scan of suckInfoList comparing each entry's chess with the given piece.
    /// </summary>
    bool IsSuckCenter(Chess chess)
    {
        for (int i = 0; i < suckInfoList.Count; ++i)
        {
            if (suckInfoList[i].chess == chess)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Orders nextLayer by ascending board distance from each bomb's own root position. List.Sort
    /// is not stable, so bombs at equal distance may end up in any order.
    /// </summary>
    void NextRunListSortByDis()
    {
        nextLayer.Sort(delegate(LayerBomb left, LayerBomb right)
        {
            int leftDis = ChessBoardHelper.GetTwoPointDistance(left.pos, left.rootPos);
            int rightDis = ChessBoardHelper.GetTwoPointDistance(right.pos, right.rootPos);
            if (leftDis > rightDis)
            {
                return 1;
            }
            else if (leftDis == rightDis)
            {
                return 0;
            }
            return -1;
        });

    }

    /// <summary>
    /// Assigns consecutive sequence numbers starting after seqNum and scores each bomb from its own
    /// number. Pieces that can no longer bomb are detached and dropped. For example, seqNum 3 gives
    /// the first kept bomb seq 4 and hurt 3 * seqExtraHurt.
    /// </summary>
    void CalNextLayerBombHurt(int seqNum)
    {
        for (int i = 0; i < nextLayer.Count; ++i)
        {
            if (nextLayer[i].chess.IfCanBomb())
            {
                // Because dropped entries shift later ones down, numbering by i keeps the sequence
                // numbers of the kept bombs contiguous.
                nextLayer[i].seq = seqNum + i + 1;
                nextLayer[i].score = CalBombScore(seqNum + i + 1, bombRatio, nextLayer[i].chess.energy);
                // A hurt of -1 is left untouched as a marker; every other value is replaced by the
                // sequence-based hurt.
                if (nextLayer[i].hurt != -1)
                {
                    nextLayer[i].hurt = (seqNum + i) * GameConfig.seqExtraHurt;
                }
            }
            else
            {
                nextLayer[i].chess.RemoveLayerBomb(nextLayer[i]);
                // i is decremented so that the element shifted into this slot is checked on the
                // next pass.
                nextLayer.RemoveAt(i--);
            }

        }
    }

    #region caculate score func
    /// <summary>
    /// Fixed extra hurt per bomb type; any type not listed gets 0.
    /// </summary>
    int GetExtraHurt(BombType bombType)
    {
        if (bombType == BombType.CENTER || bombType == BombType.REACH_TARGET)
        {
            return 3;
        }
        else if (bombType == BombType.SMALL_DIR)
        {
            return 10;
        }
        else if (bombType == BombType.BIG_DIR)
        {
            return 10;
        }
        else if (bombType == BombType.FOUR)
        {
            return 10;

        }
        else if (bombType == BombType.V_SHAPE)
        {
            return 15;
        }
        else if (bombType == BombType.T_SHAPE)
        {
            return 15;
        }
        else if (bombType == BombType.X_SHAPE)
        {
            return 20;
        }
        else if (bombType == BombType.FULL_SCREEN)
        {
            return 30;
        }
        return 0;
    }
    /// <summary>
    /// Uses the smaller values 3 and 5 for the two directional types when hurt is set on a center;
    /// every other type takes the GetExtraHurt value.
    /// </summary>
    int GetExtraRoundHurt(BombType bombType)
    {
        if (bombType == BombType.SMALL_DIR)
        {
            return 3;
        }
        else if (bombType == BombType.BIG_DIR)
        {
            return 5;
        }
        return GetExtraHurt(bombType);
    }
    /// <summary>
    /// The base is (seqNum + 1)^2 / 2.4 rounded half up; it is then scaled by bombRatio and energy
    /// and passed to ToHundard. For example, seqNum 2 gives 9 / 2.4 = 3.75, which rounds to 4; with
    /// ratio 1 and energy 5 that is 20. seqNum 5 gives exactly 15.
    /// </summary>
    public int CalBombScore(int seqNum, float bombRatio, int energy)
    {
        float baseScore = (seqNum + 1) * (seqNum + 1) / 2.4f;
        int result = 0;
        // Manual rounding: a fractional part below 0.5 truncates, and 0.5 or more rounds up.
        if (baseScore < (int)baseScore + 0.5f)
        {
            result = (int)baseScore;
        }
        else
        {
            result = (int)baseScore + 1;
        }
        return ToHundard(bombRatio * result * energy, bombRatio);
    }

    /// <summary>
    /// Values of 1000 or more are rounded half up to a hundred after truncating the fraction, so
    /// 1249 becomes 1200 and 1250 becomes 1300. Below 1000, a bombRatio of -1 forces 1000;
    /// otherwise the value is just truncated.
    /// </summary>
    int ToHundard(float num, float bombRatio)
    {
        if (num >= 1000)
        {
            int other = (int)num % 100;
            if (other < 50)
            {
                return ((int)num / 100) * 100;
            }
            else
            {
                return ((int)num / 100 + 1) * 100;
            }
        }
        else
        {
            if (bombRatio == -1)
            {
                return 1000;
            }
            else
            {
                return (int)num;
            }
        }
       
    }
    #endregion

    #region game over bomb
    /// <summary>
    /// In timed levels each remaining bonus step stands for 5 seconds, matching the remainTime / 5
    /// conversion in GetGameOverBombs.
    /// </summary>
    void SetRemainValue(bool isLimitMove)
    {
        if (isLimitMove)
        {
            GameHUDView.uInstance.SetRemainMove(endMoveStep);
        }
        else
        {
            print(endMoveStep);
            GameHUDView.uInstance.SetRemainTime(endMoveStep * 5);
        }
    }
    /// <summary>
    /// Makes eligible normal pieces jump one diagonal band at a time, 0.05 s apart, then holds for
    /// 0.3 s. Pieces carrying ice, a chess box or a random box stay still.
    /// </summary>
    IEnumerator ShowReachTarget()
    {
        SoundManager.Instance.PlayEffect(SoundType.ReachTarget);
        List<List<Vector2>> leftTopToRightBottomList = GetLeftTopToRightBottomLayerList();
        for (int i = 0; i < leftTopToRightBottomList.Count; ++i)
        {
            for (int j = 0; j < leftTopToRightBottomList[i].Count; ++j)
            {
                if (GameConfig.JudgeIfNormalChess(GetChess(leftTopToRightBottomList[i][j]).chessType) && !GetChess(leftTopToRightBottomList[i][j]).IfContainAttachmentType(AttachmentType.ICE) && (!GetChess(leftTopToRightBottomList[i][j]).IfContainAttachmentType(AttachmentType.CHESS_BOX)) && (!GetChess(leftTopToRightBottomList[i][j]).IfContainAttachmentType(AttachmentType.RANDOM_BOX)))
                {
                    GetChess(leftTopToRightBottomList[i][j]).PlayAnim(RoleAnimType.JUMP);
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// endMoveStep works as a state. A value of 0 means the bonus is used up, so the game is won
    /// and the value becomes -1. A value of -1 means the bonus has not started, so it is computed
    /// and the celebration is played. A positive value means steps remain, and up to overBombNum of
    /// them are turned into bombs per call.
    /// </summary>
    IEnumerator GetGameOverBombs(bool isLimitMove)
    {
        if (endMoveStep == 0)
        {
            endMoveStep = -1;
            DispatchGameWin();

        }
        else
        {
            if (endMoveStep == -1)
            {
                if (isLimitMove)
                {
                    // Remaining moves plus any extra steps granted during the level.
                    endMoveStep = levelVO.limitMove - moveStep;
                    endMoveStep += extraStep;
                }
                else
                {
                    stopTime = true;
                    // Remaining time is converted at 5 seconds per step and trimmed down to a
                    // multiple of 5. For example, 23 gives 4 steps and a remainTime of 20.
                    endMoveStep = remainTime / 5;
                    remainTime = remainTime - remainTime % 5;
                }

                yield return StartCoroutine(ShowReachTarget());

                if (endMoveStep > 0)
                {
                    GameHUDView.uInstance.ShowBonusTime();
                }

                yield return new WaitForSeconds(2.4f);
                GameHUDView.uInstance.EnableStop(false);
            }
            bombTypeDic.Clear();
            gameOverBombList.Clear();
            int oneRun = 0;
            if (endMoveStep >= GameConfig.overBombNum)
            {
                oneRun = GameConfig.overBombNum;
            }
            else
            {
                oneRun = endMoveStep;
            }
            // Touch-to-bomb targets are chosen here, before the random picks, so that the loop
            // below can skip them.
            yield return StartCoroutine(JudgeSpecialGameGuide());

            // Each lightning delay is subtracted from this budget, so the wait after the loop
            // makes the whole round last about waitTimeForGameOverBomb.
            float loopTime = GameConfig.waitTimeForGameOverBomb;
            while (oneRun > 0)
            {
                Chess chess = GetRandomNormalChess(true);
                if (chess != null)
                {
                    // Touch targets are skipped without decrementing oneRun, so another random
                    // piece is drawn for the same slot.
                    if (touchToBombChessPosList.Contains(chess.position))
                    {
                        continue;
                    }
                    // A bombable pick uses up one bonus step, gets energy 5 and is marked empty
                    // before its lightning effect plays. A pick that cannot bomb still uses up the
                    // slot but not the step.
                    if (chess.IfCanBomb())
                    {
                        gameOverBombList.Add(chess.position);

                        chess.energy = 5;
                        chess.isEmpty = true;
                        endMoveStep--;
                        SetRemainValue(isLimitMove);
                        float lightTime = UnityEngine.Random.Range(0.1f, GameConfig.lightningTime);
                        FxController.Instance.PlayLightDiuDiuDiu(new Vector3(768,1900,0), new Vector3(chess.transform.position.x, chess.transform.position.y, 0), lightTime);
                        yield return new WaitForSeconds(lightTime);

                        chess.PlayLightStaticAnim();
                        chess.RefreshPic();
                        FxController.Instance.PlayDiuDiuReach(chess.position);
                        
                        loopTime -= lightTime;
                    }
                    --oneRun;
                }
                else
                {
                    // When no normal piece is available, all remaining bonus steps are dropped at
                    // once.
                    endMoveStep = 0;
                    SetRemainValue(isLimitMove);
                    oneRun = 0;
                }
            }


            if (gameOverBombList.Count > 0)
            {
                yield return new WaitForSeconds(loopTime);

                for (int i = 0; i < gameOverBombList.Count; ++i)
                {
                    GetChess(gameOverBombList[i]).HideLightStaticAnim();
                }
                // RemoveAt with i-- empties the whole list while refreshing pieces that are not
                // empty, so unused touch targets vanish before the chain resolves.
                for (int i = 0; i < touchToBombChessPosList.Count; ++i)
                {
                    if (!GetChess(touchToBombChessPosList[i]).isEmpty)
                    {
                        GetChess(touchToBombChessPosList[i]).RefreshPic();
                    }
                    touchToBombChessPosList.RemoveAt(i--);
                }

                yield return StartCoroutine(DetectOneRunBomb(gameOverBombList));
            }
            else
            {
                for (int i = 0; i < touchToBombChessPosList.Count; ++i)
                {
                    if (!GetChess(touchToBombChessPosList[i]).isEmpty)
                    {
                        GetChess(touchToBombChessPosList[i]).RefreshPic();
                    }
                    touchToBombChessPosList.RemoveAt(i--);
                }

                // With nothing to detonate, empty cells are refilled and the lock state comes from
                // ProcessSuck instead of a bomb chain.
                yield return StartCoroutine(AddToEmpty(false));

                IsLocked = ProcessSuck();

            }
        }

    }

    /// <summary>
    /// Picks 1 to 100 uniformly: 1 to 50 gives 1 (50%), 51 to 95 gives 2 (45%), and 96 to 100 gives
    /// 3 (5%).
    /// </summary>
    int GetRandomAppearCount()
    {
        int randomNum = UnityEngine.Random.Range(1, 101);
        if (randomNum > 95)
        {
            return 3;
        }
        else if (randomNum > 50 && randomNum <= 95)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Marks 0 to 3 distinct random normal pieces as touch-to-bomb targets; tutorial levels below
    /// 21 get none.
    /// </summary>
    void InitRandomTouchChessList()
    {
        touchToBombChessPosList.Clear();
        int randomNum = GetRandomAppearCount();
        if (Config.mode == GameMode.TutorialMode && levelVO.level < 21)
        {
            randomNum = 0;
        }
        for (int i = 0; i < randomNum; ++i)
        {
            Chess randomChess = GetRandomNormalChess(true);

            if (randomChess != null)
            {
                if (!touchToBombChessPosList.Contains(randomChess.position))
                {
                    touchToBombChessPosList.Add(randomChess.position);
                    randomChess.PlayLoopGrowAnim();
                }
                else
                {
                    // A duplicate pick repeats the iteration, so the count is of distinct
                    // positions; a null pick just uses up its iteration.
                    i--;
                }
            }
        }

    }

    /// <summary>
    /// On tutorial level 21, when ifShow is false, the piece at (2, 2) is forced as the only touch
    /// target. The coroutine then polls every 0.1 s until JudgeIfClickGameOverBomb sets
    /// clickSpecialChess. Every other case uses the random targets.
    /// </summary>
    IEnumerator JudgeSpecialGameGuide()
    {
        if (Config.mode == GameMode.TutorialMode && levelVO.level == 21 && !ifShow)
        {
            Chess touchToBombChess = GetChess(new Vector2(2, 2));
            touchToBombChessPosList.Add(touchToBombChess.position);
            touchToBombChess.PlayLoopGrowAnim();
            if (touchToBombChessPosList.Count != 0)
            {
                ShowSpecialGameGuide();

                while (!clickSpecialChess)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                GameGuideController.Instance.HideTip();
            }
        }
        else
        {
            InitRandomTouchChessList();

        }
    }

    /// <summary>
    /// When the click hits a touch target, clickSpecialChess is set, which releases the guide wait
    /// in JudgeSpecialGameGuide. A target that is not empty is also set to energy 5 and its chain
    /// is detected. The flag is set even when the target is already empty.
    /// </summary>
    void JudgeIfClickGameOverBomb(Vector2 clickPos)
    {
        for (int i = 0; i < touchToBombChessPosList.Count; ++i)
        {
            if (clickPos == touchToBombChessPosList[i])
            {
                clickSpecialChess = true;
                Chess chess = GetChess(touchToBombChessPosList[i]);
                if (!chess.isEmpty)
                {
                    chess.energy = 5;
                    chess.RefreshPic();
                    DetectOneRunBomb(chess, true);
                }

            }
        }
    }
    #endregion

    #region  process anger

    /// <summary>
    /// Keeps the largest single-run combo in bestCombo, then resets the run counter for the next
    /// move.
    /// </summary>
    public void ComboPocess()
    {
        if(oneRunCombo > bestCombo)
        {
            bestCombo = oneRunCombo;
        }
        oneRunCombo = 0;
    }
    /// <summary>
    /// The HUD is skipped in editor mode, but anger is reset in every mode.
    /// </summary>
    public void UseAnger()
    {
        if (Config.mode != GameMode.EditorMode)
        {
            GameHUDView.uInstance.ClearAnger();

        }
        anger = 0;
    }

    /// <summary>
    /// Anger is capped at 3, and the HUD effect shows only the amount actually added. For example,
    /// anger 2 with count 3 shows 1 and ends at 3.
    /// </summary>
    public void AddAnger(Vector2 pos, int count)
    {
        Vector3 chessPos = GetChess(pos).transform.position;
        if (anger + count > 3)
        {
            if (Config.mode != GameMode.EditorMode)
            {
                GameHUDView.uInstance.ShowAngerEffect(chessPos, 3 - anger);

            }
            anger = 3;
        }
        else
        {
            if (Config.mode != GameMode.EditorMode)
            {
                GameHUDView.uInstance.ShowAngerEffect(chessPos, count);
            }
            anger += count;
        }
    }

    #endregion

    #region  init chess layout with procedure
    /// <summary>
    /// Resets the board for editing a level procedure. The dimensions must be set before
    /// InitChessBoardRatio and CreateChess. An empty procedure layout selects a random layout,
    /// otherwise the stored layout and its first steps are shown. Possible moves are calculated
    /// last, after every piece type is final.
    /// </summary>
    public void InitChessBoard(int column, int row, OneLevelProcedure procedure,StaticLevelVO levelVO)
    {
        supplyLayerNum = 0;
        editMove = null;
        this.procedure = procedure;
        this.levelVO = levelVO;
        ClearChessBoard();
        ResetData();
        xNum = column;
        yNum = row;
        InitChessBoardRatio();
        CreateChess();
        CreateBlocks();
        ChangeIfBomb(procedure.ifBomb);

        GameProcedureEditorMain.radioBtnCtrl.EnableSelect(true);
        GameProcedureEditorMain.Instance.SetChangeInitRandom(procedure.layout.Count == 0);
        if (procedure.layout.Count == 0)
        {
            InitChessLayout();
        }
        else
        {
            InitChessLayout(procedure.layout);
            GameProcedureEditorMain.possibleMoveContianerCtrl.RefreshAll(procedure.firstStep);
        }
        if (levelVO != null)
        {
            SetLevelData();
        }
        CalPossibleMove();
        IsLocked = false;
    }
    /// <summary>
    /// Builds the first-step options from possibleMoveList only when none exist yet, so stored
    /// first steps are kept; possibleMoveList must be current.
    /// </summary>
    void SetFirstMoveProcedure()
    {
        if (procedure.firstStep.Count == 0)
        {
            for (int i = 0; i < possibleMoveList.Count; ++i)
            {
                OneMoveProcedure oneStep = new OneMoveProcedure(1, false, -1, possibleMoveList[i], null);
                procedure.firstStep.Add(oneStep);
            }
        }

        GameProcedureEditorMain.possibleMoveContianerCtrl.RefreshAll(procedure.firstStep);
    }
    /// <summary>
    /// Stores the current piece types as ints, indexed layout[x][y] to match allChess.
    /// </summary>
    void SetProcedureLayout()
    {
        procedure.layout.Clear();

        for (int i = 0; i < xNum; ++i)
        {
            List<int> chessInfo = new List<int>();
            for (int j = 0; j < yNum; ++j)
            {
                chessInfo.Add((int)allChess[i][j].chessType);
            }
            procedure.layout.Add(chessInfo);
        }
    }



    /// <summary>
    /// Restores every cell to a full, unit-scale state. The stored value shifted by typeOffset,
    /// modulo the size of chessTypeList, is cast directly to ChessType. For example, typeOffset 2
    /// with 5 types maps a stored 4 to 1.
    /// </summary>
    void InitChessLayout(List<List<int>> layout)
    {
        for (int i = 0; i < xNum; ++i)
        {
            for (int j = 0; j < yNum; ++j)
            {
                allChess[i][j].isEmpty = false;
                allChess[i][j].hp = 1;
                allChess[i][j].energy = 1;
                allChess[i][j].transform.localScale = Vector3.one;
                allChess[i][j].RefreshType((ChessType)((layout[i][j] + typeOffset) % chessTypeList.Count));
            }
        }
    }

    #endregion

    #region chess edit process
    public void SetEditable(bool isEdit)
    {
        this.isEdit = isEdit;
    }

    /// <summary>
    /// Returns true whenever editor editing applies to a fixed layout, even if the cell was not
    /// editable, so the click is consumed either way.
    /// </summary>
    public bool JudgeIfEditChess(Vector2 pos)
    {
        if (Config.mode == GameMode.EditorMode && isEdit && procedure.layout.Count > 0)
        {
            // Before any move the initial layout itself is edited, so every recorded first step
            // and its guides become stale and are rebuilt.
            if (moveStep == 0)
            {
                int cType = EditChessType(pos);
                procedure.layout[(int)pos.x][(int)pos.y] = cType;
                GameProcedureEditorMain.Instance.ClearGameGuide(procedure.firstStep);
                procedure.firstStep.Clear();
                SetFirstMoveProcedure();
            }
            else
            {
                // After a move, only cells listed in currentEditList (the refill cells being
                // edited) can change. The current move's follow-ups are discarded, and marking it
                // incomplete regenerates them from the new possible moves.
                if (currentEditList.Contains(pos))
                {
                    EditChessType(pos);
                    GameProcedureEditorMain.Instance.ClearGameGuide(editMove.nextStep);
                    editMove.nextStep.Clear();

                    SetCompelte(false);
                }

            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Steps the piece one place backwards through chessTypeList, wrapping index 0 to the last
    /// entry, then recalculates possible moves and returns the new type as an int.
    /// </summary>
    int EditChessType(Vector2 pos)
    {
        int preType = chessTypeList.IndexOf(GetChess(pos).chessType);
        ChessType afterType = ChessType.NULL;
        if (preType == 0)
        {
            afterType = chessTypeList[chessTypeList.Count - 1];
        }
        else
        {
            afterType = chessTypeList[preType - 1];
        }
        GetChess(pos).RefreshType(afterType);
        CalPossibleMove();
        return (int)afterType;

    }

    /// <summary>
    /// Lets the editor choose the pieces that refill the empty cells for refill layer
    /// supplyLayerNum of the current move. A recorded layer is applied first, and the coroutine
    /// polls every second until editing is switched off. It then records the chosen types,
    /// replacing that layer or appending it, and advances to the next layer.
    /// </summary>
    IEnumerator JudgeIfEditCenterEmpty()
    {
        if (emptyList.Count > 0 && editMove != null)
        {
            if (editMove.supplyRun.Count > supplyLayerNum)
            {
                for (int i = 0; i < editMove.supplyRun[supplyLayerNum].Count; ++i)
                {
                    SupplyChess sc = editMove.supplyRun[supplyLayerNum][i];
                    GetChess(sc.position).RefreshType((ChessType)sc.type);
                }
            }
     

            GameProcedureEditorMain.radioBtnCtrl.SetSelect(0);
            GameProcedureEditorMain.radioBtnCtrl.EnableSelect(true);
            for (int i = 0; i < emptyList.Count; ++i)
            {
                GetChess(emptyList[i]).ShowTwinkle();
                currentEditList.Add(emptyList[i]);
            }
            CalPossibleMove();
            while (Instance.isEdit)
            {
                yield return new WaitForSeconds(1f);
            }
            List<SupplyChess> supplyChessList = new List<SupplyChess>();
            for (int i = 0; i < emptyList.Count; ++i)
            {
                Chess emptyOne = GetChess(emptyList[i]);
                SupplyChess sc = new SupplyChess(emptyOne.position, (int)emptyOne.chessType);
                emptyOne.StopTwinkle();
                supplyChessList.Add(sc);

            }

            if (editMove.supplyRun.Count > supplyLayerNum)
            {
                editMove.supplyRun.RemoveAt(supplyLayerNum);
                editMove.supplyRun.Insert(supplyLayerNum, supplyChessList);
            }
            else
            {
                editMove.supplyRun.Add(supplyChessList);
            }
            supplyLayerNum++;
            currentEditList.Clear();
        }
    }
    /// <summary>
    /// Same record-and-replay flow as JudgeIfEditCenterEmpty, but for the destination cells of
    /// pieces moving in from the board edge.
    /// </summary>
    public IEnumerator JudegIfEditEdgeEmpty(List<MoveInfo> edgeMoveList)
    {
        if (edgeMoveList.Count > 0 && editMove != null)
        {
            if (editMove.supplyRun.Count > supplyLayerNum)
            {
                for (int i = 0; i < editMove.supplyRun[supplyLayerNum].Count; ++i)
                {
                    SupplyChess sc = editMove.supplyRun[supplyLayerNum][i];
                    GetChess(sc.position).RefreshType((ChessType)sc.type);
                }
            }


            GameProcedureEditorMain.radioBtnCtrl.SetSelect(0);
            GameProcedureEditorMain.radioBtnCtrl.EnableSelect(true);
            for (int i = 0; i < edgeMoveList.Count; ++i)
            {
                Instance.GetChess(edgeMoveList[i].toPos).ShowTwinkle();
                currentEditList.Add(edgeMoveList[i].toPos);
            }
            CalPossibleMove();
            while (Instance.isEdit)
            {
                yield return new WaitForSeconds(1f);
            }
            List<SupplyChess> supplyChessList = new List<SupplyChess>();
            for (int i = 0; i < edgeMoveList.Count; ++i)
            {
                Chess emptyOne = GetChess(edgeMoveList[i].toPos);
                SupplyChess sc = new SupplyChess(emptyOne.position, (int)emptyOne.chessType);
                emptyOne.StopTwinkle();
                supplyChessList.Add(sc);

            }
            if (editMove.supplyRun.Count > supplyLayerNum)
            {
                editMove.supplyRun.RemoveAt(supplyLayerNum);
                editMove.supplyRun.Insert(supplyLayerNum, supplyChessList);
            }
            else
            {
                editMove.supplyRun.Add(supplyChessList);
            }
            supplyLayerNum++;
            currentEditList.Clear();
        }
    }

    /// <summary>
    /// Finds the recorded procedure step matching the swap in either direction. It searches the
    /// first steps when no move is selected yet, otherwise the current move's next steps. The
    /// refill layer counter is reset for the newly selected move.
    /// </summary>
    void GetNextMoveProcedureEdit(Vector2 from, Vector2 to)
    {
        if (editMove == null)
        {
            // This search has no break, so if several first steps match, the last one is selected.
            for (int i = 0; i < procedure.firstStep.Count; ++i)
            {
                MoveInfo mi = procedure.firstStep[i].move;
                if ((mi.fromPos == from && mi.toPos == to) || (mi.fromPos == to && mi.toPos == from))
                {
                    editMove = procedure.firstStep[i];
                    GameProcedureEditorMain.Instance.SetCurrentPorcedure(editMove);

                }
            }
        }
        else
        {
            for (int i = 0; i < editMove.nextStep.Count; ++i)
            {
                MoveInfo mi = editMove.nextStep[i].move;
                if ((mi.fromPos == from && mi.toPos == to) || (mi.fromPos == to && mi.toPos == from))
                {
                    editMove = editMove.nextStep[i];
                    GameProcedureEditorMain.Instance.SetCurrentPorcedure(editMove);
                    break;
                }
            }
        }

        if (editMove != null)
        {
            GameProcedureEditorMain.Instance.ShowIfComplete(editMove.IsComplete());
            GameProcedureEditorMain.possibleMoveContianerCtrl.RefreshAll(editMove.nextStep);
        }
        supplyLayerNum = 0;
    }

    /// <summary>
    /// Marking a move complete drops its follow-up steps. Unmarking it regenerates them through
    /// SetMoveProcedure, but only when none exist.
    /// </summary>
    public void SetCompelte(bool enable)
    {
        if (editMove != null)
        {
            editMove.isComplete = enable;
            if (enable)
            {
                GameProcedureEditorMain.Instance.ClearGameGuide(editMove.nextStep);
                editMove.nextStep.Clear();
                GameProcedureEditorMain.possibleMoveContianerCtrl.RefreshAll(editMove.nextStep);
            }
            else
            {
                if (editMove.nextStep.Count == 0)
                {
                    SetMoveProcedure();
                }
            }
            GameProcedureEditorMain.Instance.ShowIfComplete(editMove.IsComplete());
        }
    }
    /// <summary>
    /// Enabling random layout discards the stored layout and all first steps with their guides and
    /// deselects the current move. Disabling it snapshots the board as the fixed layout and builds
    /// first steps from it.
    /// </summary>
    public void ChangeLayoutRandomable(bool enable)
    {
        if (procedure == null)
        {
            return;
        }
        if (enable)
        {
            procedure.layout.Clear();
            for (int i = 0; i < procedure.firstStep.Count; ++i)
            {
                procedure.firstStep[i].DeleteGameGuide();
            }
            procedure.firstStep.Clear();
            editMove = null;
        }
        else
        {
            SetProcedureLayout();
            SetFirstMoveProcedure();
        }
    }

    /// <summary>
    /// Adds one follow-up step for each current possible move, numbered one past the edited move.
    /// </summary>
    void SetMoveProcedure()
    {
        if (editMove == null || editMove.IsComplete())
        {
            return;
        }
        for (int i = 0; i < possibleMoveList.Count; ++i)
        {
            OneMoveProcedure oneStep = new OneMoveProcedure(editMove.step + 1, false, -1, possibleMoveList[i], null);
            editMove.nextStep.Add(oneStep);

        }
        GameProcedureEditorMain.possibleMoveContianerCtrl.RefreshAll(editMove.nextStep);
    }
    #endregion

    #region get chess data
    /// <summary>
    /// Keeps only the ring positions that fall inside the board and returns their pieces in the
    /// helper's order.
    /// </summary>
    public List<Chess> GetAroundChess(Vector2 pos, int radius)
    {
        
        List<Vector2> posList = ChessBoardHelper.GetAround(pos, radius);
        
        List<Chess> result = new List<Chess>();
        for (int i = 0; i < posList.Count; ++i)
        {
            if (JudgeVector2InRange(posList[i]))
            {
                result.Add(GetChess(posList[i]));
            }
        }
        return result;

    }


    public List<Vector2> GetAroundPos(Vector2 pos, int radius)
    {
        List<Vector2> posList = ChessBoardHelper.GetAround(pos, radius);
        List<Vector2> result = new List<Vector2>();
        for (int i = 0; i < posList.Count; ++i)
        {
            if (JudgeVector2InRange(posList[i]))
            {
                result.Add(posList[i]);
            }
        }
        return result;

    }


    /// <summary>
    /// Combines the rings of radius 1 to radius, in that order, filtered to the board. Rings are
    /// requested from radius 1 up, never 0.
    /// </summary>
    public List<Vector2> GetAroundAreaPos(Vector2 pos,int radius)
    {
        List<Vector2> result = new List<Vector2>();
        for (int i = 1; i <= radius; ++i )
        {
            List<Vector2> currentRadiusChessList = ChessBoardHelper.GetAround(pos, i);
            for (int j = 0; j < currentRadiusChessList.Count; ++j)
            {
                if (JudgeVector2InRange(currentRadiusChessList[j]))
                {
                    result.Add(currentRadiusChessList[j]);
                }
            }
        }
        return result;
    }
    public List<Chess> GetChess(ChessType type)
    {
        List<Chess> list = new List<Chess>();
        for (int i = 0; i < xNum;++i )
        {
            for (int j = 0; j < yNum;++j )
            {
                if (allChess[i][j].chessType == type)
                {
                    list.Add(allChess[i][j]);
                }
            }
        }
        return list;
    }

    public List<Chess> GetAroundChess(int centerX, int centerY, int radius)
    {
        return GetAroundChess(new Vector2(centerX, centerY), radius);
    }

    /// <summary>
    /// Does no bounds check; callers must pass a position that JudgeVector2InRange accepts.
    /// </summary>
    public Chess GetChess(Vector2 pos)
    {
        return allChess[(int)pos.x][(int)pos.y];
    }

    /// <summary>
    /// Walks outward from distance 1 until the first position off the board; the start position is
    /// not included.
    /// </summary>
    public List<Vector2> GetOneLineChess(Vector2 pos, ChessDirection dir)
    {
        List<Vector2> result = new List<Vector2>();
        int dis = 1;

        Vector2 nextPos = ChessBoardHelper.GetChessDirPos(pos, dir, dis);
        dis++;
        while (JudgeVector2InRange(nextPos))
        {
            result.Add(nextPos);
            nextPos = ChessBoardHelper.GetChessDirPos(pos, dir, dis);
            dis++;
        }
        return result;

    }

    /// <summary>
    /// Tests distances 10 down to 1 and returns the farthest one still on the board, or
    /// -Vector2.one if none is. The start position itself is never tested.
    /// </summary>
    public Vector2 GetOneLineEndChess(Vector2 pos, ChessDirection dir)
    {
        int dis = 10; 
        Vector2 nextPos = ChessBoardHelper.GetChessDirPos(pos, dir, dis);
        dis--;
        while (!JudgeVector2InRange(nextPos))
        {
            nextPos = ChessBoardHelper.GetChessDirPos(pos, dir, dis);
            dis--;
            if (dis < 0)
            {
                return -Vector2.one;
            }
        }
        return nextPos;

    }

    public bool JudgeVector2InRange(Vector2 pos)
    {
        if (pos.x < 0 || pos.y < 0 || pos.x >= xNum || pos.y >= yNum)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns -Vector2.one as the off-board sentinel.
    /// </summary>
    public Vector2 GetDirChess(Vector2 pos, ChessDirection dir, int dis = 1)
    {
        Vector2 destVector2 = ChessBoardHelper.GetChessDirPos(pos, dir, dis);
        if (JudgeVector2InRange(destVector2))
        {
            return destVector2;
        }
        return -Vector2.one;
        
    }

    /// <summary>
    /// Returns the neighbours of the middle piece that are also neighbours of the border piece, in
    /// the middle piece's list order.
    /// </summary>
    public List<Chess> GetBetweenChess(Vector2 middlePos, Vector2 borderPos)
    {
        List<Chess> result = new List<Chess>();
        List<Chess> borderChesses = GetChess(borderPos).aroundChessList;
        List<Chess> middleChess = GetChess(middlePos).aroundChessList;
        for (int i = 0; i < middleChess.Count; ++i)
        {
            if (borderChesses.Contains(middleChess[i]))
            {
                result.Add(middleChess[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// Builds diagonal bands in the RIGTH_TOP direction, each led by its start cell. It starts from
    /// every row of column 0, top row first, then from row 0 of columns 2, 4 and so on.
    /// ShowReachTarget uses these bands to order its sweep.
    /// </summary>
    public List<List<Vector2>> GetLeftTopToRightBottomLayerList()
    {
        List<List<Vector2>> result = new List<List<Vector2>>();
        for (int i = yNum - 1; i >= 0; --i)
        {
            List<Vector2> list = GetOneLineChess(new Vector2(0, i), ChessDirection.RIGTH_TOP);
            list.Insert(0, new Vector2(0, i));
            result.Add(list);
        }

        for (int i = 2; i < xNum; i += 2)
        {
            List<Vector2> list = GetOneLineChess(new Vector2(i, 0), ChessDirection.RIGTH_TOP);
            list.Insert(0, new Vector2(i, 0));
            result.Add(list);
        }
        return result;
    }
    #endregion
}
