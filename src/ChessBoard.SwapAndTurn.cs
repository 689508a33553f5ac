/*
 * Handles one player action from start to finish: picking new piece types, clicks and swaps, the
 * check that undoes a swap that made no match, the end-of-turn steps, the game-over checks, and
 * the search for bomb shapes and sucks. A click selects a piece, and a click on an adjacent piece
 * calls SwapChess, which locks the board and swaps the data of the two pieces. ChessMoveComplete
 * counts the finished piece moves: at two it starts JudgeSwapBack, which waits for the finger to
 * lift and then either accepts the move or swaps the pieces back, and at four it unlocks the
 * board. IsLocked, the two selected positions (-Vector2.one when nothing is selected),
 * completeMove, moveStep, srList and suckInfoList are shared by these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class ChessBoard : FLEventDispatcherMono
{
	/// <summary>
	/// An index of -1 picks a type at random, with a chance of a monster. Any other index reads the
	/// scripted type from moveProcedure.supplyRun and shifts it by typeOffset, wrapping on the list
	/// size; for example type 4, offset 3 and six types give (4+3)%6 = 1.
	/// </summary>
	public ChessType GetSupplyChessType(int index, Vector2 pos, bool isSuck = false)
	{
		ChessType tmpChessType = ChessType.NULL;
		if (index == -1)
		{
			int lowStep = GetMonsterLowStep();
			// A monster is only considered once the next step reaches the lowest pending monster
			// step, or when no monster is on the board.
			if (moveStep + 1 >= lowStep || currentExistMonster == 0)
			{
				// && binds tighter than ||, so this reads as (LevelMode and a BOSS condition) or
				// DeathMode.
				if (Config.mode == GameMode.LevelMode && cPassCondition == Condition.BOSS || Config.mode == GameMode.DeathMode)
				{
					// A lowStep of -1 is treated as having no monster to place.
					if (lowStep != -1)
					{
						if (isSuck)
						{
							tmpChessType = GetNextMonsterType(lowStep);
							// The monster count rises only when a monster is really placed, which
							// needs isSuck to be true.
							currentExistMonster++;
						}
					}
				}
			}

			if (tmpChessType == ChessType.NULL)
			{
				if (isSuck && Config.mode == GameMode.DeathMode)
				{
					// A suck in death mode takes an even pick from chessTypeList, skipping the
					// weighted randomMachine and adding no attachment.
					tmpChessType = chessTypeList[Random.Range(0, chessTypeList.Count)];
				}
				else
				{
					tmpChessType = randomMachine.RandomValue;

					if (GameConfig.JudgeIfNormalChess(tmpChessType))
					{
						// Attachments queued by AddDeathModeHard come first, one per call; only
						// when that queue is empty is the weighted attachment picker used.
						AttachmentType type = GetNextAttachmentType();
						if (type == AttachmentType.NONE)
						{
							type = attachRandomMachine.RandomValue;
						}

						// The attachment goes onto the Chess that is at pos right now.
						GetChess(pos).AddAttachItem(type, 1);
					}
				}
			}
		}
		else
		{	
			tmpChessType = (ChessType)((moveProcedure.supplyRun[supplyLayerNum][index].type + typeOffset) % chessTypeList.Count);
		}
		return tmpChessType;
	}

	/// <summary>
	/// Returns the hit points for a type: 50, 20 and 10 for the three boss sizes, and 1 for every
	/// other type.
	/// </summary>
	public int JudgeTypeHp(ChessType chessType)
	{
		switch (chessType)
		{
			case ChessType.BIG_BOSS:
				return 50;
			case ChessType.MIDDLE_BOSS:
				return 20;
			case ChessType.SMALL_BOSS:
				return 10;
			default:
				return 1;
		}
	}

	/// <summary>
	/// DetectBombInfo(true) rebuilds srList without finding rainbow positions or calling PreBomb.
	/// Each directional bomb shape that holds either swapped cell then gets an arrow whose length
	/// is its base distance plus its reach, where the reach also depends on bigChessNum and anger.
	/// </summary>
	public void JudgeArrowAnim(Vector2 fromPos, Vector2 toPos)
	{
		DetectBombInfo(true);
		for (int i = 0; i < srList.Count; i++)
		{
			if (srList[i].type == BombType.SMALL_DIR || srList[i].type == BombType.BIG_DIR)
			{
				if (srList[i].ContainOnePoint(fromPos) || srList[i].ContainOnePoint(toPos))
				{
					int initDis = bsAly.GetInitDistance(srList[i].type);
					int affectDis = bsAly.GetAffectDistance(srList[i].type, srList[i].bigChessNum, anger);
					FxController.Instance.PlayArrowAnim(srList[i].center, (int)srList[i].resultList[0].dir, initDis + affectDis);
				}
			}
		}
	}

	/// <summary>
	/// Returns false, and changes nothing, in editor edit mode, while the board is locked, or when
	/// either piece cannot be touched. Otherwise it starts the swap and returns true.
	/// </summary>
	public bool SwapChess(Vector2 fromPos, Vector2 toPos, bool ifAuto = false)
	{
		if (Config.mode == GameMode.EditorMode && isEdit)
		{
			return false;
		}

		if (IsLocked)
			return false;

		if (GetChess(fromPos).JudgeIfUntouchable() || GetChess(toPos).JudgeIfUntouchable())
		{
			SoundManager.Instance.PlayEffect(SoundType.NoMove);
			return false;
		}

		// Clearing comes first because it resets both selected positions to -Vector2.one; they are
		// filled in again just below.
		ClearChooseChess();

		firstChooseChessPos = fromPos;
		lastChooseChessPos = toPos;

		IsLocked = true;
		// The count starts at zero so that ChessMoveComplete sees this swap's two arrivals as
		// counts 1 and 2.
		completeMove = 0;

		SoundManager.Instance.PlayEffect(SoundType.Swap);

		SwapChessData(firstChooseChessPos, lastChooseChessPos);

		if (!ifAuto)
			JudgeArrowAnim(fromPos, toPos);
		else
			isFingerRelease = true;

		FxController.Instance.DestroyAllConnectAnim();

		return true;
	}

	/// <summary>
	/// Stops any pending JudgeSwapBack by its name before swapping the data back, so the undo
	/// cannot run twice. completeMove is not reset here.
	/// </summary>
	public bool SwapChessBack(Vector2 fromPos, Vector2 toPos)
	{
		if (IsLocked)
			return false;

		IsLocked = true;

		StopCoroutine("JudgeSwapBack");

		FxController.Instance.StopArrowAnim();

		SwapChessData(fromPos, toPos);

		return true;
	}

	public void ClickChess(FLEventBase e)
	{
		// The event must be a FingerEventType; with any other type, `as` yields null and reading
		// fromPos throws.
		Vector2 clickPos = (e as FingerEventType).fromPos;
		ClickChess(clickPos);
	}

	/// <summary>
	/// The checks run in a fixed order: editor cell, locked board (only the game-over bomb click is
	/// checked), prop use, untouchable piece, a swap with the adjacent selected piece, and last the
	/// rainbow, select or HP display.
	/// </summary>
	public void ClickChess(Vector2 clickPos)
	{
		if (JudgeIfEditChess(clickPos))
		{
			ClearChooseChess();
			return;
		}

		if (IsLocked)
		{
			JudgeIfClickGameOverBomb(clickPos);
			return;
		}

		if (JudgeIfUseProp(clickPos))
		{
			ClearChooseChess();
			return;
		}

		if (GetChess(clickPos).JudgeIfUntouchable())
		{
			if (GetChess(clickPos).chessType == ChessType.MONEY)
			{
				GameHUDView.uInstance.ShowMoneyInfo(GetChess(clickPos).transform.position);
			}
			else
			{
				SoundManager.Instance.PlayEffect(SoundType.NoMove);
			}
			ClearChooseChess();
			return;
		}

		// A distance of 1 means the clicked cell is next to the one already selected. Any other
		// click replaces the selection instead of swapping.
		if (firstChooseChessPos != -Vector2.one && ChessBoardHelper.GetTwoPointDistance(firstChooseChessPos, clickPos) == 1)
		{
			SwapChess(firstChooseChessPos, clickPos);
		}
		else
		{
			// A rainbow clicked on its own goes off at once and uses a move. The two guide cases
			// (level 12 at move 1, and level 11 at move 1 while guideStep2 is 0) skip this branch
			// and go on to the checks below.
			if (GetChess(clickPos).chessType == ChessType.RAINBOW && !(GameGuideController.isShow && Config.mode == GameMode.LevelMode && levelVO.level == 12 && moveStep == 1) && !(GameGuideController.isShow && Config.mode == GameMode.LevelMode && levelVO.level == 11 && moveStep == 1 && guideStep2 == 0))
			{
				// The move is counted and the board locked before DetectOneRunBomb runs, so the
				// chain it starts runs on a locked board.
				moveStep++;
				IsLocked = true;

				seeList.Clear();
				GameGuideController.Instance.HideTip();

				DetectOneRunBomb(GetChess(clickPos));

                ClearChooseChess();
			}
			else if (GameConfig.JudgeIfNormalChess(GetChess(clickPos).chessType))
			{
				SoundManager.Instance.PlayEffect(SoundType.ClickOne);

				GetChess(clickPos).PlayAnim(RoleAnimType.SHAKE);
				firstChooseChessPos = clickPos;
			}
			else
			{
				GetChess(clickPos).ShowHp();
			}
		}
	}

	public void ClearChooseChess()
	{
		firstChooseChessPos = -Vector2.one;
		lastChooseChessPos = -Vector2.one;

		// The -Vector2.one values passed here make the selection highlight go away.
		FxController.Instance.RefreshSelectedBg(firstChooseChessPos, lastChooseChessPos);
	}	

	/// <summary>
	/// Each element is copied through SuckInfo.Copy, so the new list holds its own SuckInfo objects
	/// rather than shared references.
	/// </summary>
	public List<SuckInfo> CopySuckInfoList(List<SuckInfo> orignal)
	{
		List<SuckInfo> theCopy = new List<SuckInfo>();
		for (int i = 0; i < orignal.Count; i++)
		{
			theCopy.Add(orignal[i].Copy());
		}

		return theCopy;
	}

	/// <summary>
	/// Counts how many times each cell is left empty this run, once for each move that starts there
	/// and once for each sucked piece there. A cell that is the start of two moves and is sucked
	/// once gets 3, which is passed to OneRunChessBeMoved.
	/// </summary>
	public void JudgeIfBoxSuck()
	{
		Dictionary<Vector2, int> destroyInfo = new Dictionary<Vector2, int>();
		for (int i = 0; i < moveList.Count; i++)
		{
			Vector2 fromPos = moveList[i].fromPos;
			if (destroyInfo.ContainsKey(fromPos))
			{
				destroyInfo[fromPos]++;
			}
			else
			{
				destroyInfo[fromPos] = 1;
			}
		}

		for (int i = 0; i < suckInfoList.Count; i++)
		{
			for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++)
			{
				Vector2 curPos = suckInfoList[i].suckChessList[j].position;
				if (destroyInfo.ContainsKey(curPos))
				{
					destroyInfo[curPos]++;
				}
				else
				{
					destroyInfo[curPos] = 1;
				}
			}
		}

		foreach (KeyValuePair<Vector2, int> item in destroyInfo)
		{
			OneRunChessBeMoved(item.Key, item.Value);
		}
	}

	/// <summary>
	/// Swaps only energy, hp, addTime and chessType between the two Chess objects; the other fields
	/// stay with each object.
	/// </summary>
	public void SwapChessData(Vector2 from, Vector2 to, bool ifMove = true)
	{
		Chess fromChess = GetChess(from);
		Chess toChess = GetChess(to);

		int tmpEnergy = toChess.energy;
		toChess.energy = fromChess.energy;
		fromChess.energy = tmpEnergy;

		int tmpHp = toChess.hp;
		toChess.hp = fromChess.hp;
		fromChess.hp = tmpHp;

		int tmpAddTime = toChess.addTime;
		toChess.addTime = fromChess.addTime;
		fromChess.addTime = tmpAddTime;

		ChessType tmpChessType = toChess.chessType;
		toChess.chessType = fromChess.chessType;
		fromChess.chessType = tmpChessType;

		if (ifMove)
		{
			// The highlighted pieces are reset before the pieces move.
			StopSee();
			// With ifMove, the two objects then animate toward each other's cells over
			// GameConfig.suckTime.
			fromChess.MoveToCell(to, GameConfig.suckTime);
			toChess.MoveToCell(from, GameConfig.suckTime);
		}
	}

	private void ChessMoveComplete(FLEventBase e)
	{
		ChessEventType ce = e as ChessEventType;

		// Moves are only counted during a swap: the board must be locked and a piece selected.
		// Once a swap is accepted the selection is cleared, so later arrivals are ignored.
		if (ce != null && IsLocked && firstChooseChessPos != -Vector2.one)
		{
			completeMove++;
			// Count 2 means both swapped pieces have arrived, and the match check can run.
			if (completeMove == 2)
			{
				StartCoroutine("JudgeSwapBack");
			}
			// Count 4 means both pieces have come back after a swap that made no match.
			if (completeMove == 4)
			{
				MoveBackComplete();
			}
		}
	}

	/// <summary>
	/// Ends a swap that was undone. isNetSucked makes the next OneRunEndAfterAddItem skip the
	/// bubble spread once, and the extra iceBreakNum puts off the death-mode ice spread by one
	/// turn.
	/// </summary>
	public void MoveBackComplete()
	{
		isNetSucked = true;
		iceBreakNum++;
		IsLocked = false;
	}

	IEnumerator JudgeSwapBack()
	{
		isLock = false;
		// Polls every 0.1 s until the finger lifts, so a swap is not judged while the player is
		// still dragging.
		while (!isFingerRelease)
		{
			yield return new WaitForSeconds(0.1f);
		}

		IsLocked = true;

		List<Chess> moveChessList = new List<Chess>();
		Chess firstChess = GetChess(firstChooseChessPos);
		Chess lastChess = GetChess(lastChooseChessPos);
		moveChessList.Add(firstChess);
		moveChessList.Add(lastChess);
		// ProcessSuck returns true when the swapped pieces start a match; then the move counts and
		// the selection is cleared.
		if (!ProcessSuck(moveChessList))
		{
			// When there is no match, the swap is still kept if a rainbow moved or free moves are
			// on. Only a rainbow move counts as a step and starts the monster move; a free move
			// just unlocks the board.
			bool ifMove = firstChess.JudgeRainbowIfMove() || lastChess.JudgeRainbowIfMove();

			if (ifFreeMove || ifMove)
			{
				ClearChooseChess();
				if (ifMove)
				{
					moveStep++;
					StartCoroutine(MonsterMoveJudge());
				}
				else
				{
					IsLocked = false;
				}
			}
			else
			{
				// Otherwise the data is swapped back with the board still locked. The two return
				// trips make completeMove 3 and 4, and MoveBackComplete then unlocks the board.
				SwapChessData(lastChooseChessPos, firstChooseChessPos);
			}
		}
		else
		{
			moveStep++;
			ClearChooseChess();
		}
	}

	bool IsEnd()
	{
		// The first loss of a round offers a continue dialog instead of ending; the board is not
		// unlocked until the player answers. chance is reset in ResetData.
		if (chance)
		{
			ViewHelp.GetView<GoOnGameView>().Show(IsGoingOnGame);
			chance = false;
			isLock = true;
			return true;
		}
		else
		{
			// The second time, the loss is sent with reason POSSIBLE_MOVE_IS_ZERO, whatever mode
			// ran out. Both branches return true.
			result = new ChessBoardEventType(ChessBoardEventType.MODE_LOSE, FailedReason.POSSIBLE_MOVE_IS_ZERO);
			DispatchResult();
			return true;
		}
	}

	/// <summary>
	/// Called by the continue dialog. Accepting gives three more moves or ten more seconds,
	/// depending on the mode, and unlocks the board; death mode gets nothing extra but is still
	/// unlocked. Refusing sends the loss.
	/// </summary>
	void IsGoingOnGame(bool isGoingOn)
	{
		if (isGoingOn)
		{
			switch (Config.mode)
			{
				case GameMode.LevelMode:
				// A level limited by moves gets three moves; a level limited by time gets ten
				// seconds and a restarted timer.
				if (LevelModeLimitIsMove())
				{
					extraStep += 3;
					moveStep = moveStep;
				}
				else
				{
					remainTime += 10;
					StartCoroutine("CalTime");
				}
				break;
				case GameMode.TimeMode:
				remainTime += 10;
				StartCoroutine("CalTime");
				break;
				case GameMode.MoveMode:
				extraStep += 3;
				moveStep = moveStep;
				break;
				case GameMode.DeathMode:
				break;
			}
			IsLocked = false;
		}
		else
		{
			result = new ChessBoardEventType(ChessBoardEventType.MODE_LOSE, FailedReason.POSSIBLE_MOVE_IS_ZERO);
			DispatchResult();
		}
	}

	/// <summary>
	/// Returns true when the game ended, or when a board with no possible move was recoloured.
	/// Level mode with the NANO_BOSS condition skips the first branch and is judged by the later
	/// ones.
	/// </summary>
	bool JudgeIfEnd()
	{
		if (Config.mode == GameMode.LevelMode && cPassCondition != Condition.NANO_BOSS)
		{
			return IsLevelModeEnd();
		}
		else if (Config.mode == GameMode.DeathMode)
		{
			// In death mode a stuck board only ends the game after move 5; up to move 5 the pieces
			// are recoloured so a move becomes possible.
			if (currentPossibleMove == 0 && moveStep > 5)
			{
				return IsEnd();
			}
			else if (moveStep <= 5 && currentPossibleMove == 0)
			{
				ChangeChessColorToMoveable();
				return true;
			}
		}
		else if (Config.mode == GameMode.TimeMode)
		{
			if (remainTime <= 0)
			{
				return IsEnd();
			}
			else if (currentPossibleMove == 0)
			{
				ChangeChessColorToMoveable();
				return true;
			}
		}
		else if (Config.mode == GameMode.MoveMode)
		{
			// Move mode ends once moveStep reaches the base limit plus the bonus moves; with a
			// limit of 20 and extraStep 3, the end comes at move 23.
			if (moveStep >= GameConfig.moveModeNeedStep + extraStep)
			{
				return IsEnd();
			}
			else if (currentPossibleMove == 0)
			{
				ChangeChessColorToMoveable();
				return true;
			}
		}
		else if (ifBattleModeOrNanoBoss())
		{
			// Player one is checked first, so if both HP values reach zero together the result is
			// a SELF loss.
			if (playerOneHp <= 0)
			{
				result = new ChessBoardEventType(ChessBoardEventType.MODE_LOSE, (int)LoseType.SELF);
				DispatchResult();
				return true;
			}
			else if (playerTwoHp <= 0)
			{
				result = new ChessBoardEventType(ChessBoardEventType.MODE_LOSE, (int)LoseType.BOSS);
				DispatchResult();
				return true;
			}
			else if (currentPossibleMove == 0)
			{
				ChangeChessColorToMoveable();
				// This branch recolours the board but returns false, unlike the other modes.
				return false;
			}
		}

		return false;
	}

	void DispatchResult()
	{
		DispatchEvent(result);
	}

	void RefreshSeeList()
	{
		seeList.Clear();

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				// Keeps the big normal pieces with at least two entries in conInfoList; StopSee
				// later resets their pictures.
				if (GameConfig.JudgeIfNormalChess(allChess[i][j].chessType) && IsBigChess(allChess[i][j].energy) && allChess[i][j].conInfoList.Count >= 2)
				{
					seeList.Add(allChess[i][j]);
				}
			}
		}
	}

	void StopSee()
	{
		for (int i = 0; i < seeList.Count; i++)
		{
			seeList[i].RefreshPic(false);
		}

		seeList.Clear();
	}

	void UnLock()
	{
		// An odd moveStep is the second side's turn, so the AI plays a swap from
		// GetGameGuideSwapData; after the first move, moveStep 1 hands the turn to side 2.
		if (moveStep % 2 == 1)
		{
			SwapInfo gameGuideSwapInfo = GetGameGuideSwapData();
			StartCoroutine(StartAISwapData(gameGuideSwapInfo));
			GameHUDView.uInstance.SetTurn(2);
		}
		else
		{
			GameHUDView.uInstance.SetTurn(1);
		}

		if (Config.mode == GameMode.LevelMode)
		{
			JudgeIfShowGameGuide();
		}

		RefreshSeeList();

		if (Config.mode == GameMode.EditorMode)
		{
			// In the editor, a new move procedure is loaded when the current one has no next steps
			// and is not complete.
			if (editMove != null && editMove.nextStep.Count == 0 && !editMove.IsComplete())
			{
				SetMoveProcedure();
			}
		}
	}

	/// <summary>
	/// Collects every normal, attachment-free neighbour of each piece that has this attachment, and
	/// puts it on one of them chosen at random. A cell next to two such pieces is listed twice,
	/// which doubles its chance. Nothing happens when the list is empty.
	/// </summary>
	void AddAttachTypeByOneDis(AttachmentType type)
	{
		List<Vector2> tmpList = new List<Vector2>();
		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				if (allChess[i][j].IfContainAttachmentType(type))
				{
					for (int k = 0; k < allChess[i][j].aroundChessList.Count; k++)
					{
						if (GameConfig.JudgeIfNormalChess(allChess[i][j].aroundChessList[k].chessType)
							&& !allChess[i][j].aroundChessList[k].ifHasAttachment)
						{
							tmpList.Add(allChess[i][j].aroundChessList[k].position);
						}
					}
				}
			}
		}
		if (tmpList.Count > 0)
		{
			Vector2 toPos = tmpList[Random.Range(0, tmpList.Count)];
			GetChess(toPos).AddAttachItem(type, 1);
		}
	}

	void OneRunEnd()
	{
		OneRunEndAfterAddItem();

		if (currentPossibleMove == 0 && moveStep == 0)
		{
			// A board with no possible move before the first move is reset.
			ResetChessBoard();
		}

		if (Config.mode == GameMode.DeathMode && _score >= genBigBossTopScore)
		{
			// Every hardness step passed between the last threshold and the current score is
			// applied in order, and then the next threshold is set from the score.
			List<int> items = SingletonO<DeathModeHardnessAnalyser>.instance.GetNeedToJudgeScore(genBigBossTopScore, _score);
			for (int i = 0; i < items.Count; i++)
			{
				AddDeathModeHard(items[i]);
			}

			genBigBossTopScore = SingletonO<DeathModeHardnessAnalyser>.instance.GetNextScore(_score);
		}

		isMonsterMove = false;

		if (moveStep != 0 && totalHurt != 0)
		{
			// The damage is shown for side (moveStep % 2) + 1, so moveStep 3 shows it for side 2.
			GameHUDView.uInstance.LoseTotalHp((moveStep % 2) + 1, totalHurt);
		}
        Debug.Log("totalHurt : "+totalHurt);
		totalHurt = 0;
	}

	void OneRunEndAfterAddItem()
	{
		// Bubbles spread one cell each turn unless a swap was undone this turn; the isNetSucked
		// flag is used up here.
		if (!isNetSucked && moveStep > 0)
		{
			AddAttachTypeByOneDis(AttachmentType.BUBBLE);
		}
		else
		{
			isNetSucked = false;
		}
		if (Config.mode == GameMode.DeathMode && moveStep > 0)
		{
			// With iceBreakNum at 1, the first turn lowers it to 0 and the next turn spreads ice
			// and sets it back to 1, so ice spreads every other turn.
			if (iceBreakNum <= 0)
			{
				AddAttachTypeByOneDis(AttachmentType.ICE);
				iceBreakNum = 1;
			}
			else
			{
				iceBreakNum--;
			}
		}

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				// Every piece has its rainbow shape updated and its bomb layer cleared before the
				// possible moves are counted again.
				allChess[i][j].JudgeRainbowShape();
				allChess[i][j].ClearBombLayer();
			}
		}

		if (Config.mode == GameMode.LevelMode && levelVO.level > 20)
		{
			FxController.Instance.RefreshFog(xNum, yNum);
		}

		CalPossibleMove();
		// 이동할  수 있는 위치가 있으면 한번 표시해준다. 이동할  수 있는 위치가 없다면  Tip을 표시할 필요가 없다.
		if(possibleMoveList.Count > 0)
			ShowPossibleMoveTip();
	}

	public void AddDeathModeHard(int score)
	{
		// Sets the weights used for new piece types and attachments to those for this score step.
		randomMachine.SetCertain(SingletonO<DeathModeHardnessAnalyser>.instance.GetChessTypePossibility(score));
		attachRandomMachine.SetCertain(SingletonO<DeathModeHardnessAnalyser>.instance.GetAttachmentTypePossibility(score));

		// Loops over the boss types from SMALL_BOSS up to BIG_BOSS by enum value; each boss the
		// analyser asks for is scheduled two moves from now.
		for (int bossType = (int)ChessType.SMALL_BOSS; bossType <= (int)ChessType.BIG_BOSS; bossType++)
		{
			if (SingletonO<DeathModeHardnessAnalyser>.instance.IfGenBoss(score, bossType))
			{
				AddSpecilalGenBoss(moveStep + 2, (ChessType)bossType);
			}
		}

		int addAttachCount = SingletonO<DeathModeHardnessAnalyser>.instance.GetAttachConstCount(3, score);
		int addIceCount = SingletonO<DeathModeHardnessAnalyser>.instance.GetAttachConstCount(4, score);

		// The counts add onto what is already queued, and GetNextAttachmentType hands them out one
		// at a time.
		if (constHardnessItem.ContainsKey(AttachmentType.BUBBLE))
		{
			constHardnessItem[AttachmentType.BUBBLE] += addAttachCount;
		}
		else
		{
			constHardnessItem[AttachmentType.BUBBLE] = addAttachCount;
		}
		if (constHardnessItem.ContainsKey(AttachmentType.ICE))
		{
			constHardnessItem[AttachmentType.ICE] += addIceCount;
		}
		else
		{
			constHardnessItem[AttachmentType.ICE] = addIceCount;
		}
	}

	/// <summary>
	/// Returns the first attachment in the dictionary's enumeration order that has a positive
	/// count, and lowers that count by one. Returns NONE when none are left.
	/// </summary>
	public AttachmentType GetNextAttachmentType()
	{
		AttachmentType type = AttachmentType.NONE;
		foreach (var item in constHardnessItem)
		{
			if (item.Value > 0)
			{
				type = item.Key;
				break;
			}
		}

		if (type != AttachmentType.NONE)
		{
			constHardnessItem[type]--;
		}

		return type;
	}

	public void ResetHUD(StaticLevelVO levelVO)
	{
		GameHUDView.uInstance.ResetHUD(levelVO);
	}

	void ResetData()
	{
    	SoundManager.Instance.playBGM(SoundType.BgForGame);

		ResetHUD(levelVO);

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				allChess[i][j].DestroyAttachObjs();
				allChess[i][j].ClearBombLayer();
			}
		}

		score = 0;
		guideStep = -1;
		guideStep2 = -1;
		GameGuideController.Instance.clickCloseNum = 0;
		// chance is set again so the first loss of each game shows the continue dialog.
		chance = true;
		moveStep = 0;
		UseAnger();
		constHardnessItem.Clear();

		possibleMoveList.Clear();
		rainbowPosList.Clear();

		dicItemUsedNum.Clear();
		// The item use counts start at zero for keys 0 to 3.
		for (int i = 0; i < 4; i++)
		{
			dicItemUsedNum.Add(i, 0);
		}

		if (playerVO != null)
		{
			extraStep = playerVO.skillVO.extraStep;
			extraTime = playerVO.skillVO.extraTime;
		}

		if (Config.mode == GameMode.BattleMode)
		{
			playerOneHp = GameConfig.MaxHpForBattleMode;
			playerTwoHp = GameConfig.MaxHpForBattleMode;

			GameHUDView.uInstance.InitHp(playerOneHp, playerTwoHp);
		}
		else if (Config.mode == GameMode.LevelMode)
		{
			playerOneHp = SingletonO<NanoAiHardnessAnalyser>.instance.GetSelfHp(levelVO.level);
			playerTwoHp = SingletonO<NanoAiHardnessAnalyser>.instance.GetBossHp(levelVO.level);

			GameHUDView.uInstance.InitHp(playerOneHp, playerTwoHp);
		}

		bestCombo = 0;
		addMoney = 0;
		usePropNum = 0;

		moveTipTime = -1;
		iceBreakNum = 1;
		GameGuideController.Instance.HideTip();

		// A negative limitMove marks a timed level, and its size is the number of seconds;
		// limitMove -60 with 5 extra seconds gives remainTime 65.
		if (Config.mode == GameMode.LevelMode && levelVO.limitMove < 0)
		{
			remainTime = -levelVO.limitMove + extraTime;

			RestartCalTime();
		}
		if (Config.mode == GameMode.TimeMode)
		{
			remainTime = GameConfig.timeModeRemainTime + extraTime;
			RestartCalTime();
		}

        InitChessTypeList();
    	InitRandomMachine();

		JudgeIfManualProcedure();
		
		ResetBoardOffset();
	}

	/// <summary>
	/// Stops the old timer by name so only one CalTime runs. stopTime is set to true, so the new
	/// timer does not count down until ResumeGame clears it.
	/// </summary>
	public void RestartCalTime()
	{
		stopTime = true;
		StopCoroutine("CalTime");
		StartCoroutine("CalTime");
	}

	/// <summary>
	/// Destroys the piece objects, returns the block objects to the pool and stops both timers,
	/// then sets the board size to zero.
	/// </summary>
	public void ClearChessBoard()
	{
		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				allChess[i][j].DestroyAttachObjs();

				Destroy(allChess[i][j].gameObject);

				GameObjPool.instance.AddToPool(allBlock[i][j], "blockModel");
				GameObjPool.instance.AddToPool(allBlock2[i][j], "blockModel");
			}
		}

		for (int i = 0; i < edgeBlockList.Count; i++)
		{
			GameObjPool.instance.AddToPool(edgeBlockList[i], "blockModel");
		}

		StopCoroutine("CalMoveTime");
		StopCoroutine("CalTime");
		
		allChess.Clear();
		allBlock.Clear();
		edgeBlockList.Clear();

		xNum = 0;
		yNum = 0;
	}

	IEnumerator CalTime()
	{
		// Counts down one second at a time while the object is active; while stopTime is set,
		// seconds pass without being counted.
		while (remainTime > 0 && gameObject.activeSelf)
		{
			yield return new WaitForSeconds(1f);
			if (!stopTime)
			{
				remainTime--;
			}
		}

		if (!IsLocked)
		{
			IsLocked = false;
		}
	}

	public void PrintInfo()
	{
		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				Debug.Log("" + allChess[i][j].position + " " + allChess[i][j].isEmpty);
			}
		}
	}

	void InitChessBoardRatio()
	{
		FxController.Instance.InitScore(xNum * yNum);
		GameGuideController.Instance.InitGuideCover(); //initialize cover

		// For level editor, always use the default ratio
        if (Config.mode == GameMode.EditorMode) {
            // The editor sets the scale from the column count alone, taking nine columns as scale
            // 1.
            GameConfig.cameraRatio = GameConfig.chessBoardColumn / 9f;
        }
        else {
            // Adjust camera scale, chesspiece pos, and background size/pos to adjust for different screen resolution sizes.
            float tmpH = 0f;        // Top of the board area
            float tmpY = 0f;        // Bottom of the board area
            tk2dCamera cameraScript = Camera.main.gameObject.GetComponent<tk2dCamera>();
    
            // A normal background fits the board to the width: the scale is the screen width over
            // the 1536-unit design width, and the board is centred across it.
            if(!BackgroundController.isBig) {
                float topOfChessBoard = 0.8f;           // This is the top of our chessboard
                float screenBottomMargin = .14f;

                ResolutionInfo resInfo = DisplayMetrics.GetResolutionInfoBetweenRatio(BackgroundController.isBig, screenBottomMargin, topOfChessBoard);
    
                float tmpChessBoardHeight = BoardPosHelper.BOARD_HEIGHT * yNum + BoardPosHelper.HEIGHT_OFFSET;
                float tmpChessBoardWidth = BoardPosHelper.BOARD_WIDTH * (xNum - 1) + 264f;
                GameConfig.cameraRatio = resInfo.Width / 1536f;
                float designWidth = 1536f;
    
                transform.localPosition = new Vector3(resInfo.LeftBottomPos.x / GameConfig.cameraRatio - tmpChessBoardWidth / 2f + designWidth / 2f, resInfo.LeftBottomPos.y / GameConfig.cameraRatio, 0);
                resetPos = transform.localPosition;
                chessBoardWidth = tmpChessBoardWidth / 2f - designWidth / 2f;
    
                // tmpH is the top of the board on screen, scaled from the board's height-to-width
                // ratio.
                tmpH = resInfo.LeftBottomPos.y + resInfo.Width / tmpChessBoardWidth * tmpChessBoardHeight;
                tmpY = resInfo.LeftBottomPos.y;
            }
            else {
                float topOfChessBoard = 0.87f;        // This is the top of our chessboard
                float screenBottomMargin = 0.15f;
                float tmpChessBoardHeight = BoardPosHelper.BOARD_HEIGHT * yNum + BoardPosHelper.HEIGHT_OFFSET;
                float tmpChessBoardWidth = BoardPosHelper.BOARD_WIDTH * (xNum - 1) + 264f;
    
                ResolutionInfo resInfo = DisplayMetrics.GetResolutionInfoBetweenRatio(BackgroundController.isBig, screenBottomMargin, topOfChessBoard);
                
                // A big background fits the board to the height instead; the scale is the screen
                // height over the board height, and the width follows from the board's aspect
                // ratio.
                float tmpChessBoardWidth1 = resInfo.Height / (tmpChessBoardHeight / tmpChessBoardWidth);
                Debug.Log("Height and width : " + resInfo.Height + " " + tmpChessBoardWidth);
                GameConfig.cameraRatio = resInfo.Height / tmpChessBoardHeight;
                transform.localPosition = new Vector3((resInfo.Width - tmpChessBoardWidth1) / (2 * GameConfig.cameraRatio), resInfo.LeftBottomPos.y / GameConfig.cameraRatio, 0);
                resetPos = transform.localPosition;
    
                // chessBoardWidth is half the width that does not fit on screen; MoveBoard uses it
                // as its scroll limit.
                chessBoardWidth = (tmpChessBoardWidth1 - resInfo.Width) / (GameConfig.cameraRatio * 2);
                
                tmpH = resInfo.LeftBottomPos.y + resInfo.Height;
                Debug.Log(resInfo.LeftBottomPos.y + " " + tmpH);
                tmpY = resInfo.LeftBottomPos.y;
            }
            Debug.Log("GameConfig.cameraRatio : "+GameConfig.cameraRatio);
            // The camera's native size is the 1536x2048 design size divided by the scale; a scale
            // of 0.5 gives 3072x4096.
            cameraScript.nativeResolutionWidth = (int)(1536f / GameConfig.cameraRatio);
            cameraScript.nativeResolutionHeight = (int)(2048f / GameConfig.cameraRatio);
    
            BackgroundController.Instance.SetScale(transform.localPosition.x * GameConfig.cameraRatio, chessBoardWidth, tmpH, tmpY);
            BottomBackgroundController.Instance.SetBg();
    
            ResolutionInfo resInfo2 = DisplayMetrics.GetResolutionInfo(BackgroundController.isBig, 0f);
            UIController.Instance.transform.localPosition = new Vector3(resInfo2.LeftBottomPos.x, resInfo2.LeftBottomPos.y, 0);
            UIController.Instance.SetScale(GameConfig.cameraRatio);
        }

    }

	/// <summary>
	/// Each step moves the board 6 units, and the total offset is clamped to ±chessBoardWidth. With
	/// a limit of 40 and offset 38, a step of 1 gives 44, clamped to 40.
	/// </summary>
	public void MoveBoard(int tmpOffset)
	{
		// 스와이프 거리 6
		offset += tmpOffset * 6;

		if (offset > chessBoardWidth)
		{
			offset = chessBoardWidth;
		}

		if (offset < -chessBoardWidth)
		{
			offset = -chessBoardWidth;
		}

		transform.localPosition = resetPos + offset * Vector3.right;
		BackgroundController.Instance.MoveBoard(tmpOffset);
	}

	public void ResetBoardOffset()
	{
		transform.localPosition = resetPos;
		BackgroundController.Instance.ResetBoard();
		offset = 0;
	}

	int GetAddTime()
	{
		// This reads as TimeMode or (LevelMode and a timed level). probability is 0 to 99, so
		// addTimeProbability is used as a percentage.
		if (Config.mode == GameMode.TimeMode || Config.mode == GameMode.LevelMode && levelVO.limitMove < 0)
		{
			int probability = Random.Range(0, 100);
			if (probability < GameConfig.addTimeProbability)
			{
				return GameConfig.addTime;
			}
		}

		return 0;
	}

	public void AddRemainTime(int num)
	{
		// Time is only added while endMoveStep is -1 and time is left, so a timer that has already
		// run out is not brought back.
		if (endMoveStep == -1 && remainTime > 0)
		{
			remainTime = num + remainTime;
		}
	}

	public void PauseGame()
	{
		stopTime = true;
	}

	public void ResumeGame()
	{
		stopTime = false;
	}

	/// <summary>
	/// Rebuilds srList from scratch. With ifJudge set, rainbow detection and PreBomb are skipped,
	/// so the shapes are only looked at and nothing is set off.
	/// </summary>
	void DetectBombInfo(bool ifJudge = false)
	{
		srList.Clear();

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				allChess[i][j].ClearBombType();
			}
		}

		if (!ifJudge)
		{
			for (int i = 0; i < xNum; i++)
			{
				for (int j = 0; j < yNum; j++)
				{
					allChess[i][j].DetectRainbowPos();
				}
			}
			UseRainbowAppearRateForPos();
		}

		List<ShapeJudgeResult> otherTmpList = new List<ShapeJudgeResult>();

		// Bomb types are tried from FULL_SCREEN down to CENTER, and only those bsAly says were
		// learned. Types above BIG_DIR go straight into srList; the rest wait in otherTmpList.
		for (int p = (int)BombType.FULL_SCREEN; p >= (int)BombType.CENTER; p--)
		{
			if (bsAly.IfLearnedSkill((BombType)p))
			{
				for (int i = 0; i < xNum; i++)
				{
					for (int j = 0; j < yNum; j++)
					{
						List<ShapeJudgeResult> tmpList = allChess[i][j].ProcessType((BombType)p);

						for (int tt = 0; tt < tmpList.Count; tt++)
						{
							if (!ifJudge)
							{
								PreBomb(tmpList[tt]);
							}
							if (p > (int)BombType.BIG_DIR)
							{
								srList.Add(tmpList[tt]);
							}
							else
							{
								otherTmpList.Add(tmpList[tt]);
							}
						}
					}
				}
			}
		}

		for (int i = 0; i < otherTmpList.Count; i++)
		{
			bool ifContain = false;
			for (int j = 0; j < srList.Count; j++)
			{
				// A waiting shape is dropped when a kept shape of equal or higher type holds its
				// first and third cells. That rule does not apply to a CENTER against a
				// directional shape, or to two directional shapes of the same size facing
				// different ways.
				if (srList[j].ContainTwoPoint(otherTmpList[i].resultList[0].posList[0], otherTmpList[i].resultList[0].posList[2]) && srList[j].type >= otherTmpList[i].type)
				{
					bool isExcluded = (otherTmpList[i].type == BombType.CENTER && (srList[j].type == BombType.SMALL_DIR || srList[j].type == BombType.BIG_DIR))
						|| (srList[j].type == BombType.BIG_DIR && otherTmpList[i].type == BombType.BIG_DIR
							&& srList[j].resultList[0].dir != otherTmpList[i].resultList[0].dir)
						|| (srList[j].type == BombType.SMALL_DIR && otherTmpList[i].type == BombType.SMALL_DIR
							&& srList[j].resultList[0].dir != otherTmpList[i].resultList[0].dir);
					if (!isExcluded)
					{
						ifContain = true;
						break;
					}
				}
				// A CENTER with the same center as any kept shape is always dropped.
				if (otherTmpList[i].type == BombType.CENTER && srList[j].center == otherTmpList[i].center)
				{
					ifContain = true;
					break;
				}
			}

			if (!ifContain || srList.Count == 0)
			{
				// Shapes added here count as kept, so later waiting shapes are checked against
				// them as well.
				srList.Add(otherTmpList[i]);
			}
		}
	}

	void DetectBombAndSuckInfo(List<Chess> moveChessList = null)
	{
		// Bombs are found before sucks, so JudgeIfCouldSuck can remove suck directions whose cells
		// a bomb already uses.
		DetectBombInfo();

		for (int i = 0; i < srList.Count; i++)
		{
			ReachOneSkillBombTarget(srList[i].center, (int)srList[i].type);
			if (srList[i].type == BombType.SMALL_DIR || srList[i].type == BombType.BIG_DIR)
			{
				FxController.Instance.PlayBeSuckedEffect(srList[i].center, srList[i].resultList[0].dir);
			}
		}

		DetectSuckInfo(moveChessList);
		UsePreBomb();
	}

	void DetectSuckInfo(List<Chess> moveChessList, bool ifJudge = false)
	{
		suckInfoList.Clear();

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				// Runs ProcessType(BombType.NULL) on every piece before any suck is collected.
				allChess[i][j].ProcessType(BombType.NULL);
			}
		}

		if (moveChessList != null)
		{
			// The moved pieces are checked first and may be big; the board pass below checks only
			// pieces that are not big.
			for (int i = 0; i < moveChessList.Count; i++)
			{
				Chess tmpCh = moveChessList[i];

				if (tmpCh != null && tmpCh.IfCanSuck())
				{
					List<ChessDirection> tmpList = tmpCh.GetSuckDirsList(true);
					JudgeIfCouldSuck(tmpCh.position, tmpList);
					if (tmpList.Count > 0)
					{
						suckInfoList.Add(new SuckInfo(tmpCh, tmpList));
					}
				}
			}
		}

		for (int i = 0; i < xNum; i++)
		{
			for (int j = 0; j < yNum; j++)
			{
				if (!IsBigChess(allChess[i][j].energy) && allChess[i][j].IfCanSuck())
				{
					// This reads as (a list was given and the piece is not in it) or no list was
					// given, so no piece is counted twice.
					if (moveChessList != null && !moveChessList.Contains(allChess[i][j]) || moveChessList == null)
					{
						List<ChessDirection> tmpList = allChess[i][j].GetSuckDirsList(true);
						JudgeIfCouldSuck(allChess[i][j].position, tmpList);
						if (tmpList.Count > 0)
						{
							suckInfoList.Add(new SuckInfo(allChess[i][j], tmpList));
						}
					}
				}
			}
		}

		if (ifJudge)
		{
			// With ifJudge set, the move counts are reset and every sucked piece is marked not
			// empty.
			ResetMoveCount();
			for (int i = 0; i < suckInfoList.Count; i++)
			{
				for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++)
				{
					suckInfoList[i].suckChessList[j].isEmpty = false;
				}
			}
		}
	}

	/// <summary>
	/// dirList holds directions in pairs, so its length must be even. A pair is removed when one
	/// bomb shape holds both cells one step away in those two directions. Setting i back by 2 makes
	/// the loop check the pair that moves into that index next.
	/// </summary>
	void JudgeIfCouldSuck(Vector2 pos, List<ChessDirection> dirList)
	{
		for (int i = 0; i < dirList.Count; i += 2)
		{
			Vector2 p1 = Instance.GetDirChess(pos, dirList[i], 1);
			Vector2 p2 = Instance.GetDirChess(pos, dirList[i + 1], 1);

			for (int j = 0; j < srList.Count; j++)
			{
				if (srList[j].ContainTwoPoint(p1, p2))
				{
					dirList.RemoveAt(i);
					dirList.RemoveAt(i);
					i -= 2;
					break;
				}
			}
		}
	}
}
