/*
 * Builds and runs a board of pieces in columns, where odd columns are shifted by half a cell, so
 * each cell has six neighbours. InitChessBoard sets the grid size for the game mode. It then takes
 * pooled piece objects and two ground sprites per cell, wires them together, fills in the starting
 * layout and, after a short delay, runs ProcessSuck, whose result becomes the lock state. During a
 * suck, CalSuckMoveList turns suck directions into one-cell moves, ProcessMoveData shifts piece
 * data along those moves, and AddToEmpty refills the cells left empty from scripted supply layers
 * or random types. Setting moveStep, score or remainTime pushes the new value to the HUD at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class ChessBoard : FLEventDispatcherMono {
    /// <summary>
    /// When true, a random starting layout is rerolled by ChangeLayout(2, ...) so that no cell
    /// begins with two or more connections.
    /// </summary>
    private bool isNoSuck = true;
    private int xNum;
    private int yNum;
    private int completeMove; //已经完成移动的步数
    private int genBigBossTopScore;

    /// <summary>
    /// -Vector2.one marks "no cell"; the same value is what GetDirChess yields for a position off
    /// the board, as CalSuckMoveList checks.
    /// </summary>
    private Vector2 lastChooseChessPos = -Vector2.one;
    private Vector2 firstChooseChessPos = -Vector2.one;

    /// <summary>
    /// Holds only the cells refilled by the latest AddToEmpty call; it is cleared at the start of
    /// that call and then used for the layout reroll and the spawn animation.
    /// </summary>
    public List<Vector2> emptyList = new List<Vector2>();
    private List<ShapeJudgeResult> srList = new List<ShapeJudgeResult>();
    private List<SuckInfo> suckInfoList = new List<SuckInfo>();
    private List<Vector2> rainbowPosList = new List<Vector2>();

    /// <summary>
    /// Indexed [x][y]: xNum column lists, each holding yNum pieces; allBlock and allBlock2 have the
    /// same shape and give each cell its two ground sprites.
    /// </summary>
    private List<List<Chess>> allChess = new List<List<Chess>>();
    private List<List<GameObject>> allBlock = new List<List<GameObject>>();
    private List<List<GameObject>> allBlock2 = new List<List<GameObject>>();

    /// <summary>
    /// The pool that random fills draw from; InitChessTypeList rebuilds it and AddExtraChessType
    /// appends to it, so it must not be empty when a layout is rolled.
    /// </summary>
    public List<ChessType> chessTypeList = new List<ChessType>();
    private List<MoveInfo> possibleMoveList = new List<MoveInfo>(); //所有可以做的移动
    /// <summary>
    /// Each entry moves one cell by one step and is built in order of distance from the suck
    /// centre; ProcessMoveData relies on that order.
    /// </summary>
    private List<MoveInfo> moveList = new List<MoveInfo>(); //所有移动列表(包括吸积木和下落)
    private List<Chess> seeList = new List<Chess>();

    private List<MeshRenderer> blockLineList = new List<MeshRenderer>();
    private int blockLineIndex;
    private List<GameObject> blockEdgeLineList = new List<GameObject>();

    private Dictionary<AttachmentType, int> constHardnessItem = new Dictionary<AttachmentType, int>();

    /// <summary>
    /// Created fresh by InitRandomMachine; every type in chessTypeList is registered with SetExtra,
    /// and in time and move modes RAINBOW is also given a fixed probability through SetCertain.
    /// </summary>
    private YRandom<ChessType> randomMachine;
    private YRandom<AttachmentType> attachRandomMachine;

    public static bool ifDebug = false;
    public bool ifFreeMove = false;
    public static Transform attachContainer;
    private Transform chessContainer;
    private Transform blockContainer;
    public static GameObject animModel;
    public static GameObject spriteModel;
    public static GameObject textModel;
    public static GameObject chessModel;

    private ChessBoardEventType result;
    [HideInInspector]
    public bool stopTime = true;
    private bool chance = true;
    private bool isLock = true;
    private int _moveStep;
    /// <summary>
    /// The remaining count is derived rather than stored per move: with limitMove 20, value 5 and
    /// extraStep 2, the HUD shows 20 - 5 + 2 = 17. Endless-move levels always show 100, and any
    /// shown guide tip is hidden on each change.
    /// </summary>
    public int moveStep {
        get { return _moveStep; }
        set {
            _moveStep = value;
            if (Config.mode == GameMode.LevelMode) {
                if (LevelModeLimitIsMove()) {
                    remainStep = (levelVO.limitMove - value + extraStep);
                    GameHUDView.uInstance.SetRemainMove(remainStep);
                } else if (LevelModeLimitIsEndlessMove()) {
                    GameHUDView.uInstance.SetRemainMove(100);
                }
            }

            if (Config.mode == GameMode.MoveMode) {
                remainStep = GameConfig.moveModeNeedStep - value + extraStep;
                GameHUDView.uInstance.SetRemainMove(remainStep);
            }
            if (Config.mode == GameMode.EditorMode) {
                GameProcedureEditorMain.Instance.SetMove(value);
            }
            if (GameGuideController.isShow) {
                GameGuideController.Instance.HideTip();
            }
        }
    }

    private int remainStep;
    private int extraStep = 0;
    private int _remainTime;
    /// <summary>
    /// The setter sends every assignment straight to the HUD, so the backing field is never out of
    /// step with the display.
    /// </summary>
    private int remainTime {
        get { return _remainTime; }
        set {
            _remainTime = value;
            GameHUDView.uInstance.SetRemainTime(_remainTime);
        }
    }
    private int extraTime = 0;
    public int addMoney;

    private int _score = 0;
    /// <summary>
    /// Each assignment updates the HUD, and in editor mode also the editor panel, so scores should
    /// be changed through this property rather than _score.
    /// </summary>
    public int score {
        get { return _score; }
        set {
            _score = value;
            GameHUDView.uInstance.SetScore(_score);
            if (Config.mode == GameMode.EditorMode) {
                GameProcedureEditorMain.Instance.SetScore(value);
            }
        }
    }
    public int iceBreakNum = 1;

    public bool isNetSucked = false;
    public bool isMonsterMove = false;
    //用户数据
    private PlayerVO playerVO;

    private List<GameObject> edgeBlockList = new List<GameObject>();
    private List<tk2dSprite> bottomItemList = new List<tk2dSprite>();
    private Vector3 resetPos = Vector3.zero;//原点坐标
    private float chessBoardWidth;
    private float offset;
    public bool isFingerRelease = false;//手指是否松开了
    private Dictionary<Vector2, float> rainbowAppearRateForPos = new Dictionary<Vector2, float>();

    /// <summary>
    /// Unlocking first runs OneRunEnd and then JudgeIfEnd; if the game has ended it returns early,
    /// so isLock stays true, UnLock is skipped and the stop button keeps its state. Locking only
    /// sets the flag and disables the stop button.
    /// </summary>
    public bool IsLocked {
        get { return isLock; }
        set {
            if (!value) {
                OneRunEnd();
                if (JudgeIfEnd()) {
                    return;
                }
            }
            isLock = value;
            if (!value) {
                UnLock();
            }
            GameHUDView.uInstance.EnableStop(!value);
        }
    }

    public int playerOneHp;
    public int playerTwoHp;

    /// <summary>
    /// 连锁提交队列
    /// </summary>
    /// <value>The exist pre bomb list.</value>
    private List<MoveInfo> existPreBombList = new List<MoveInfo>();
    private int totalHurt = 0;
    public int bestCombo = 0;
    public BombSkillAnalyser bsAly;

    /// <summary>
    /// 爆炸距离
    /// </summary>
    public int bombDis = 3;
    /// <summary>
    /// 怒气
    /// </summary>
    public int anger;

    private int _oneRunCombo = 0;

    /// <summary>
    /// 当前可连锁移动索引
    /// </summary>     
    private int endMoveStep = -1;

    private float bombRatio;
    public int completeRun;
    /// <summary>
    /// Assigned in Awake, so Instance is null until the board's Awake has run.
    /// </summary>
    public static ChessBoard _instance = null;
    public static ChessBoard Instance { get { return _instance; } }
    private BombType bombType;
    private Dictionary<BombType, List<Vector2>> bombTypeDic = new Dictionary<BombType, List<Vector2>>();

    private List<LayerBomb> currentLayer = new List<LayerBomb>();
    private List<LayerBomb> nextLayer = new List<LayerBomb>();
    public List<Vector2> touchToBombChessPosList = new List<Vector2>();
    public List<Vector2> gameOverBombList = new List<Vector2>();

    private bool clickSpecialChess = false;

    /// <summary>
    /// Set by InitChessTypeList: a random index into chessTypeList for level-mode levels above 10,
    /// otherwise 0.
    /// </summary>
    private int typeOffset = 0;

    private OneLevelProcedure procedure;
    /// <summary>
    /// Which layer of moveProcedure.supplyRun the next refill reads from; AddToEmpty raises it by
    /// one per call that used any supply entry.
    /// </summary>
    private int supplyLayerNum = 0;

    //===== 编辑模式  开始===================
    public bool isEdit = true;
    private OneMoveProcedure editMove;
    private List<Vector2> currentEditList = new List<Vector2>();
    private int currentPossibleMove = 0;
    private float moveTipTime = -1;
    private bool ifShow = false;

    //===== 编辑模式  结束===================

    public bool ifBomb = false;

    private OneLevelProcedure levelProcedure;
    private OneMoveProcedure moveProcedure;

    #region 引导

    public OneGameGuide currentGameGuide;
    public string currentGameGuideDepict = string.Empty;
    private int guideStep = -1;
    private int guideStep2 = -1;
    #endregion

    public Dictionary<int, int> alreadyBombChessDic = new Dictionary<int, int>();
    public Dictionary<int, int> targetBombChessDic = new Dictionary<int, int>();
    public List<string> listTaskPicNames = new List<string>();


    /// <summary>
    /// 已经连锁的附属品种类及数量
    /// </summary>
    public Dictionary<AttachmentType, int> alreadyAttachItemDic = new Dictionary<AttachmentType, int>();

    /// <summary>
    /// 在某个关卡中使用某个道具的数量 
    /// </summary>
    public Dictionary<int, int> dicItemUsedNum = new Dictionary<int, int>();

    private Condition cInvokeCondition;
    private Condition cPassCondition;
    private int cPassConditionIndex = 0;
    private int leftNum;
    private int targetNum;
    private int processStep = 1; //该游戏中过程阶段数

    private StaticLevelVO levelVO;
    private List<PassCondition> mLevelPassConditions;
    private List<PassCondition> mLevelLimitConditions;

    private List<Vector2> waitToUseRandomTypeList = new List<Vector2>();
    private List<Chess> removeChessList = new List<Chess>();
    public int currentExistMonster;
    private List<Vector2> hurtBossList = new List<Vector2>();
    private Dictionary<Vector2, int> moveBossList = new Dictionary<Vector2, int>();
    private Dictionary<int, List<ChessType>> stepAppearChess = new Dictionary<int, List<ChessType>>();
    private List<SwapInfo> swapInfoList = new List<SwapInfo>();
    private int swapInfoJudgeIndex;
    public int step;
    private int usePropNum;

    /// <summary>
    /// Clearing and resetting come first, so objects from a previous board are gone before the new
    /// size is set. CreateChess must come before CreateBlocks, because CreateBlocks ends in
    /// InitChess, which pairs each piece with its blocks. The layout is built last and input stays
    /// locked until the delayed ProcessSuck result is assigned to IsLocked.
    /// </summary>
    public void InitChessBoard(StaticLevelVO gameLevelVO = null) {
        levelVO = gameLevelVO;
        ClearChessBoard();
        ResetData();
        // Level mode reads the size from levelVO, so a level object is required there; battle mode
        // is always 9 by 9.
        if (Config.mode == GameMode.LevelMode) {
            xNum = levelVO.xNum;
            yNum = levelVO.yNum;
        } else if (Config.mode == GameMode.BattleMode) {
            xNum = 9;
            yNum = 9;
        } else {
            xNum = GameConfig.column;
            yNum = GameConfig.row;
        }
        InitChessBoardRatio();
        CreateChess();
        CreateBlocks();
        InitChessLayout();
        IsLocked = true;



        // Assigning through IsLocked means a false result runs OneRunEnd and the end check before
        // the board accepts input.
        LeanTween.delayedCall(0.5f, () => {
            IsLocked = ProcessSuck(null);
        });
    }
    /// <summary>
    /// Free movement is switched on only when running in the macOS editor; ifDebug ends up false on
    /// every platform.
    /// </summary>
    public void InitDevelopVariable() {
        if (Application.platform == RuntimePlatform.OSXEditor) {
            ifDebug = false;
            ifFreeMove = true;
        } else {
            ifDebug = false;
            ifFreeMove = false;
        }
    }

    /// <summary>
    /// Must run before InitChessBoard: CreateChess needs chessContainer and chessModel, and the
    /// prefabs are loaded into static fields shared by every board.
    /// </summary>
    void Awake() {
        _instance = this;
        InitDevelopVariable();

        chessContainer = GameObject.FindGameObjectWithTag(GameTag.CHESS_CONTAINER).transform;
        blockContainer = GameObject.FindGameObjectWithTag(GameTag.BLOCK_CONTAINER).transform;
        attachContainer = transform.FindChild("AttachContainer");

        animModel = Resources.Load("AnimationModel") as GameObject;
        spriteModel = Resources.Load("SpriteModel") as GameObject;
        textModel = Resources.Load("TextModel") as GameObject;
        chessModel = Resources.Load("Chess") as GameObject;
        bsAly = SingletonO<BombSkillAnalyser>.instance;
        playerVO = SingletonO<UserModel>.instance.playerVO;
    }

    /// <summary>
    /// Pieces are created column by column, and neighbour lists are filled in a second pass because
    /// GetAroundChess needs every piece of the grid to exist first.
    /// </summary>
    private void CreateChess() {
        for (int i = 0; i < xNum; i++) {
            List<Chess> cList = new List<Chess>();
            for (int j = 0; j < yNum; j++) {
                // The column parity (i % 2) is passed to the y conversion, which is what gives odd
                // columns their offset.
                Vector3 vec3 = new Vector3(BoardPosHelper.cellxToPosX(i), BoardPosHelper.cellyToPosY(j, i % 2), 0);
                GameObject obj = GameObjPool.instance.GetGameObj("chessModel", true);
                Chess chess;
                // The move-complete listener is added only when a new object is instantiated; an
                // object taken from the pool is used with whatever Chess component it already has.
                if (obj == null) {
                    obj = Instantiate(chessModel) as GameObject;
                    chess = obj.AddComponent<Chess>();
                    chess.AddEventListener(ChessEventType.CHESS_MOVE_COMPELTE, ChessMoveComplete);
                } else {
                    chess = obj.GetComponent<Chess>();
                }
                obj.name = "Chess_" + i + "_" + j;
                obj.transform.parent = chessContainer;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = vec3;
                cList.Add(chess);
            }
            allChess.Add(cList);
        }
        for (int i = 0; i < xNum; i++) {
            for (int j = 0; j < yNum; j++) {
                allChess[i][j].aroundChessList = GetAroundChess(i, j, 1);
            }
        }
    }

    /// <summary>
    /// Each cell gets a type-1 ground sprite at sorting order 0 and a type-2 sprite at -1, which is
    /// drawn beneath it; both lists mirror the [x][y] shape of allChess.
    /// </summary>
    private void CreateBlocks() {
        for (int i = 0; i < xNum; i++) {
            List<GameObject> bList = new List<GameObject>();
            List<GameObject> cList = new List<GameObject>();
            for (int j = 0; j < yNum; j++) {
                GameObject block = CreateBlock(i, j, 1, 0);
                GameObject block2 = CreateBlock(i, j, 2, -1);
                bList.Add(block);
                cList.Add(block2);
            }
            allBlock.Add(bList);
            allBlock2.Add(cList);
        }
        InitChess();
    }

    /// <summary>
    /// Frames the board with decorative blocks in four bands: below (rows -1 to -yUpRange across
    /// the widened width), left, right, and above (rows yNum to yNum + yUpRange - 1). For a 9 by 9
    /// board outside editor mode, that is 13×3 + 9×2 + 9×2 + 13×3 = 114 blocks. Odd columns from -4
    /// to 12 also get a bottom item, which gives 8 of them.
    /// </summary>
    private void InitEdgeBlock() {
        int currentBgId = BackgroundController.Instance.bgId;
        int xRange = 2;
        int yUpRange = 3;
        if (Config.mode == GameMode.EditorMode) {
            xRange = 1; yUpRange = 1;
        }
        for (int i = -xRange - 2; i < xNum + xRange + 2; i++) {
            if (Mathf.Abs(i) % 2 == 1) {
                CreateBottomItem(new Vector2(i, -1), currentBgId);
            }
        }
        for (int i = -xRange; i < xNum + xRange; i++) {
            for (int j = -1; j >= -yUpRange; j--) {
                // Only this band passes isSpecial, which drops its blocks a further 25 units; all
                // bands use the background id times 10 as the sprite type.
                GameObject block = CreateBlock(i, j, 10 * currentBgId, GetSortingOrder(i, j, 3000), true, true);
                edgeBlockList.Add(block);
            }
        }
        for (int i = 0; i < yNum; i++) {
            for (int j = -1; j >= -xRange; j--) {
                GameObject block = CreateBlock(j, i, 10 * currentBgId, GetSortingOrder(j, i, 3000), true);
                edgeBlockList.Add(block);
            }
        }
        for (int i = 0; i < yNum; i++) {
            for (int j = xNum; j < xNum + xRange; j++) {
                GameObject block = CreateBlock(j, i, 10 * currentBgId, GetSortingOrder(j, i, 3000), true);
                edgeBlockList.Add(block);
            }
        }
        for (int i = -xRange; i < xNum + xRange; i++) {
            for (int j = yNum; j < yNum + yUpRange; j++) {
                GameObject block = CreateBlock(i, j, 10 * currentBgId, GetSortingOrder(i, j, 3000), true);
                edgeBlockList.Add(block);
            }
        }
    }

    /// <summary>
    /// Always instantiates a new object rather than taking one from the pool; the fixed sorting
    /// order 12002 puts it above edge blocks, whose order is built from the 3000 offset.
    /// </summary>
    public void CreateBottomItem(Vector2 position, int type) {
        GameObject obj = Instantiate(spriteModel) as GameObject;
        obj.name = position + " " + type;
        obj.transform.parent = blockContainer;
        obj.transform.localPosition = BoardPosHelper.cellXYToPos(position);
        tk2dSprite spr = obj.GetComponent<tk2dSprite>();
        spr.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "background_bottom_" + type);
        spr.SortingOrder = 12002;
        bottomItemList.Add(spr);
    }


    /// <summary>
    /// True tints every bottom item with the guide's hide colour, and false returns it to white.
    /// </summary>
    public void SetBottomItemColorByGuide(bool isShow) {
        for (int i = 0; i < bottomItemList.Count; i++) {
            if (isShow) {
                bottomItemList[i].color = GameConfig.backHideColor;
            } else {
                bottomItemList[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// Higher rows get a lower order, and even columns gain 50, so that overlapping cells stack
    /// correctly. For example, x=2, y=-2 and offset 3000 give 3000 - 100×(-1) + 50 = 3150, while
    /// x=3, y=-1 give 3000 + 0 = 3000.
    /// </summary>
    public static int GetSortingOrder(float x, float y, int offset) {
        int depth = 100;
        return (int)((offset - depth * (y + 1)) + (((x >= 0 ? x : -x) % 2 == 0) ? depth / 2 : 0));
    }

    /// <summary>
    /// Parity uses Mathf.Abs(i) because edge columns can be negative and C# % keeps the sign, so -1
    /// % 2 would be -1 rather than 1. The final position is the cell centre plus (0, 16), then
    /// shifted by (-160, -176), with a further -25 for special blocks.
    /// </summary>
    private GameObject CreateBlock(int i, int j, int type, int depth, bool isEdge = false, bool isSpecial = false) {
        Vector2 center = new Vector2(xNum / 2, yNum / 2);
        Vector3 temp = new Vector3(BoardPosHelper.cellxToPosX(i), BoardPosHelper.cellyToPosY(j, Mathf.Abs(i) % 2), 0) + new Vector3(0, 16f, 0);
        GameObject obj = GameObjPool.instance.GetGameObj("blockModel", true);
        if (obj == null) {
            obj = Instantiate(spriteModel) as GameObject;
        }
        tk2dSprite spr = obj.GetComponent<tk2dSprite>();
        spr.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "ground_" + type);
        spr.SortingOrder = depth;
        obj.name = (isEdge ? "Edge_Block_" : "Block_") + i + "_" + j + "_" + type;
        obj.transform.parent = blockContainer;
        obj.transform.localPosition = temp + new Vector3(-160f, -176f - (isSpecial ? 25 : 0), 0);
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    /// <summary>
    /// Gives each piece its grid coordinate and both ground sprites; allChess, allBlock and
    /// allBlock2 must already be filled to the same size.
    /// </summary>
    private void InitChess() {
        for (int i = 0; i < xNum; i++) {
            for (int j = 0; j < yNum; j++) {
                allChess[i][j].Init(new Vector2(i, j), allBlock[i][j], allBlock2[i][j]);
            }
        }
    }

    /// <summary>
    /// Reuses the existing objects instead of rebuilding the grid, and assigns the ProcessSuck
    /// result at once, without the startup delay used by InitChessBoard.
    /// </summary>
    public void ResetChessBoard() {
        ResetData();
        // As on a first start (the guide cover's HideTip), the clock that ResetData paused runs.
        GameGuideController.Instance.HideTip();
        InitChessLayout();
        IsLocked = ProcessSuck(null);
    }

    /// <summary>
    /// Chooses which piece types random fills may use, based on the game mode; each mode except
    /// level/editor-with-level takes the first N enum values from its GameConfig count.
    /// </summary>
    public void InitChessTypeList() {
        chessTypeList.Clear();
        if (Config.mode == GameMode.DeathMode) {
            for (int i = 0; i < GameConfig.deathModeChessTypeNum; i++) {
                chessTypeList.Add((ChessType)i);
            }
        } else if (Config.mode == GameMode.LevelMode || (Config.mode == GameMode.EditorMode && levelVO != null)) {

            // A chessTypeNum of 0 means every level type is used. Otherwise its decimal digits act
            // as flags read from the left, and an odd digit selects that type.
            if (levelVO.chessTypeNum == 0) {
                for (int i = 0; i < GameConfig.levelModeChessTypeNum; i++) {
                    chessTypeList.Add((ChessType)i);
                }
            } else {
                int num = levelVO.chessTypeNum;
                for (int i = 0; i < GameConfig.levelModeChessTypeNum; i++) {
                    // For example, with 5 level types and chessTypeNum 10110, the digits are taken
                    // by dividing by 10000, 1000, 100, 10 and 1, each result taken mod 2: 1, 0, 1,
                    // 1, 0. That selects types 0, 2 and 3.
                    int power = (int)Math.Pow(10, GameConfig.levelModeChessTypeNum - 1 - i);
                    int select = num / power % 2;
                    if (select != 0) {
                        chessTypeList.Add((ChessType)i);
                    }
                }
            }

            if (Config.mode == GameMode.LevelMode) {
                typeOffset = levelVO.level > 10 ? UnityEngine.Random.Range(0, chessTypeList.Count) : 0;
            } else {
                typeOffset = 0;
            }

        } else if (Config.mode == GameMode.TimeMode) {
            for (int i = 0; i < GameConfig.timeModeChessTypeNum; i++) {
                chessTypeList.Add((ChessType)i);
            }
        } else if (Config.mode == GameMode.MoveMode) {
            for (int i = 0; i < GameConfig.moveModeChessTypeNum; i++) {
                chessTypeList.Add((ChessType)i);
            }
        } else if (Config.mode == GameMode.BattleMode) {
            for (int i = 0; i < GameConfig.battleModeChessTypeNum; i++) {
                chessTypeList.Add((ChessType)i);
            }
        } else if (Config.mode == GameMode.EditorMode) {
            for (int i = 0; i < GameConfig.editorModeChessTypeNum; i++) {
                chessTypeList.Add((ChessType)i);
            }
        }
    }
    /// <summary>
    /// Must run after InitChessTypeList, since each type is registered from that list;
    /// AddExtraChessType needs randomMachine to exist.
    /// </summary>
    public void InitRandomMachine() {
        randomMachine = new YRandom<ChessType>();
        attachRandomMachine = new YRandom<AttachmentType>();
        if (Config.mode == GameMode.DeathMode) {
            // Death mode seeds difficulty from the current score and stores the next score
            // threshold at which a big boss is generated.
            AddDeathModeHard(score);
            genBigBossTopScore = SingletonO<DeathModeHardnessAnalyser>.instance.GetNextScore(0);
        }
        if (Config.mode == GameMode.TimeMode) {
            randomMachine.SetCertain(ChessType.RAINBOW, GameConfig.timeModeRainbowAppearProbability);
        }
        if (Config.mode == GameMode.MoveMode) {
            randomMachine.SetCertain(ChessType.RAINBOW, GameConfig.moveModeRainbowAppearProbability);
        }
        for (int i = 0; i < chessTypeList.Count; i++) {
            randomMachine.SetExtra(chessTypeList[i]);
        }
        // The attachment generator is given a one-element array holding the default AttachmentType
        // value.
        attachRandomMachine.SetExtra(new AttachmentType[1]);
    }
    public void AddExtraChessType(ChessType type) {
        chessTypeList.Add(type);
        randomMachine.SetExtra(type);
    }
    /// <summary>
    /// Adds up the energy and add-time of sucked pieces onto each suck centre. Energy counts only
    /// the first three sucked pieces (j 0 to 2), while add-time counts all of them: a centre with
    /// energy 1 that sucks four pieces of energy 1 ends at 4, not 5. If a centre appears in two
    /// entries, only its last entry's totals survive.
    /// </summary>
    public void ProcessSuckData() {
        Dictionary<Chess, int> energyDic = new Dictionary<Chess, int>();
        Dictionary<Chess, int> timeDic = new Dictionary<Chess, int>();
        for (int i = 0; i < suckInfoList.Count; i++) {
            energyDic[suckInfoList[i].chess] = suckInfoList[i].chess.energy;
            timeDic[suckInfoList[i].chess] = suckInfoList[i].chess.addTime;
            for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++) {
                if (j <= 2) {
                    energyDic[suckInfoList[i].chess] += suckInfoList[i].suckChessList[j].energy;
                }
                timeDic[suckInfoList[i].chess] += suckInfoList[i].suckChessList[j].addTime;
            }
        }
        List<Vector2> vecList = new List<Vector2>();
        for (int i = 0; i < suckInfoList.Count; i++) {
            vecList.Add(suckInfoList[i].chess.position);
            for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++) {
                vecList.Add(suckInfoList[i].suckChessList[j].position);
            }
        }
        // The totals were saved into the dictionaries before this point because ClearAddTime wipes
        // the values on every involved piece; the saved values are written back to the centres
        // afterwards.
        for (int i = 0; i < vecList.Count; i++) {
            GetChess(vecList[i]).UseAddTimeWithNoSet(GetChess(vecList[i]).transform.position);
        }
        for (int i = 0; i < vecList.Count; i++) {
            GetChess(vecList[i]).ClearAddTime();
        }
        foreach (KeyValuePair<Chess, int> c in energyDic) {
            c.Key.energy = c.Value;
        }
        foreach (KeyValuePair<Chess, int> c in timeDic) {
            c.Key.addTime = c.Value;
        }
    }


    //计算吸积木的可移动方向的movelist
    public void CalSuckMoveList(List<SuckInfo> suckInfoList) {
        // The parameter hides the field of the same name; the loop ends only when the passed list
        // is empty, so the caller gets its list back emptied.
        moveList.Clear();
        int count = 2;
        // Works outward one ring per pass. With count 2, the piece two cells out moves into the
        // cell one out; with count 3, the piece three out moves into the cell two out, and so on
        // until every direction is blocked.
        while (suckInfoList.Count > 0) {//判断或的情况
            for (int i = 0; i < suckInfoList.Count; i++) {
                for (int j = 0; j < suckInfoList[i].moveDirList.Count; j++) {
                    Vector2 cPos = GetDirChess(suckInfoList[i].chess.position, suckInfoList[i].moveDirList[j], count);
                    Vector2 nextPos = GetDirChess(suckInfoList[i].chess.position, suckInfoList[i].moveDirList[j], count - 1);
                    // A direction stops when the farther cell is off the board, cannot move or
                    // cannot be long-sucked, or when the nearer cell cannot receive it; the empty
                    // flags are updated so the next ring sees this move.
                    if (cPos != -Vector2.one && GetChess(cPos).IfCanMove() && GetChess(cPos).IfCanLongSuck() && GetChess(nextPos).IfCanMoveTo()) {
                        GetChess(cPos).moveCount++;
                        GetChess(cPos).isEmpty = true;
                        GetChess(nextPos).isEmpty = false;
                        MoveInfo moveInfo = new MoveInfo(cPos, nextPos);
                        moveList.Add(moveInfo);
                    } else {
                        suckInfoList[i].moveDirList.RemoveAt(j--);
                    }
                }
                if (suckInfoList[i].moveDirList.Count == 0) {
                    suckInfoList.RemoveAt(i--);
                }
            }
            count++;
        }
        // moveCount is only a per-call counter, so it is zeroed for the whole grid once the moves
        // are planned.
        ResetMoveCount();
    }
    public void ResetMoveCount() {
        for (int i = 0; i < xNum; i++) {
            for (int j = 0; j < yNum; j++) {
                allChess[i][j].moveCount = 0;
            }
        }
    }
    /// <summary>
    /// Copies hp, energy, add-time and type along each planned move, in list order. Because inner
    /// moves come first, cell 1 takes cell 2's data before cell 2 takes cell 3's. Reversed, cell 1
    /// would get cell 3's data. Only the data moves here; the visual pieces are handled elsewhere.
    /// </summary>
    public void ProcessMoveData() {
        for (int i = 0; i < moveList.Count; i++) {
            GetChess(moveList[i].toPos).addTime = GetChess(moveList[i].fromPos).addTime;
            GetChess(moveList[i].toPos).hp = GetChess(moveList[i].fromPos).hp;
            GetChess(moveList[i].toPos).energy = GetChess(moveList[i].fromPos).energy;
            GetChess(moveList[i].toPos).chessType = GetChess(moveList[i].fromPos).chessType;
        }
    }

    /// <summary>
    /// A scripted procedure layout wins when one exists. Otherwise every cell is reset to hp 1 and
    /// energy 1 and given a random type: weighted, with a possible attachment on normal pieces, in
    /// death mode; uniform from chessTypeList in all other modes.
    /// </summary>
    private void InitChessLayout() {
        if (levelProcedure != null && levelProcedure.layout.Count != 0) {
            InitChessLayout(levelProcedure.layout);
        } else {
            for (int i = 0; i < xNum; i++) {
                for (int j = 0; j < yNum; j++) {
                    allChess[i][j].isEmpty = false;
                    allChess[i][j].hp = 1;
                    allChess[i][j].energy = 1;
                    allChess[i][j].addTime = GetAddTime();
                    allChess[i][j].transform.localScale = Vector3.one;
                    if (Config.mode == GameMode.DeathMode) {
                        allChess[i][j].RefreshType(randomMachine.RandomValue);
                        if (GameConfig.JudgeIfNormalChess(allChess[i][j].chessType)) {
                            allChess[i][j].AddAttachItem(attachRandomMachine.RandomValue, 1);
                        }
                    } else {
                        allChess[i][j].RefreshType(chessTypeList[UnityEngine.Random.Range(0, chessTypeList.Count)]);
                    }
                }
            }
            if (isNoSuck) {
                ChangeLayout(2, null, true);
            }
        }
        if (Config.mode == GameMode.LevelMode || (Config.mode == GameMode.EditorMode && levelVO != null)) {
            SetLevelData();
        }
        // Battle mode then places a pond in the last row of every odd column.
        if (Config.mode == GameMode.BattleMode) {
            for (int i = 1; i < xNum; i += 2) {
                allChess[i][yNum - 1].RefreshType(ChessType.POND);
            }
        }
    }
    /// <summary>
    /// Rerolls any cell with at least limitConnectNum connections, restricted to emptyPosList when
    /// one is given. The cell is detached from its connected pieces and given a type that none of
    /// its neighbours use. If no such type exists, a random one is used and the whole sweep runs
    /// again.
    /// </summary>
    private void ChangeLayout(int limitConnectNum, List<Vector2> emptyPosList = null, bool ifRefreshType = false) {
        bool ifNoExchange = false;
        do {
            ifNoExchange = false;
            for (int i = 0; i < xNum; i++) {
                for (int j = 0; j < yNum; j++) {
                    if (emptyPosList != null && !emptyPosList.Contains(new Vector2(i, j))) {
                        continue;
                    }
                    if (allChess[i][j].conInfoList.Count >= limitConnectNum) {
                        for (int k = 0; k < allChess[i][j].conInfoList.Count; k++) {
                            allChess[i][j].conInfoList[k].conChess.RemoveConnectedInfo(allChess[i][j]);
                        }
                        List<Chess> aroundChessList = allChess[i][j].aroundChessList;
                        List<ChessType> typeList = new List<ChessType>();
                        for (int k = 0; k < aroundChessList.Count; k++) {
                            typeList.Add(aroundChessList[k].chessType);
                        }
                        // Except with the comparer drops neighbour types and also removes
                        // duplicates, leaving only the candidate types that are free.
                        typeList = chessTypeList.Except(typeList, new ChessTypeComparer()).ToList();
                        ChessType newType = chessTypeList[UnityEngine.Random.Range(0, chessTypeList.Count)];
                        if (typeList.Count > 0) {
                            newType = typeList[UnityEngine.Random.Range(0, typeList.Count)];
                        } else {
                            ifNoExchange = true;
                        }
                        // ifRefreshType decides whether the new type is applied through
                        // RefreshType or only written to the chessType field.
                        if (ifRefreshType) {
                            allChess[i][j].RefreshType(newType);
                        } else {
                            allChess[i][j].chessType = newType;
                        }
                    }
                }
            }
        } while (ifNoExchange);
    }

    /// <summary>
    /// Coroutine: it refills every empty cell with data first, then plays the grow-in animation,
    /// and finishes after one genTime wait shared by all new pieces. Rainbow generation runs before
    /// the scan.
    /// </summary>
    public IEnumerator AddToEmpty(bool isSuck = false) {
        emptyList.Clear();
        ProcessRainbowGenChess();
        bool needAddSupplyLayerNum = false;
        for (int i = 0; i < xNum; i++) {
            for (int j = 0; j < yNum; j++) {
                if (allChess[i][j].isEmpty) {
                    allChess[i][j].energy = 1;
                    allChess[i][j].isEmpty = false;
                    // -1 means the current supply layer has nothing scripted for this cell, and
                    // GetSupplyChessType then picks the type itself.
                    int index = GetSupplyChessIndex(new Vector2(i, j));
                    if (index != -1) {
                        needAddSupplyLayerNum = true;
                    }
                    ChessType tarType = GetSupplyChessType(index, allChess[i][j].position, isSuck);
                    allChess[i][j].hp_ctrl.Reset(tarType);
                    allChess[i][j].hp = JudgeTypeHp(tarType);
                    allChess[i][j].RefreshType(tarType);
                    allChess[i][j].addTime = GetAddTime();
                    emptyList.Add(new Vector2(i, j));
                }
            }
        }
        // The supply layer advances once per call, however many cells used it. Refills that used
        // scripted supply skip the connection reroll, so the scripted types are kept.
        if (needAddSupplyLayerNum) {
            supplyLayerNum++;
        } else {
            ChangeLayout(2, emptyList, true);
        }
        if (Config.mode == GameMode.EditorMode) {
            yield return StartCoroutine(JudgeIfEditCenterEmpty());
        }
        // Each refilled piece starts at zero scale and grows to full size over genTime, with a
        // sound played per piece.
        for (int i = 0; i < emptyList.Count; i++) {
            Chess target = GetChess(emptyList[i]);
            SoundManager.Instance.PlayEffect(SoundType.Generate);
            target.RefreshPic(false);
            target.transform.localScale = Vector3.zero;
            target.Scale(Vector3.one, GameConfig.genTime, LeanTweenType.linear, null);
        }
        if (emptyList.Count > 0) {
            yield return new WaitForSeconds(GameConfig.genTime);
        }
    }

    //获取这个位置上的补充物块
    public int GetSupplyChessIndex(Vector2 pos) {
        // Searches only the current layer, supplyRun[supplyLayerNum], and returns the index of the
        // first entry at pos. It returns -1 when there is no procedure, no supply layers or no
        // match; supplyLayerNum must stay below the number of layers while any exist.
        int index = -1;
        if (moveProcedure != null && moveProcedure.supplyRun.Count > 0) {
            for (int j = 0; j < moveProcedure.supplyRun[supplyLayerNum].Count; j++) {
                if (moveProcedure.supplyRun[supplyLayerNum][j].position == pos) {
                    index = j;
                    break;
                }
            }
        }
        return index;
    }
}
