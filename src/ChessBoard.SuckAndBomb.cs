/*
 * Resolves one player action on the board in two phases, sucking (absorbing) and bombing, and
 * queues rainbow pieces along the way. ProcessSuck detects suck groups and shape results, plays
 * the absorb animations, removes and moves pieces, and starts the suck animation. A bomb begins in
 * DetectOneRunBomb, which fills bombTypeDic from a tapped piece or from srList, then
 * GetBombRatioAndType picks the dominant type and InitFirstRunBomb turns every entry into a
 * first-layer LayerBomb. CalEveryRunBomb then expands the bombs run by run through currentLayer
 * and nextLayer and animates each run. Afterwards it scores the combo, refills the board and calls
 * ProcessSuck again, so chains repeat until nothing sucks and MonsterMoveJudge runs.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

public partial class ChessBoard : FLEventDispatcherMono
{

    /// <summary>
    /// The setter always stores the value but shows the HUD combo only when it reaches
    /// GameConfig.comboMinNum while endMoveStep is -1; a lower value does not hide a combo already
    /// shown.
    /// </summary>
    public int oneRunCombo { get { return _oneRunCombo; } set { _oneRunCombo = value; if (value >= GameConfig.comboMinNum && endMoveStep == -1) { GameHUDView.uInstance.ShowCombo(this.oneRunCombo); } } }

    /// <summary>
    /// Spawns a rainbow on each queued position whose piece is empty, with energy 1, hp from
    /// JudgeTypeHp and a scale-in over GameConfig.genTime. Occupied positions stay queued for a
    /// later call.
    /// </summary>
    public void ProcessRainbowGenChess()
    {
		for(int i = 0; i < this.rainbowPosList.Count; i++) {
			Chess c = this.GetChess(this.rainbowPosList[i]);
			if(c.isEmpty) {
                c.energy = 1;
                c.hp = this.JudgeTypeHp(ChessType.RAINBOW);
                c.addTime = this.GetAddTime();
                c.RefreshType(ChessType.RAINBOW);
                c.isEmpty = false;
                c.Scale(Vector3.one, GameConfig.genTime);
                FxController.Instance.PlayScore(c.position, NanoSpecialHurtAnalyser.instance.rainbowSuckHurt);
                // RemoveAt(i--) steps back after removing, so the entry that shifts into slot i is
                // still visited on the next pass.
                this.rainbowPosList.RemoveAt(i--);

                StartCoroutine(FxController.Instance.PlayReachTargetEffect(c.transform));
            }
		}
	}

    /// <summary>
    /// Turns the existing piece at each queued position into a rainbow in place. Empty positions
    /// and positions covered by any current shape result are skipped and stay queued.
    /// </summary>
    public void ProcessRainbowChangeChess()
    {
        for (int i = 0; i < this.rainbowPosList.Count; i++)
        {
            Chess c = this.GetChess(this.rainbowPosList[i]);
            // 消除的地方就不置换彩虹了
            bool ifInsitu = false;
            // Any shape result in srList that contains the position marks it as in place, and the
            // piece is left unchanged.
            for (int j = 0; j < this.srList.Count; j++)
            {
                if (this.srList[j].ContainOnePoint(c.position))
                {
                    ifInsitu = true;
                    break;
                }
            }
            if (c.isEmpty || ifInsitu)
            {
                continue;
            }
            FxController.Instance.PlayScore(c.position, NanoSpecialHurtAnalyser.instance.rainbowSuckHurt);
            c.energy = 1;
            c.RefreshType(ChessType.RAINBOW);
            // Only converted positions leave the queue; i-- keeps the loop from skipping the next
            // entry.
            this.rainbowPosList.RemoveAt(i--);
        }

    }
    /// <summary>
    /// Returns false when detection finds neither suck groups nor shape results, which lets
    /// CalEveryRunBomb move on to MonsterMoveJudge. moveChessList is only tested for null; a
    /// non-null list advances the level procedure from the first and last chosen positions, and in
    /// EditorMode with a levelProcedure both calls run.
    /// </summary>
    public bool ProcessSuck(List<Chess> moveChessList = null)
    {
		StopSee();
        FxController.Instance.DestroyAllConnectAnim();
        //检测消除动画
        DetectBombAndSuckInfo();
        // Both lists are filled by DetectBombAndSuckInfo just above, so this test must come after
        // it.
        if (suckInfoList.Count == 0 && srList.Count == 0)
        {
            return false;
        }
        if (moveChessList != null)
        {
            if (Config.mode == GameMode.EditorMode)
            {
                GetNextMoveProcedureEdit(this.firstChooseChessPos, this.lastChooseChessPos);
            }
            if (this.levelProcedure != null)
            {
                GetNextMoveProcedure(this.firstChooseChessPos, this.lastChooseChessPos);
            }
        }

        //运行一次的消除动画
        for (int i = 0; i < this.suckInfoList.Count; i++)
        {
            // Each suck centre plays its own animation first, then every piece it absorbs plays
            // the absorbed animation.
            OneRunChessSuck(suckInfoList[i].chess);
            for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++)
            {
                OneChessBeSucked(suckInfoList[i].suckChessList[j]);
            }

        }

        // Pieces are removed before the move list is built. CalSuckMoveList receives the result of
        // CopySuckInfoList, while the original suckInfoList is what the suck animation receives at
        // the end.
        RemoveChess();
        CalSuckMoveList(CopySuckInfoList(suckInfoList));
        ProcessSuckData();
        ProcessMoveData();
        JudgeIfBoxSuck();
        // The animation runs as a coroutine that is not awaited, so true is returned while it is
        // still playing.
        StartCoroutine(AnimController.Instance.Suck(suckInfoList, moveList));
        return true;
    }

    /// <summary>
    /// Does nothing while rainbows are barred by JudgeRainbowIfNotAppear, and ignores a position
    /// already queued.
    /// </summary>
    public void AddRainbowPosList(Vector2 pos)
    {
        if (JudgeRainbowIfNotAppear())return;
        if (!this.rainbowPosList.Contains(pos))
        {
            this.rainbowPosList.Add(pos);
        }
    }

    /// <summary>
    /// True means rainbows must not appear. That holds only in Normal or Editor mode below
    /// GameConfig.rainbowAppearLevel; every other mode always allows them.
    /// </summary>
    public bool JudgeRainbowIfNotAppear()
    {
        return (Config.mode == GameMode.NormalMode || Config.mode == GameMode.EditorMode) && this.levelVO.level < GameConfig.rainbowAppearLevel;
    }

    /// <summary>
    /// The first rate recorded for a position wins; later calls for the same key are ignored until
    /// UseRainbowAppearRateForPos clears the dictionary.
    /// </summary>
    public void AddPossibleRainbowDic(Vector2 pos,float appearRate)
    {
        if (!this.rainbowAppearRateForPos.ContainsKey(pos))
        {
            this.rainbowAppearRateForPos[pos] = appearRate;
        }
    }

    /// <summary>
    /// Rolls once per recorded position. For example, a rate of 0.3 and a roll of 0.25 queue the
    /// position, while a roll of 0.4 drops it. A rate of 1 always passes because Random.value never
    /// exceeds 1.
    /// </summary>
    public void UseRainbowAppearRateForPos()
    {
        foreach (var pair in this.rainbowAppearRateForPos)
        {
            float rate = UnityEngine.Random.value;
            if (rate <= pair.Value)
            {
                this.AddRainbowPosList(pair.Key);
            }
        }

        // Clearing after the loop means each recorded position gets exactly one roll;
        // AddRainbowPosList can still drop a winner because of the level rule.
        this.rainbowAppearRateForPos.Clear();
    }

    /// <summary>
    /// Walks the whole xNum by yNum grid, so allChess must be fully populated for both dimensions.
    /// </summary>
    public void HideAllStaticLights()
    {
        for (int i = 0; i < this.xNum; i++)
        {
            for (int j = 0; j < this.yNum; j++)
            {
                this.allChess[i][j].HideLightStaticAnim();
            }
        }
    }

    /// <summary>
    /// Accumulates into the static instance's addMoney rather than this board's field, and the HUD
    /// receives the running total, not the increment.
    /// </summary>
    public void AddMoney(Vector3 pos, int count)
    {
        ChessBoard.Instance.addMoney = ChessBoard.Instance.addMoney + count;
        GameHUDView.uInstance.UpdateGold(pos, ChessBoard.Instance.addMoney);
    }

	/// <summary>
	/// Records one move per position of every sub-result in the shape, each heading toward
	/// sr.center. Pairs equal under MoveInfoComparer are kept once, so overlapping arms do not
	/// double an effect.
	/// </summary>
	public void PreBomb(ShapeJudgeResult sr)
    {
        foreach(var aloneResult in sr.resultList)
        {
            for (int i = 0; i < aloneResult.posList.Count; i++)
            {
                var mInfo = new MoveInfo(aloneResult.posList[i], sr.center);
                if (!this.existPreBombList.Contains(mInfo, MoveInfoComparer.instance))
                {
                    this.existPreBombList.Add(mInfo);
                }
            }
            
        }
    }

    /// <summary>
    /// Plays and then discards every recorded pre-bomb move. Moves that start on a suck centre are
    /// skipped.
    /// </summary>
    private void UsePreBomb()
    {
		for(int i = 0;i < this.existPreBombList.Count; i++) {
			if(IsSuckCenter(GetChess(this.existPreBombList[i].fromPos))) {
				continue;
			}
            MoveInfo mi = this.existPreBombList[i];
            bool ifCopy = false;
            // The scan covers all earlier entries, including skipped ones. The first entry for a
            // source position plays the piece's normal pre-bomb effect, and each later entry from
            // the same source with another target plays the white-ball copy instead.
            for (int ii = 0; ii < i; ii++)
            {
                if (this.existPreBombList[ii].fromPos == mi.fromPos)
                {
                    ifCopy = true;
                    break;
                }
            }
            if (ifCopy)
            {
                StartCoroutine(FxController.Instance.PlayWhiteBallCopy(mi.fromPos, mi.toPos));
            }
            else
            {
                GetChess(mi.fromPos).PlayNormalPreBombEffect(mi.toPos);
            }
		}
		// The list is cleared even for skipped entries, so pre-bomb moves never carry over to the
		// next call.
		this.existPreBombList.Clear ();
	}

    /// <summary>
    /// In battle or nano-boss play, the parity of moveStep picks the victim: for example, moveStep
    /// 4 hits player one and moveStep 5 hits player two. totalHurt and score grow by scoreNum in
    /// every mode.
    /// </summary>
    public void AddScore(Vector2 pos, int scoreNum)
    {
        if (this.ifBattleModeOrNanoBoss())
        {
            if ((this.moveStep) % 2 == 0)
            {
                this.playerOneHp -= scoreNum;

                // The HUD receives the world position of the piece at pos, the player number, the
                // damage and the remaining hp.
                GameHUDView.uInstance.LoseHp(this.GetChess(pos).transform.position, 1, scoreNum, this.playerOneHp);

            }
            else
            {
                this.playerTwoHp -= scoreNum;

                GameHUDView.uInstance.LoseHp(this.GetChess(pos).transform.position, 2, scoreNum, this.playerTwoHp);

            }
            
        }

        this.totalHurt = this.totalHurt + scoreNum;
        this.score = this.score + scoreNum;

    }

    /// <summary>
    /// True in battle mode, or in normal mode when the pass condition is the nano boss.
    /// </summary>
    public bool ifBattleModeOrNanoBoss()
    {
        return Config.mode == GameMode.BattleMode || (Config.mode == GameMode.NormalMode && this.cPassCondition == Condition.NANO_BOSS);
    }

    /// <summary>
    /// Fills bombTypeDic from scratch and then starts the chain. A normal tapped piece becomes a
    /// REACH_TARGET bomb when ifSpecial is set, or a CENTER bomb otherwise; any other piece goes
    /// through the rainbow rules. With no piece and an empty srList the dictionary stays empty, and
    /// GetBombRatioAndType leaves bombRatio and bombType as they were.
    /// </summary>
    public void DetectOneRunBomb(Chess bombChess = null, bool ifSpecial = false)
    {
        FxController.Instance.DestroyAllConnectAnim();
        this.bombTypeDic.Clear();
        if (bombChess != null)
        {
            if (Config.mode == GameMode.EditorMode)
            {
                // A tapped bomb is both the first and the last chosen position of the move.
                GetNextMoveProcedureEdit(bombChess.position, bombChess.position);
            }
            if (this.levelProcedure != null)
            {
                GetNextMoveProcedure(bombChess.position, bombChess.position);
            }

            if(GameConfig.JudgeIfNormalChess(bombChess.chessType))
			{
				if(ifSpecial)
				{
                    AddPairToBombTypeDic(BombType.REACH_TARGET, bombChess.position);
				}
                else
                {
                    AddPairToBombTypeDic(BombType.CENTER, bombChess.position);
                }
                
			}
            else
            {
                //爆彩虹的情况
                UseOneChessRainbowBomb(bombChess);
            }
        }

        else if (this.srList.Count > 0)
        {
            // Only the first shape result is tested for full screen; when it is one, every other
            // result in srList is ignored for this chain.
            if(this.srList[0].type == BombType.FULL_SCREEN)
            {
                AddPairToBombTypeDic(BombType.FULL_SCREEN, this.srList[0].center);
                
            }
            else
            {
                for(int i = 0; i < this.srList.Count; i++)
                {
                    AddPairToBombTypeDic(this.srList[i].type, this.srList[i].center);
                    if(this.srList[i].type == BombType.FOUR)
                    {
                        // A FOUR shape gets a second origin at the second cell of its first arm.
                        // InitFirstRunBomb later sends each of the two origins a different way.
                        AddPairToBombTypeDic(BombType.FOUR, this.srList[i].resultList[0].posList[1]);
                    }
                }
            }
        }
        GetBombRatioAndType();
        InitFirstRunBomb();

        // Started but not awaited; the chain continues on its own.
        StartCoroutine(this.CalEveryRunBomb(ifSpecial));
    }

    /// <summary>
    /// Game-over variant. It appends every rainbow on the board to the caller's list, treats all of
    /// them as REACH_TARGET bombs, and waits for the whole chain to finish.
    /// </summary>
    public IEnumerator DetectOneRunBomb(List<Vector2> gameOverBombList)
    {
        FxController.Instance.DestroyAllConnectAnim();
        this.bombTypeDic.Clear();
        for (int i = 0; i < this.xNum; i++)
        {
            for (int j = 0; j < this.yNum; j++)
            {
                if (this.allChess[i][j].chessType == ChessType.RAINBOW)
                {
                    gameOverBombList.Add(this.allChess[i][j].position);
                }
            }
        }
        // Assigning the list replaces any REACH_TARGET entries, though the dictionary was just
        // cleared.
        this.bombTypeDic[BombType.REACH_TARGET] = gameOverBombList;
        GetBombRatioAndType();
        InitFirstRunBomb();

        yield return StartCoroutine(this.CalEveryRunBomb(false));
    }

    /// <summary>
    /// A big-energy rainbow clears the full screen. A rainbow holding stored shape results replays
    /// them. Any other rainbow is a plain CENTER bomb.
    /// </summary>
    private void UseOneChessRainbowBomb(Chess bombChess)
    {
        if (IsBigChess(bombChess.energy))
        {
            AddPairToBombTypeDic(BombType.FULL_SCREEN, bombChess.position);
        }
        else if (bombChess.chessSrList.Count > 0)
        {
            for(int i = 0; i < bombChess.chessSrList.Count; i++)
            {
                var sr = bombChess.chessSrList[i];
                // The stored results are put back into srList because InitFirstRunBomb finds a
                // bomb's shape by searching srList by centre and type.
                this.srList.Add(sr);
                AddPairToBombTypeDic(sr.type, sr.center);
                if(sr.type == BombType.FOUR)
                {
                    AddPairToBombTypeDic(BombType.FOUR, sr.resultList[0].posList[1]);
                }
            }
            bombChess.UseRainbowSr();
        }
        else
        {
            AddPairToBombTypeDic(BombType.CENTER, bombChess.position);
        }
    }

    /// <summary>
    /// Creates the list on first use. Duplicate positions are kept, so one position can produce two
    /// bombs of the same type.
    /// </summary>
    private void AddPairToBombTypeDic(BombType type, Vector2 position)
    {
        if(!this.bombTypeDic.ContainsKey(type))
        {
            this.bombTypeDic[type] = new List<Vector2>();
        }
        this.bombTypeDic[type].Add(position);
    }

    /// <summary>
    /// Tests types in a fixed priority order, and the first one present sets both fields. For
    /// example, a dictionary holding FOUR and CENTER gives ratio 15 and type FOUR. REACH_TARGET
    /// alone gives -1.
    /// </summary>
    private void GetBombRatioAndType()
    {
        if(SetBombRatioAndType(BombType.FULL_SCREEN, 30))
        {
            return;
        }else if(SetBombRatioAndType(BombType.X_SHAPE, 25))
        {
            return;
        }else if(SetBombRatioAndType(BombType.T_SHAPE, 20))
        {
            return;
        }else if(SetBombRatioAndType(BombType.V_SHAPE, 20))
        {
            return;
        }else if(SetBombRatioAndType(BombType.FOUR, 15))
        {
            return;
        }else if(SetBombRatioAndType(BombType.BIG_DIR, 10))
        {
            return;
        }else if(SetBombRatioAndType(BombType.SMALL_DIR, 10))
        {
            return;
        }else if(SetBombRatioAndType(BombType.CENTER, 10))
        {
            return;
        }else if(SetBombRatioAndType(BombType.REACH_TARGET, -1))
        {
            return;
        }
    }

    /// <summary>
    /// Writes the fields only when the type is present, which is what lets GetBombRatioAndType stop
    /// at the first match.
    /// </summary>
    private bool SetBombRatioAndType(BombType type, float ratio)
    {
        if(this.bombTypeDic.ContainsKey(type))
        {
            bombRatio = ratio;
            bombType = type;
            return true;
        }
        return false;
    }

    private List<LayerBomb> GetDirBombs(LayerBomb center)
    {
        // Hurt grows with the bomb's place in the first layer: seq 3 adds 2 ×
        // GameConfig.seqExtraHurt to the type's extra hurt.
        center.hurt = (center.seq - 1) * GameConfig.seqExtraHurt + GetExtraHurt(center.type);
        // An unlimited-round bomb already reaches every ring, so no line bombs are built. Callers
        // must not use this null as a list; ProcessFirstLayerBombData only calls here when the
        // round is not -1.
        if (center.bombRound == -1)
        {
            return null;
        }
        List<LayerBomb> bombs = new List<LayerBomb>();
        for (int i = 0; i < center.smallDirs.Count; i++)
        {
            ChessDirection dir = (ChessDirection)center.smallDirs[i];
            List<Vector2> lpos = GetOneLineChess(center.pos, dir);
            // -1 means unlimited. Writing 10000 into smallDisList makes the min below fall back to
            // the line's real length, and the stored list keeps 10000 from then on.
            if (center.smallDisList[i]==-1)
            {
                center.smallDisList[i] = 10000;
            }
            // lineLen is the number of cells to walk, taking the smaller of the allowed distance and
            // the cells left before the board edge. For example, a distance of 3 on a 5-cell line
            // walks 3 cells.
            int lineLen = center.smallDisList[i] > lpos.Count ? lpos.Count : center.smallDisList[i];
            for (int j = 0; j < lineLen; j++)
            {
                Chess chess = GetChess(lpos[j]);
                // An obstructing tile ends the line. It is still hit, if it lies past the round
                // radius, and lineLen is shortened to its index so the affected length recorded
                // below stops there.
                if (chess.IfCanObstruct(center.sr))
                {
                    lineLen = j;
                    // Index j is distance j+1 from the centre, and cells within bombRound are
                    // covered by the ring bombs. For example, with bombRound 2 the cells at j 0
                    // and 1 are skipped, and the cell at j 2 is hit at time 3 × dirLightBombTime.
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                    break;
                }
                else
                {
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                }
            }
            // One affected length is stored per small direction, in the same order as smallDirs.
            center.smallDisAffectList.Add(lineLen);
        }
        for (int i = 0; i < center.bigDirs.Count; i++)
        {
            // Each big direction sweeps three parallel lines: one from the centre and two that
            // start one step away from it, toward GetNearbyDirection(dir, -2) and
            // GetNearbyDirection(dir, 2).
            ChessDirection dir = (ChessDirection)center.bigDirs[i];
            List<Vector2> lpos = GetOneLineChess(center.pos, dir);
            if (center.bigDisList[i] == -1)
            {
                center.bigDisList[i] = 10000;
            }
            int lineLen = center.bigDisList[i] > lpos.Count ? lpos.Count : center.bigDisList[i];
            for (int j = 0; j < lineLen; j++)
            {
                Chess chess = GetChess(lpos[j]);
                if (chess.IfCanObstruct(center.sr))
                {
                    lineLen = j;
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                    break;
                }
                else
                {
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                }
            }
            // bigDisAffectList[i] receives three lengths, in order: centre line, then the -2 side
            // line, then the +2 side line.
            center.bigDisAffectList[i].Add(lineLen);
            Vector2 pos = ChessBoardHelper.GetChessDirPos(center.pos, ChessDirectionHelper.GetNearbyDirection(dir, -2), 1);
            lpos = GetOneLineChess(pos, dir);
            // The side line is measured from its own starting neighbour, so its j counts cells
            // from there rather than from the centre.
            lineLen = (center.bigDisList[i] > lpos.Count || center.bigDisList[i] == -1) ? lpos.Count : center.bigDisList[i];
            for (int j = 0; j < lineLen; j++)
            {
                Chess chess = GetChess(lpos[j]);
                if (chess.IfCanObstruct(center.sr))
                {
                    lineLen = j;
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                    break;
                }
                else
                {
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                }
            }
            center.bigDisAffectList[i].Add(lineLen);
            pos = ChessBoardHelper.GetChessDirPos(center.pos, ChessDirectionHelper.GetNearbyDirection(dir, 2), 1);
            lpos = GetOneLineChess(pos, dir);
            lineLen = (center.bigDisList[i] > lpos.Count || center.bigDisList[i] == -1) ? lpos.Count : center.bigDisList[i];
            for (int j = 0; j < lineLen; j++)
            {
                Chess chess = GetChess(lpos[j]);
                if (chess.IfCanObstruct(center.sr))
                {
                    lineLen = j;
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                    break;
                }
                else
                {
                    if (j >= center.bombRound)
                    {
                        JudgeIfAddLayerBomb(center, chess, (j + 1) * GameConfig.dirLightBombTime, (j + 1) * GameConfig.dirLightBombTime, bombs);
                    }
                }
            }
            center.bigDisAffectList[i].Add(lineLen);
        }
        return bombs;
    }

    /// <summary>
    /// Groups bigDirs into runs of directions that are adjacent by GetNearbyDirection(dir, ±1) and
    /// returns each run as (start, end). A direction with neither neighbour in the list gives (dir,
    /// -1). A direction with both neighbours adds to full instead of ending a run.
    /// </summary>
    private List<Vector2> GetThreeLineOrFanRange(List<int> bigDirs)
    {
        List<Vector2> result = new List<Vector2>();
        int start = -1;
        int end = -1;
        int full = 0;
        for (int i = 0; i < bigDirs.Count; i++)
        {
            ChessDirection dir = (ChessDirection)bigDirs[i];
            int front = (int)ChessDirectionHelper.GetNearbyDirection(dir, -1);
            int next = (int)ChessDirectionHelper.GetNearbyDirection(dir, 1);
            bool hasFront = bigDirs.Contains(front);
            bool hasNext = bigDirs.Contains(next);
            if (hasFront && hasNext)
            {
                full++;
                continue;
            }
            if (hasNext)
            {
                start = bigDirs[i];
            }
            if (hasFront && start != -1)
            {
                end = bigDirs[i];
                result.Add(new Vector2(start, end));
                start = -1;
                end = -1;
            }
            if (!hasFront && !hasNext)
            {
                start = bigDirs[i];
                result.Add(new Vector2(start, end));
                start = -1;
                end = -1;
            }
        }
        // A run opened but not closed during the main pass is closed here, with its end set to the
        // first listed direction whose next neighbour is absent.
        if (start != -1 && end == -1)
        {
            for (int i = 0; i < bigDirs.Count; i++)
            {
                ChessDirection dir = (ChessDirection)bigDirs[i];
                int next = (int)ChessDirectionHelper.GetNearbyDirection(dir, 1);
                bool hasNext = bigDirs.Contains(next);
                if (hasNext)
                {
                    continue;
                }
                end = bigDirs[i];
                result.Add(new Vector2(start, end));
                break;
            }
        }
        // When six directions each have both neighbours, a (0, 5) range is added as well.
        if (full == 6)
        {
            result.Add(new Vector2(0, 5));
        }
        return result;
    }

    /// <summary>
    /// Builds rings 1 to roundNum, with ring i timed at i × dirLightBombTime. For example, round 3
    /// yields rings at 1, 2 and 3 times that step. An unlimited round of -1 becomes 100 rings.
    /// </summary>
    private List<LayerBomb> GetRoundBombs(int roundNum, LayerBomb center)
    {
        List<LayerBomb> lrbs = new List<LayerBomb>();
        if (roundNum == -1)
        {
            roundNum = 100;
        }
        for (int i = 1; i <= roundNum; i++)
        {
            float rt = i * GameConfig.dirLightBombTime;
            List<LayerBomb> temp = GetRoundBomb(i, center, rt, rt, true);
            for (int j = 0; j < temp.Count; j++)
            {
                lrbs.Add(temp[j]);
            }
        }
        return lrbs;
    }

    /// <summary>
    /// Turns every (type, position) entry of bombTypeDic into a first-layer LayerBomb attached to
    /// its piece. It then sets each bomb's order, score, ring radius and line directions. The shape
    /// result is looked up here, so srList must still hold the results that DetectOneRunBomb used.
    /// </summary>
    private void InitFirstRunBomb()
    {
        this.currentLayer.Clear();
		foreach (KeyValuePair<BombType, List<Vector2>> pair in this.bombTypeDic) 
		{
			for (int i = 0; i < pair.Value.Count; i++) 
			{
                ShapeJudgeResult sr = GetBombShapeJudgeResult(pair.Key, pair.Value[i]);
				LayerBomb bc = new LayerBomb (0, 0, 0, 0, 0, 0, this.GetChess(pair.Value[i]), pair.Value[i], pair.Value[i], pair.Key, null, sr);
                bc.chess.AddBombLayer(bc);
				this.currentLayer.Add (bc);
			}
		}


        // Sorts by ascending BombType value. List.Sort is not stable, so bombs of the same type
        // may come out in any order.
        this.currentLayer.Sort(delegate(LayerBomb left, LayerBomb right)
        {
            int lt = (int)left.type;
            int rt = (int)right.type;
            if (lt > rt)
            {
                return 1;
            }
            else if (lt == rt)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
        for (int i = 0; i < this.currentLayer.Count; i++)
        {
            var bomb = this.currentLayer[i];
            // seq is the 1-based position after sorting; it feeds CalBombScore here and the hurt
            // in GetDirBombs.
            bomb.seq = i + 1;
			// Rainbow bombs get fixed scores: REACH_TARGET gives 5000 for big energy and 1000
			// otherwise, and any other type gives 200. Other pieces score from their order,
			// bombRatio and energy.
			if(bomb.chess.chessType == ChessType.RAINBOW)
			{
                if (bomb.type == BombType.REACH_TARGET)
                {
                    if (IsBigChess(bomb.chess.energy))
                    {
                        bomb.score = 5000;
                    }else
                    {
                        bomb.score = 1000;
                    }
                }
                else
                {
                    bomb.score = 200;
                }
			}else
			{
                bomb.score = this.CalBombScore(i+1, this.bombRatio, this.currentLayer[i].chess.energy);
            }
            #region 根据炸的模式初始化数据
            // 小方向
            if (bomb.type == BombType.SMALL_DIR && bomb.sr != null)
            {
                var sr = bomb.sr;
                var bigChessNum = sr.bigChessNum;
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, bigChessNum, anger);
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, bigChessNum, anger);
                // An affect range of -1 makes the round unlimited; otherwise the two ranges add
                // up, so an initial 1 and affect 2 give 3. The distance passed to AddChessDir
                // follows the same -1 rule.
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, bigChessNum);
                // Direction bombs take their single direction from the shape's first sub-result.
                bomb.AddChessDir(_isBigDir, (int)sr.resultList[0].dir, (affectD == -1) ? -1 : (initD + affectD));
            }
            // 大方向
            else if (bomb.type == BombType.BIG_DIR && bomb.sr != null)
            {
                var sr = bomb.sr;
                var bigChessNum = sr.bigChessNum;
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, bigChessNum, anger);
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, bigChessNum, anger);
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, bigChessNum);
                bomb.AddChessDir(_isBigDir, (int)sr.resultList[0].dir, (affectD == -1) ? -1 : (initD + affectD));
            }
            // 一直暴走
            else if (bomb.type == BombType.SPECIAL_ONE)
            {
                // A round of 0 builds no rings, so ProcessFirstLayerBombData goes straight to line
                // bombs.
                bomb.bombRound = 0;
            }
            // 必须炸的目标
            else if (bomb.type == BombType.REACH_TARGET)
            {
                // Round 1 gets the special single-ring timing in ProcessFirstLayerBombData.
                bomb.bombRound = 1;
            }
            else if (bomb.type == BombType.CENTER)
            {
                // CENTER always asks for the range of one big piece and has no -1 check, so it
                // never becomes unlimited.
                int initR = this.bsAly.GetInitBombRange(BombType.CENTER);
                int affectR = this.bsAly.GetAffectBombRange(bomb.type, 1, anger);
                bomb.bombRound = initR + affectR;
            }
            // 彩虹全屏
			else if(bomb.type == BombType.FULL_SCREEN)
            {
				// A rainbow full-screen bomb is unlimited. A normal piece's full-screen bomb takes
				// its range from its shape, and without a shape it keeps the round the LayerBomb
				// constructor gave it.
				if(bomb.chess.chessType == ChessType.RAINBOW)
				{
					bomb.bombRound = -1;
				}else
				{
					ShapeJudgeResult sr = bomb.sr;
					if(sr != null)
					{
						var initR = this.bsAly.GetInitBombRange(bomb.type);
						var affectR = this.bsAly.GetAffectBombRange(bomb.type, sr.bigChessNum, anger);
						bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
					}
				}
            }
            // x型
            else if(bomb.type == BombType.X_SHAPE && bomb.sr != null)
            {
                var sr = bomb.sr;
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, sr.bigChessNum, anger);
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, sr.bigChessNum, anger);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, sr.bigChessNum);
				// Each arm adds GetNearbyDirection(dir, 3) with posIndex - 1 extra cells and dir
				// with pcount - 1 - posIndex extra cells, where pcount is the arm's last index.
				// For example, an arm of five cells (pcount 4) with posIndex 1 gives the first
				// direction the base distance and dir 2 extra cells.
				for(int k = 0; k < sr.resultList.Count; k++)
                {
				    var pcount = sr.resultList[k].posList.Count - 1;
                    var posIndex = sr.resultList[k].posIndex;
                    var extra = 0;
                    var dir = sr.resultList[k].dir;
                    if (posIndex == 1)
                    {
                         bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD));
                    }
                    else
                    {
                        extra = posIndex - 1;
                        bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD + extra));
                    }
                    if (posIndex == pcount - 1)
                    {
                        bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD));
                    }
                    else
                    {
                         extra = pcount - 1 - posIndex;
                        bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD + extra));
                    }
                }
            }
            // T型
            else if(bomb.type == BombType.T_SHAPE && bomb.sr != null)
            {
                var sr = bomb.sr;
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, sr.bigChessNum, anger);
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, sr.bigChessNum, anger);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, sr.bigChessNum);
				for(int k = 0; k < sr.resultList.Count; k++)
                {
				    var pcount = sr.resultList[k].posList.Count - 1;
                    var posIndex = sr.resultList[k].posIndex;
                    var extra = 0;
                    var dir = sr.resultList[k].dir;
                    // Non-corner arms follow the X-shape rule. A corner arm adds only one
                    // direction: dir when posIndex is 0, and GetNearbyDirection(dir, 3) otherwise.
                    if (!sr.resultList[k].ifConner)
                    {
                        if (posIndex == 1)
                        {
                            bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD));
                        }
                        else
                        {
                            extra = posIndex - 1;
                            bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD + extra));
                        }
                        if (posIndex == pcount - 1)
                        {
                            bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD));
                        }
                        else
                        {
                            extra = pcount - 1 - posIndex;
                            bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD + extra));
                        }
                    }
                    else
                    {
                        if (posIndex == 0)
                        {
                            extra = pcount - 1 - posIndex;
                            bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD + extra));
                        }
                        else
                        {
                            extra = posIndex - 1;
                            bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD + extra));
                        }
                    }
                }
            }
            // V型
            else if(bomb.type == BombType.V_SHAPE && bomb.sr != null)
            {
                var sr = bomb.sr;
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, sr.bigChessNum, anger);
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, sr.bigChessNum, anger);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, sr.bigChessNum);
				for(int k = 0; k < sr.resultList.Count; k++)
                {
				    var pcount = sr.resultList[k].posList.Count - 1;
                    var posIndex = sr.resultList[k].posIndex;
                    var extra = 0;
                    var dir = sr.resultList[k].dir;
                    // Every V arm is treated like a T corner arm, adding one direction per arm.
                    if (posIndex == 0)
                    {
                        extra = pcount - 1 - posIndex;
                        bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD + extra));
                    }
                    else
                    {
                        extra = posIndex - 1;
                        bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD + extra));
                    }
                }
            }
            else if(bomb.type == BombType.FOUR && bomb.sr != null)
            {
                var sr = bomb.sr;
				var dir = sr.resultList[0].dir;
                var initR = this.bsAly.GetInitBombRange(bomb.type);
                var affectR = this.bsAly.GetAffectBombRange(bomb.type, sr.bigChessNum, anger);
                bomb.bombRound = (affectR == -1 ? -1 : initR + affectR);
                var initD = this.bsAly.GetInitDistance(bomb.type);
                var affectD = this.bsAly.GetAffectDistance(bomb.type, sr.bigChessNum, anger);
                var _isBigDir = this.bsAly.IfBigDir(bomb.type, sr.bigChessNum);
                // The two FOUR origins that DetectOneRunBomb added split the work: the shape
                // centre fires along dir, and the second cell of the first arm fires along
                // GetNearbyDirection(dir, 3).
                if (sr.center == bomb.pos)
                {
                    bomb.AddChessDir(_isBigDir, (int)dir, (affectD == -1) ? -1 : (initD + affectD));
                }
                else if(sr.resultList[0].posList[1] == bomb.pos)
                {
                    bomb.AddChessDir(_isBigDir, (int)ChessDirectionHelper.GetNearbyDirection(dir, 3), (affectD == -1) ? -1 : (initD + affectD));
                }
            }
            
            #endregion
        }
    }


    /// <summary>
    /// Finds the shape result behind a bomb by centre and type. SMALL_DIR and BIG_DIR also require
    /// an unused result and mark it used, so two bombs at one centre take different results. Other
    /// shape types return the first match every time. FOUR also matches on the second cell of the
    /// first arm. Non-shape types return null.
    /// </summary>
    private ShapeJudgeResult GetBombShapeJudgeResult(BombType type, Vector2 pos)
    {
        ShapeJudgeResult sr = null;
        switch (type)
        {
            case BombType.SMALL_DIR:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type && !this.srList[i].ifUse)
                    {
                        sr = this.srList[i]; 
                        sr.ifUse = true;
                        break;
                    }
                }
                break;
            case BombType.BIG_DIR:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type && !this.srList[i].ifUse)
                    {
                        sr = this.srList[i];
                        sr.ifUse = true;
                        break;
                    }
                }
                break;
            case BombType.V_SHAPE:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type)
                    {
                        sr = this.srList[i];
                        break;
                    }
                }
                break;
            case BombType.T_SHAPE:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type)
                    {
                        sr = this.srList[i];
                        break;
                    }
                }
                break;
            case BombType.X_SHAPE:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type)
                    {
                        sr = this.srList[i];
                        break;
                    }
                }
                break;
            case BombType.FULL_SCREEN:
			{
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos && this.srList[i].type == type)
                    {
                        sr = this.srList[i];
                        break;
                    }
                }
            }
                break;
            case BombType.FOUR:
                for (int i = 0; i < this.srList.Count; i++)
                {
                    if (this.srList[i].center == pos || this.srList[i].resultList[0].posList[1] == pos)
                    {
                        if (this.srList[i].type == type)
                        {
                            sr = this.srList[i];
                            break;
                        }
                    }
                }
                break;
        }
        return sr;
    }

    //处理每消除一个爆炸的全局的数据
    private List<LayerBomb> ProcessFirstLayerBombData()
    {
        // Pops the first bomb of currentLayer and returns it with everything it hits directly. An
        // unlimited round returns rings only. Round 1 builds one ring with custom timing; a larger
        // round builds rings 1 to round; round 0 builds none. Every finite round then adds line
        // bombs.
        List<LayerBomb> allLayerBombs = new List<LayerBomb>();
        LayerBomb bc = this.currentLayer[0];
        this.currentLayer.RemoveAt(0);
        allLayerBombs.Add(bc);
        if (bc.bombRound == -1)
        {
            List<LayerBomb> roundBoms = GetRoundBombs(bc.bombRound, bc);
            for (int i = 0; i < roundBoms.Count; i++)
            {
                allLayerBombs.Add(roundBoms[i]);
            }
            return allLayerBombs;
        }
        else
        {
            if (bc.bombRound == 1)
            {
                // The single ring's first time is bc.time plus oneRunBombTime plus half of
                // oneRunBombOffsetTime, and its second time is bc.time plus singleBombTime.
                List<LayerBomb> roundBoms = GetRoundBomb(1, bc, bc.time + GameConfig.oneRunBombTime + GameConfig.oneRunBombOffsetTime / 2f, bc.time + GameConfig.singleBombTime, true);
                for (int i = 0; i < roundBoms.Count; i++)
                {
                    allLayerBombs.Add(roundBoms[i]);
                }
            }
            else if (bc.bombRound > 1)
            {
                List<LayerBomb> roundBoms = GetRoundBombs(bc.bombRound, bc);
                for (int i = 0; i < roundBoms.Count; i++)
                {
                    allLayerBombs.Add(roundBoms[i]);
                }
            }
            // bombRound is never -1 on this branch, so GetDirBombs returns a list here.
            List<LayerBomb> dirBoms = GetDirBombs(bc);
			for(int i = 0; i<dirBoms.Count; i++){
				allLayerBombs.Add(dirBoms[i]);
			}
        }
        return allLayerBombs;
    }

    /// <summary>
    /// Runs the chain layer by layer. Each run drains currentLayer; whatever nextLayer holds
    /// afterwards becomes the next run, and the loop ends when a run leaves nextLayer empty.
    /// </summary>
    private IEnumerator CalEveryRunBomb(bool ifSpecial = false)
    {
        if (ifSpecial)
        {
            // The special path overrides the first bomb's score with 2000. It indexes
            // currentLayer[0] before the count check below, so the first layer must not be empty.
            this.currentLayer[0].score = 2000;
        }
        if (this.currentLayer.Count > 0)
        {
            var currentSeqNum = 0;

            var runNum = 0;
            do
            {
                var currenRun = new List<List<LayerBomb>>();
                this.nextLayer.Clear();

                // A running total across runs: two bombs in run 0 and five in run 1 pass 2, then
                // 7, to CalNextLayerBombHurt.
                currentSeqNum += this.currentLayer.Count;

                while (this.currentLayer.Count > 0)
                {
                    // Only run 0 uses the first-layer expansion with rings and lines; later runs
                    // use ProcessLayerBombData.
                    if (runNum == 0)
                    {
                        var firstLayerBomb = this.ProcessFirstLayerBombData();
                        currenRun.Add(firstLayerBomb);
                    }
                    else
                    {
                        var oneLayerBomb = this.ProcessLayerBombData();
                        currenRun.Add(oneLayerBomb);
                    }


                }
                this.NextRunListSortByDis(); //将上一轮引发的爆炸动画排序
                this.CalNextLayerBombHurt(currentSeqNum);  //将上一轮引发的爆炸动画的伤害设置（为了基于上一轮的排序结果）
                for (int j = 0; j < this.nextLayer.Count; j++)
                {
                    this.currentLayer.Add(this.nextLayer[j]);
                }

                // Each run's animation is started without waiting and counted in completeRun.
                // Nothing in this method lowers that count, so it must be decremented elsewhere
                // for the wait below to end.
                StartCoroutine(AnimController.Instance.BombOneRun(currenRun,bombType,runNum));

                runNum++;
                this.completeRun++;
            } while (this.nextLayer.Count > 0);

            if (!ifSpecial)
            {
                // Polls every 0.1 s until all started runs report done, then resets the counter
                // before scoring the combo.
                while (this.completeRun > 0)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                this.completeRun = 0;

                //消除一次动画后判定combo算分
                ComboPocess();

                this.UseWaitToUseRandomTypeList();

                yield return new WaitForSeconds(GameConfig.bombEndWaitTime);
            }
            else
            {
                // The special path scores at once, without waiting for the animations and without
                // the end delay.
                ComboPocess();
				this.UseWaitToUseRandomTypeList();
            }


        }

        // Runs even when the first layer was empty. The board refills first, then ProcessSuck may
        // start a new suck and chain; only when nothing sucks does the monster move.
        if (!ifSpecial)
        {
            yield return StartCoroutine(AddToEmpty());

            bool isSucking = this.ProcessSuck();

            if (!isSucking)
            {
                yield return StartCoroutine(MonsterMoveJudge());
            }
        }

        
    }
} 
