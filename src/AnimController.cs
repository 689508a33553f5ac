/*
 * Plays the board's suck and bomb animation sequences as coroutines, reached through the static
 * instance that Awake sets. Suck shows the scores, moves, fly and grow animations for one suck
 * step, waits fixed intervals, refills the board and then hands control back to ChessBoard. That
 * is either the next bomb run or ProcessSuck. BombOneRun starts one BombOneLayer coroutine per
 * layer, and each counts itself in runBombLayer under the run index. The run polls that counter
 * until its layers finish, then decrements ChessBoard.completeRun. Bomb sounds and root line
 * effects play only for run 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



/// <summary>
/// 动效管理类(作为一个全局的控制类),类似大总管
/// </summary>
public class AnimController : FLEventDispatcherMono
{
    /// <summary>
    /// Assigned in Awake, so Instance returns null until this component has woken.
    /// </summary>
    private static AnimController _instance;

    public static AnimController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Holds, per run index, the number of BombOneLayer coroutines still playing; BombOneRun waits
    /// for its slot to fall back to zero.
    /// </summary>
    private List<int> runBombLayer = new List<int>();//用来实现移动与爆炸的同步控制

    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 吸：处理棋子的吸动画，从吸第一个棋盘开始，最后完成响应时返回
    /// </summary>
    /// <returns></returns>
    public IEnumerator Suck(List<SuckInfo> suckInfoList, List<MoveInfo> moveList)
    {
        yield return new WaitForSeconds(0.1f); //吸与之前的动画之间有个微小的间隔
        #region 获取辅助参数，统计数据(吸的棋子个数)
        //统计吸的棋子数
        int suckCount = 0;
        // The loop only counts entries, so suckCount equals suckInfoList.Count, e.g. 3 entries
        // give 3. Every sucking piece then gets the same score from GetNormalSuckHurt.
        for (int i = 0; i < suckInfoList.Count; i++)
        {
            suckCount++;
        }
        #endregion

        List<Chess> growChessList = new List<Chess>();//收集要长大的棋子

        #region 吸开始方向运动表现: 所有棋子向中心点移动
        for (int i = 0; i < suckInfoList.Count; i++)//遍历影响的棋子
        {
            //计算吸棋子带来的伤害
            var score = SingletonO<NanoSpecialHurtAnalyser>.instance.GetNormalSuckHurt(suckCount);

            //表现伤害
            FxController.Instance.PlayScore(suckInfoList[i].chess.position, score);

            //增加可以长大的棋子
            Chess c = suckInfoList[i].chess;
            // A normal piece grows only if its last energy was not big and its energy is below 5;
            // any non-normal piece is always added.
            if (GameConfig.JudgeIfNormalChess(c.chessType))
            {
                if (!ChessBoard.IsBigChess(c.lastEnergy) && c.energy < 5)
                    growChessList.Add(c);
            }
            else
            {
                growChessList.Add(c);
            }
        }

        for (int i = 0; i < moveList.Count; i++)
        {
            // The piece is looked up at fromPos and tweened over suckTime, the same duration used
            // for the rainbow pull below.
            ChessBoard.Instance.GetChess(moveList[i].fromPos).MoveToCell(moveList[i].toPos, GameConfig.suckTime);

            //播放箭头特效（方向为从fromPos属于toPos）
            FxController.Instance.PlayMoveArrowAnim(moveList[i].fromPos, moveList[i].toPos, ChessBoardHelper.GetTwoPointDirection(moveList[i].fromPos, moveList[i].toPos));
        }
        #endregion

        #region 表现辅助棋子的精灵搅动效果
        List<Chess> flyChessList = new List<Chess>();      //收集要飞走的棋子
        for (int i = 0; i < suckInfoList.Count; i++)
        {
            for (int j = 0; j < suckInfoList[i].suckChessList.Count; j++)
            {
                Chess c = suckInfoList[i].suckChessList[j];//获取吸到的棋子
                bool ifSuckChess = false;
                //检测吸到的棋子是否为直接关联到消除中心的棋子,有无二消
                for (int p = 0; p < suckInfoList.Count; p++)
                {
                    // Reference comparison: the sucked piece counts as a double suck only if it is
                    // itself the center of another entry.
                    if (suckInfoList[p].chess == c)
                    {
                        ifSuckChess = true;
                        break;
                    }
                }
                if (ifSuckChess)
                {
                    //播放正常吸的特效
                    FxController.Instance.PlayChessSuck(c.position, suckInfoList[i].chess.position, suckInfoList[i].chess.chessType, ChessBoard.IsBigChess(c.lastEnergy), suckInfoList[i].suckDirList[j]);
                    //播放玩家连击特效
                    StartCoroutine(FxController.Instance.PlayDoubleSuckEffect(c.position));
                }
                else
                {
                    // A piece that is not tweening gets the fly or rainbow treatment here; a moved
                    // piece only gets the plain suck effect in the else branch.
                    if (!c.IsTweenMove) //没有发生移动
                    {
                        tk2dSpriteAnimator chessAnimator = c.GetComponent<tk2dSpriteAnimator>();
                        //设置此棋子从属对比的那边，初始方向，这是方便使用最短动画帧长度
                        #region
                        c.transform.localRotation = Quaternion.identity;
                        if (suckInfoList[i].chess.chessType != ChessType.RAINBOW)
                        {
                            // Each direction step turns the piece 60 degrees, e.g. direction value
                            // 2 gives 180 - 120 = 60 degrees. Rainbow centers keep the identity
                            // rotation set just above.
                            c.transform.Rotate(0, 0, 180 + -60 * (int)suckInfoList[i].suckDirList[j]);
                        }
                        #endregion
                        //获取棋子的动画，播放动画,再增加反方向移动的位移效果(先将正常棋子在中心群聚的动画做了。包括对应的颜色参数和方向参数的应用)
                        if (GameConfig.JudgeIfNormalChess(suckInfoList[i].chess.chessType))
                        {
                            // Pieces collected in flyChessList are reset to NULL after the 0.5 s
                            // wait below.
                            c.PlayAnim(RoleAnimType.FLY, -2, suckInfoList[i].chess.chessType); //获取三种配色之一的动画
                            flyChessList.Add(c);                                               //加入飞走的棋子列表，方便动画移除
                        }
                        else if (suckInfoList[i].chess.chessType == ChessType.RAINBOW)
                        {
                            c.PlayRainbowBeSuckEffect();
                            c.MoveToCell(suckInfoList[i].chess.position, GameConfig.suckTime, AnimCurveHelper.Instance.animCurve3);
                        }
                    }
                    else//发生了移动，棋盘已经记录了变化，显示出的效果也是已经记录了变化
                    {
                        // The moved piece's previous energy decides the big effect, unless the
                        // piece is now empty, in which case its current energy is used.
                        int chessEnergy = c.lastEnergy;
                        if (c.isEmpty) //获取一下之前信息
                        {
                            chessEnergy = c.energy;
                        }
                        FxController.Instance.PlayChessSuck(c.position, suckInfoList[i].chess.position, suckInfoList[i].chess.chessType, ChessBoard.IsBigChess(chessEnergy), suckInfoList[i].suckDirList[j]);
                    }

                }
            }
        }
        #endregion

        #region 棋盘吸动表现
        SoundManager.Instance.PlayEffect(SoundType.Suck);
        //播放吸引的动画效果
        for (int i = 0; i < growChessList.Count; i++)
        {
            if (GameConfig.JudgeIfNormalChess(growChessList[i].chessType))
            {
                
                    growChessList[i].PlayAnim(RoleAnimType.GROW, -1);
            }
            SoundManager.Instance.PlayEffect(SoundType.Grow);
        }
        #endregion

        // Gives the grow and fly animations 0.5 s to play before the flying pieces are cleared.
        yield return new WaitForSeconds(0.5f);

        #region 弹出的动画
        for (int i = 0; i < flyChessList.Count; i++)
        {
            flyChessList[i].RefreshType(ChessType.NULL);
        }
        #endregion
        yield return new WaitForSeconds(0.1f);
        //彩虹变色
        ChessBoard.Instance.ProcessRainbowChangeChess();
        //补上一行空格,编辑状态时，需要等下一行补完后再进行检测，否则会出现一次吸后的棋盘补充ui显示错误
        if (Config.mode == GameMode.EditorMode)
            yield return StartCoroutine(ChessBoard.Instance.AddToEmpty(true)); //补充不为空，就不用再动了
        else
            StartCoroutine(ChessBoard.Instance.AddToEmpty(true));

        //停止箭头特效（方向为从fromPos属于toPos）
        StartCoroutine(FxController.Instance.StopMoveArrowAnim());

        //最后表现状态变化
        for (int i = 0; i < growChessList.Count; i++)
        {
            // Rainbow pieces in the grow list also get the reach-target effect after their type is
            // refreshed.
            growChessList[i].RefreshType(ChessType.NULL);

            //统计彩虹棋子吸的个数
            if (growChessList[i].chessType == ChessType.RAINBOW)
            {
                //播放彩虹吸到位的特效
                StartCoroutine(FxController.Instance.PlayReachTargetEffect(growChessList[i].transform));
            }
        }

        //隐藏全棋盘的灯光,手动关闭上一次的灯光开启状态
        ChessBoard.Instance.HideAllStaticLights();

        //处理下一次消除
        if (ChessBoard.Instance.ifBomb)
            ChessBoard.Instance.DetectOneRunBomb(null,false);
        else
            ChessBoard.Instance.IsLocked = ChessBoard.Instance.ProcessSuck();
    }
    /// <summary>
    /// 前提，传递被牵连引爆的棋子进来检测
    /// </summary>
    public IEnumerator BombOneRun(List<List<LayerBomb>> currentRun, BombType type, int run)
    {
        // Only one slot is appended, so run must be at most the current count for
        // runBombLayer[run] to exist afterwards.
        if (runBombLayer.Count < run + 1)
            runBombLayer.Add(0);
        else
            runBombLayer[run] = 0;

        // Sound, result text and root effects play only on the first run, and only if it has
        // layers.
        if (run == 0 && currentRun.Count > 0)
        {
            ProcessSound(type);

            if (type == BombType.FULL_SCREEN)
            {
                // Full screen uses only the first entry of the first layer; that coroutine ends
                // after one frame.
                yield return StartCoroutine(BombFullScreen(currentRun[0][0]));
            }
            else
            {
                for (int i = 0; i < currentRun.Count; i++)
                {
                    // The first entry of each layer is its root; its small directions drive single
                    // lines and its big directions drive triple lines.
                    LayerBomb root = currentRun[i][0];

                    //播放根棋子原生炸裂动效
                    BombOneLine(root.pos, root.smallDirs, root.smallDisList, root.smallDisAffectList);

                    BombThreeLines(root.pos, root.bigDirs, root.bigDisList, root.bigDisAffectList);
                }

            }
        }
        for (int i = 0; i < currentRun.Count; i++)
        {
            // BombOneLayer increments the counter before its first yield, and StartCoroutine runs
            // it up to that point at once, so the wait below already sees every layer. With no
            // layers the wait exits immediately.
            StartCoroutine(BombOneLayer(currentRun[i], run));
        }

        while (runBombLayer[run] > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // The decrement signals ChessBoard that this run has finished.
        ChessBoard.Instance.completeRun--;
    }
    /// <summary>
    /// 播放三棋子，扇形覆盖部分
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="threeLineOrFanRange"></param>
    private void BombThreeLineOrFanRange(Transform parent, List<Vector2> threeLineOrFanRange)
    {
        // Entries with y equal to -1 are skipped. x is the start direction, and the loop steps one
        // neighbor at a time until it reaches y, which gets no fan effect.
        for (int a = 0; a < threeLineOrFanRange.Count; a++)
        {
            if (threeLineOrFanRange[a].y != -1)
            {
                for (ChessDirection dir = (ChessDirection)(int)threeLineOrFanRange[a].x; (int)dir != (int)threeLineOrFanRange[a].y; dir = ChessDirectionHelper.GetNearbyDirection(dir, 1))
                {
                    StartCoroutine(FxController.Instance.PlayFanShapeArea(parent, dir));
                }
            }
        }
    }
    void BombOneLine(Vector2 pos, List<int> dirs, List<int> disList, List<int> disAffectList)
    {
        for (int a = 0; a < dirs.Count; a++)
        {


            // The last argument is true when the line's distance is longer than the distance it
            // affects.
            StartCoroutine(FxController.Instance.PlayLineBombParticleEffect(pos, dirs[a], false, disAffectList[a], disList[a] > disAffectList[a]));
        }
    }
    void BombThreeLines(Vector2 pos, List<int> bigDirs, List<int> disList, List<List<int>> BigDisAffectList)
    {
        for (int a = 0; a < bigDirs.Count; a++)
        {
            // The side lines start one cell away, in the directions one step either side of the
            // big direction. They play only if that cell is on the board. They use affect entries
            // 1 and 2 minus one, and the center line uses entry 0, so each inner list needs at
            // least three values.
            Vector2 pos_l = ChessBoardHelper.GetChessDirPos(pos, ChessDirectionHelper.GetNearbyDirection((ChessDirection)bigDirs[a], -1), 1);
            Vector2 pos_r = ChessBoardHelper.GetChessDirPos(pos, ChessDirectionHelper.GetNearbyDirection((ChessDirection)bigDirs[a], 1), 1);
            if (ChessBoard.Instance.JudgeVector2InRange(pos_l))
            {

                StartCoroutine(FxController.Instance.PlayLineBombParticleEffect(pos_l, bigDirs[a], true, BigDisAffectList[a][1] - 1, disList[a] > BigDisAffectList[a][1], true));
            }
            if (ChessBoard.Instance.JudgeVector2InRange(pos_r))
            {

                StartCoroutine(FxController.Instance.PlayLineBombParticleEffect(pos_r, bigDirs[a], true, BigDisAffectList[a][2] - 1, disList[a] > BigDisAffectList[a][2], true));
            }

            StartCoroutine(FxController.Instance.PlayLineBombParticleEffect(pos, bigDirs[a], true, BigDisAffectList[a][0], disList[a] > BigDisAffectList[a][0]));
        }

    }


    /// <summary>
    /// Each pass subtracts oneRunBombOffsetTime from every entry whose time is still non-negative,
    /// and the entry bombs on the pass its time drops below zero. With an offset of 0.1, a time of
    /// 0.25 goes to 0.15, then 0.05, then -0.05 and bombs on the third pass. Entries that start
    /// negative never bomb. The loop runs again while any entry is still waiting, with one wait
    /// after every pass.
    /// </summary>
    IEnumerator BombOneLayer(List<LayerBomb> layer, int run)
    {
        runBombLayer[run]++;
        bool isLoop = true;
        while (isLoop)
        {
            #region 一个棋盘
            isLoop = false;
            for (int i = 0; i < layer.Count; i++)
            {

                if (layer[i].time >= 0)
                {

                    layer[i].time -= GameConfig.oneRunBombOffsetTime;

                    if (layer[i].time < 0)
                    {
                        layer[i].chess.PlayChessBomb(layer[i]);
                        if (i == 0)
                            ChessBoard.Instance.oneRunCombo++;

                    }

                    else
                        isLoop = true;
                }

            }

            #endregion

            #region 一个棋子消除
            yield return new WaitForSeconds(GameConfig.oneRunBombOffsetTime);
            #endregion
        }
        runBombLayer[run]--;
    }

    IEnumerator BombFullScreen(LayerBomb layerBomb)
    {
        StartCoroutine(FxController.Instance.PlayFullScreenBombEffect(layerBomb.chess.transform));
        yield return null;
    }

    /// <summary>
    /// 处理消除音效
    /// </summary>
    /// <param name="type"></param>
    void ProcessSound(BombType type)
    {
        // Maps the bomb type to a sound and a result index from 1 to 4. T and X shapes share the
        // same pair, and any other type plays nothing.
        if (type == BombType.FOUR)
        {
            SoundManager.Instance.PlayEffect(SoundType.Cool);
            Debug.Log("Play cool ");
            FxController.Instance.PlayResult(1);
        }
        else if (type == BombType.V_SHAPE)
        {
            SoundManager.Instance.PlayEffect(SoundType.Great);
            FxController.Instance.PlayResult(2);
        }
        else if (type == BombType.T_SHAPE)
        {
            SoundManager.Instance.PlayEffect(SoundType.Perfect);
            FxController.Instance.PlayResult(3);
        }
        else if (type == BombType.X_SHAPE)
        {
            SoundManager.Instance.PlayEffect(SoundType.Perfect);
            FxController.Instance.PlayResult(3);
        }
        else if (type == BombType.FULL_SCREEN)
        {
            SoundManager.Instance.PlayEffect(SoundType.Amazing);
            FxController.Instance.PlayResult(4);
        }
    }
}
