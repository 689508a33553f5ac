/*
 * Lets the AI opponent pick moves and lets the player spend props on the board. JudgeOneSwapInfo
 * is run per trial move, reading srList and suckInfoList to append a SwapInfo to swapInfoList.
 * GetSwapData then uses per-level settings and a dice roll to choose a SwapType, and
 * GetNextSwapInfo searches that list for a matching candidate. The two UseProp overloads check the
 * per-level use limit, apply an item to a tapped piece or to the whole board, and count each
 * applied use in dicItemUsedNum and usePropNum. Board-changing props hold the lock while they act
 * and set IsLocked from ProcessSuck or at the end of their coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class ChessBoard
    : FLEventDispatcherMono
{
    /// <summary>
    /// Turns the board state left by a trial move into a SwapInfo. A non-empty srList marks the
    /// move as making a bomb, whose type is taken from the first entry and whose combo is measured.
    /// Otherwise suckNum records how many suck entries the move produced.
    /// </summary>
    public void JudgeOneSwapInfo(MoveInfo move)
    {
        SwapInfo swapInfo = new SwapInfo();
        swapInfo.from = move.fromPos;
        swapInfo.to = move.toPos;
        if (srList.Count > 0)
        {
            swapInfo.type = srList[0].type;
            swapInfo.ifBomb = true;
            swapInfo.suckNum = 0;
            // JudgeCombo clears the bomb layers of every piece after counting, so the trial leaves
            // no layers behind.
            swapInfo.combo = JudgeCombo();
        }
        else
        {
            swapInfo.type = BombType.NULL;
            swapInfo.ifBomb = false;
            swapInfo.suckNum = suckInfoList.Count;
            swapInfo.combo = 0;
        }
        // A rainbow click is a move whose from and to cells match and whose piece is a rainbow; a
        // rainbow swap is any move where some suck entry holds a rainbow piece.
        swapInfo.ifRainbowClick = move.fromPos == move.toPos && GetChess(move.fromPos).chessType == ChessType.RAINBOW;
        swapInfo.ifRainbowSwap = false;
        foreach (SuckInfo suckInfo in suckInfoList)
        {
            if (suckInfo.chess.chessType == ChessType.RAINBOW)
            {
                swapInfo.ifRainbowSwap = true;
                break;
            }
        }
        swapInfoList.Add(swapInfo);
    }

    public int JudgeCombo()
    {
        // Counts combos first, then wipes every piece's bomb layer across the xNum by yNum grid
        // before returning the count.
        int combo = DetectComboNumByAi();
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                allChess[i][j].ClearBombLayer();
            }
        }
        return combo;
    }

    public SwapInfo GetSwapData(int level)
    {
        // All three values come from the hardness analyser for this level; the probability is a
        // percentage checked against a roll of 1 to 100.
        int otherMoveTopType = SingletonO<NanoAiHardnessAnalyser>.instance.GetOtherMoveTopType(level);
        int mainMoveType = SingletonO<NanoAiHardnessAnalyser>.instance.GetMainMoveType(level);
        int mainMoveProbability = SingletonO<NanoAiHardnessAnalyser>.instance.GetMainMoveProbablity(level);
        // Range with int bounds excludes the upper bound, so the roll is 1 to 100. With a
        // probability of 30, rolls 1 to 30 try the main move type first.
        int randomValue = UnityEngine.Random.Range(1, 101);
        SwapInfo swapInfo = null;
        if (randomValue <= mainMoveProbability)
            swapInfo = GetNextSwapInfo((SwapType)mainMoveType);
        if (swapInfo == null)
        {
            // If the main type was skipped or found nothing, types are tried from otherMoveTopType
            // down to 1. Type 0 is never tried here, and null is returned when every search fails.
            for (int moveType = otherMoveTopType; moveType > 0; moveType--)
            {
                swapInfo = GetNextSwapInfo((SwapType)moveType);
                if (swapInfo != null)
                    break;
            }
        }
        return swapInfo;
    }

    /// <summary>
    /// Most cases return the first candidate matching the requested kind, while the bomb and combo
    /// kinds scan the whole list for an extreme. NORMAL is the only case that falls back to a
    /// random entry; every other case may return null.
    /// </summary>
    public SwapInfo GetNextSwapInfo(SwapType type)
    {
        SwapInfo result = null;
        switch (type)
        {
            case SwapType.NORMAL:
                foreach (SwapInfo info in swapInfoList)
                {
                    // Prefers a non-bomb move with exactly one suck entry; DOUBLE below wants more
                    // than one.
                    if (!info.ifBomb && info.suckNum == 1)
                    {
                        result = info;
                        break;
                    }
                }
                if (result == null)
                    result = swapInfoList[UnityEngine.Random.Range(0, swapInfoList.Count)];
                break;
            case SwapType.DOUBLE:
                foreach (SwapInfo info in swapInfoList)
                {
                    if (!info.ifBomb && info.suckNum > 1)
                    {
                        result = info;
                        break;
                    }
                }
                break;
            case SwapType.RAINBOW_SWAP:
                foreach (SwapInfo info in swapInfoList)
                {
                    if (info.ifRainbowSwap)
                    {
                        result = info;
                        break;
                    }
                }
                break;
            case SwapType.RAINBOW_CLICK:
                foreach (SwapInfo info in swapInfoList)
                {
                    if (info.ifRainbowClick)
                    {
                        result = info;
                        break;
                    }
                }
                break;
            case SwapType.NORMAL_BOMB:
                {
                    // Keeps the bomb with the lowest type value. The strict comparison keeps the
                    // earlier entry on ties, and a type of 100 or more is never picked.
                    int minType = 100;
                    foreach (SwapInfo info in swapInfoList)
                    {
                        if (info.ifBomb && (int)info.type < minType)
                        {
                            minType = (int)info.type;
                            result = info;
                        }
                    }
                    break;
                }
            case SwapType.ADVANCED_BOMB:
                {
                    // Same scan for the highest type value; starting at -1 admits type 0.
                    int maxType = -1;
                    foreach (SwapInfo info in swapInfoList)
                    {
                        if (info.ifBomb && (int)info.type > maxType)
                        {
                            maxType = (int)info.type;
                            result = info;
                        }
                    }
                    break;
                }
            case SwapType.BEST_COMBO:
                {
                    // Best combo among bomb moves only. A combo of 0 still beats the -1 start, so
                    // any bomb move qualifies.
                    int maxCombo = -1;
                    foreach (SwapInfo info in swapInfoList)
                    {
                        if (info.ifBomb && info.combo > maxCombo)
                        {
                            maxCombo = info.combo;
                            result = info;
                        }
                    }
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Applies a piece-targeted item. Nothing happens while the game guide is showing, and an item
    /// already used levelMaxItemNum times this level shows a notice and clears the selection
    /// instead.
    /// </summary>
    public void UseProp(int itemId, Chess chess)
    {
        if (GameGuideController.isShow)
            return;
        Debug.Log("itemId :" + itemId);
        if (dicItemUsedNum[itemId] >= GameConfig.levelMaxItemNum)
        {
            ViewHelp.GetView<GameIntroView>().Show(StringHelper.gameStrings[6], new Vector3(0f, 0f, 0f));
            GameHUDView.uInstance.ClearSelectedItem();
            return;
        }
        bool used = false;
        // isLock is raised before the switch; the refusing branches of items 1 and 0 lower it
        // again.
        isLock = true;
        switch (itemId)
        {
            // Item 1 checks in order for a block or moving block, an ice attachment, or a random
            // box. Blocks and boxes go through coroutines that refill the board before
            // ProcessSuck, while ice is hit with hurt -1 and ProcessSuck runs at once.
            case 1:
                if (chess.chessType == ChessType.BLOCK || chess.chessType == ChessType.MOVE_BLOCK)
                {
                    StartCoroutine(BreakBlock(chess));
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                    GameHUDView.uInstance.ClearSelectedItem();
                }
                else if (chess.IfContainAttachmentType(AttachmentType.ICE))
                {
                    BreakItem(chess, -1, 200);
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                    GameHUDView.uInstance.ClearSelectedItem();
                    IsLocked = ProcessSuck(null);
                }
                else if (chess.IfContainAttachmentType(AttachmentType.RANDOM_BOX))
                {
                    StartCoroutine(BreakRandomBox(chess));
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                    GameHUDView.uInstance.ClearSelectedItem();
                }
                else
                {
                    isLock = false;
                }
                break;
            // Item 0 charges a plain piece that has no chess box, ice or random box attached.
            case 0:
                if (GameConfig.JudgeIfNormalChess(chess.chessType)
                    && !chess.IfContainAttachmentType(AttachmentType.CHESS_BOX)
                    && !chess.IfContainAttachmentType(AttachmentType.ICE)
                    && !chess.IfContainAttachmentType(AttachmentType.RANDOM_BOX))
                {
                    StrongerChess(chess);
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                    GameHUDView.uInstance.ClearSelectedItem();
                }
                else
                {
                    isLock = false;
                }
                break;
            // Item 3 recolours a plain piece to the colour chosen on the change-colour panel. It
            // refuses a piece already of that colour, an unset choice, or a piece with any of the
            // five listed attachments. The selection is cleared and ProcessSuck runs whether or
            // not the recolour happened.
            case 3:
                ChessType targetType = ChangeColorPanelCtrl.Instance.chessType;
                if (GameConfig.JudgeIfNormalChess(chess.chessType)
                    && chess.chessType != targetType
                    && targetType != ChessType.NULL
                    && !chess.IfContainAttachmentType(AttachmentType.BUBBLE)
                    && !chess.IfContainAttachmentType(AttachmentType.NET)
                    && !chess.IfContainAttachmentType(AttachmentType.CHESS_BOX)
                    && !chess.IfContainAttachmentType(AttachmentType.ICE)
                    && !chess.IfContainAttachmentType(AttachmentType.RANDOM_BOX))
                {
                    chess.RefreshType(targetType);
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                }
                GameHUDView.uInstance.ClearSelectedItem();
                IsLocked = ProcessSuck(null);
                break;
        }
        // Only an applied item counts toward the per-level limit and toward the total usePropNum.
        if (used)
        {
            dicItemUsedNum[itemId]++;
            usePropNum++;
        }
    }

    /// <summary>
    /// Applies a board-wide item with the same guide and limit checks, but without clearing the
    /// selection. Item 2 reshuffles only when the board is unlocked, and item 4 adds 8 to
    /// remainTime. Other ids change nothing and are not counted.
    /// </summary>
    public void UseProp(int itemId)
    {
        if (GameGuideController.isShow)
            return;
        if (dicItemUsedNum[itemId] >= GameConfig.levelMaxItemNum)
        {
            ViewHelp.GetView<GameIntroView>().Show(StringHelper.gameStrings[6], new Vector3(0f, 0f, 0f));
            return;
        }
        bool used = false;
        switch (itemId)
        {
            case 2:
                if (!IsLocked)
                {
                    StartCoroutine(RefreshLayout());
                    SingletonO<UserModel>.instance.UseItem(itemId);
                    used = true;
                }
                break;
            case 4:
                remainTime += 8;
                used = true;
                SingletonO<UserModel>.instance.UseItem(itemId);
                break;
        }
        if (used)
        {
            dicItemUsedNum[itemId]++;
            usePropNum++;
        }
    }

    /// <summary>
    /// Hits the block with hurt 1, waits 0.6 s, refills emptied cells through AddToEmpty, and only
    /// then lets ProcessSuck look for matches.
    /// </summary>
    private IEnumerator BreakBlock(Chess chess)
    {
        BreakItem(chess, 1, 200);
        yield return new WaitForSeconds(0.6f);
        yield return StartCoroutine(AddToEmpty(false));
        IsLocked = ProcessSuck(null);
    }

    /// <summary>
    /// Same sequence as BreakBlock but with hurt -1. UseWaitToUseRandomTypeList is called right
    /// after the hit, before the wait.
    /// </summary>
    private IEnumerator BreakRandomBox(Chess chess)
    {
        BreakItem(chess, -1, 200);
        UseWaitToUseRandomTypeList();
        yield return new WaitForSeconds(0.6f);
        yield return StartCoroutine(AddToEmpty(false));
        IsLocked = ProcessSuck(null);
    }

    /// <summary>
    /// Builds a SPECIAL_ONE bomb layer whose start and end are both the piece's own cell, then adds
    /// it to the piece and plays it.
    /// </summary>
    private void BreakItem(Chess chess, int hurt, int score = 200)
    {
        LayerBomb layerBomb = new LayerBomb(0, 0f, 0, hurt, score, 0, chess, chess.position, chess.position, BombType.SPECIAL_ONE, null, null);
        chess.AddBombLayer(layerBomb);
        chess.PlayChessBomb(layerBomb);
    }

    /// <summary>
    /// Adds 2 energy per use. At 5 or more the piece runs DetectOneRunBomb; otherwise the board is
    /// unlocked. For example, energy 3 becomes 5 and bombs, while energy 0 becomes 2 and only
    /// unlocks.
    /// </summary>
    private void StrongerChess(Chess chess)
    {
        chess.energy += 2;
        chess.RefreshType(ChessType.NULL);
        if (chess.energy >= 5)
            DetectOneRunBomb(chess, false);
        else
            IsLocked = false;
    }

    /// <summary>
    /// Reshuffles the board. Every cell is reset to non-empty with 1 hp, and plain pieces without a
    /// random box, chess box or ice get a random type from chessTypeList and are flagged ifRefresh.
    /// </summary>
    private IEnumerator RefreshLayout()
    {
        isLock = true;
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                Chess chess = allChess[i][j];
                chess.isEmpty = false;
                chess.hp = 1;
                if (GameConfig.JudgeIfNormalChess(chess.chessType)
                    && !chess.IfContainAttachmentType(AttachmentType.RANDOM_BOX)
                    && !chess.IfContainAttachmentType(AttachmentType.CHESS_BOX)
                    && !chess.IfContainAttachmentType(AttachmentType.ICE))
                {
                    chess.chessType = chessTypeList[UnityEngine.Random.Range(0, chessTypeList.Count)];
                    chess.ifRefresh = true;
                }
            }
        }
        // When isNoSuck is set, ChangeLayout(2, ...) is applied after the reroll and before the
        // animation.
        if (isNoSuck)
            ChangeLayout(2, null, false);

        // Flagged pieces play the jump animation one diagonal layer at a time from the top-left,
        // 0.2 s apart, and their flag is cleared. The board unlocks after the last layer.
        List<List<Vector2>> leftTopToRightBottomList = GetLeftTopToRightBottomLayerList();
        foreach (List<Vector2> layer in leftTopToRightBottomList)
        {
            foreach (Vector2 pos in layer)
            {
                Chess chess = GetChess(pos);
                if (chess.ifRefresh)
                {
                    chess.PlayAnim(RoleAnimType.JUMP, -1, ChessType.NULL);
                    chess.ifRefresh = false;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        IsLocked = false;
    }

    /// <summary>
    /// Returns true whenever an item is selected (-1 means none), even if UseProp then refuses it.
    /// </summary>
    private bool JudgeIfUseProp(Vector2 clickPos)
    {
        if (GameHUDView.uInstance.selectedItemId == -1)
            return false;
        UseProp(GameHUDView.uInstance.selectedItemId, GetChess(clickPos));
        return true;
    }

    /// <summary>
    /// Orders bomb layers by descending type. A smaller left type returns 1, so types 2 and 5 sort
    /// as 5 then 2.
    /// </summary>
    private static int CompareLayerBombType(LayerBomb left, LayerBomb right)
    {
        int leftType = (int)left.type;
        int rightType = (int)right.type;
        if (leftType < rightType)
            return 1;
        if (leftType == rightType)
            return 0;
        return -1;
    }
}

/// <summary>
/// Win and lose event for the board. Each constructor fills only its own field: reason is set only
/// by the reason overload, and winPlayer only by the int overload.
/// </summary>
public class ChessBoardEventType : FLEventBase
{
    public static readonly string MODE_WIN = "MODE_WIN";
    public static readonly string MODE_LOSE = "MODE_LOSE";

    public FailedReason reason;
    public int winPlayer;
    public ChessBoardEventType(string type, FailedReason reason)
        : base(type)
    {
        this.reason = reason;
    }
    public ChessBoardEventType(string type, int winNum)
        : base(type)
    {
        this.winPlayer = winNum;
    }
    public ChessBoardEventType(string type)
        : base(type)
    {
    }
}

/// <summary>
/// Outcome of one candidate move, recorded by JudgeOneSwapInfo and searched by GetNextSwapInfo;
/// ToString lists every field for logging.
/// </summary>
public class SwapInfo
{
    public Vector2 from;
    public Vector2 to;
    public bool ifBomb;
    public BombType type;
    public int combo;
    public int suckNum;
    public bool ifRainbowClick;
    public bool ifRainbowSwap;

    public SwapInfo()
    {

    }

    public override string ToString()
    {
        return "###################SwapInfo: from: " + from + " to :" + to + " ifBomb :" + ifBomb + " type: " + type + " Combo : " + combo + " suckNum : " + suckNum + " ifRainbowCLick : " + ifRainbowClick + " ifRainbowSwap : " + ifRainbowSwap;
    }
}
