/*
 * Runs one cell of a board whose neighbours lie in six directions indexed 0 to 5, with i and i+3
 * treated as the two ends of one line. The cell holds its type, energy level, hp, a stack of
 * attachments and a queue of pending bomb layers, and draws itself with tk2d sprites whose
 * children Awake caches. InitDir and ClearDir keep same-type links mirrored on both pieces.
 * GetBombAndSuckInfo collects straight runs along three axes, and ProcessType sorts them into bomb
 * shapes and stamps bombType on each member. A small rainbow piece tries each neighbouring type
 * through ProcessType without stamping, then restores itself. PlayChessBomb consumes queued
 * layers: they break shields or cut hp, and the last one shows the score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 棋子类
/// </summary>
public class Chess : MotionBase
{
    /// <summary>
    /// Set true by PlayChessBomb when hp reaches zero; RefreshType then scales the piece to zero,
    /// but the object stays in place.
    /// </summary>
    private bool _isEmpty = false;                                              //是否为空
    /// <summary>
    /// IfCanMove needs this to be 0 and IfCanMoveTo needs it below 2.
    /// </summary>
    public int moveCount = 0;                                                   //中间大棋子会被吸几次
    /// <summary>
    /// Shown as "+N" by RefreshAddTime and paid into the remaining time by UseAddTime when the
    /// piece is destroyed.
    /// </summary>
    public int addTime = 0;                                                     //棋子额外时间
    public Vector2 position;                                                   //位置
    /// <summary>
    /// Handed to the board's OneRandomBoxBreak when a random box shell on this piece breaks.
    /// </summary>
    public Vector2 randomBoxTypeAndCount;                                      //随机炸弹的类型和个数
    /// <summary>
    /// NULL means no shape has claimed this piece. ProcessType and UseRainbowSr stamp a type on
    /// every member, and IfCanLongSuck and IfCanBeDetonated need NULL.
    /// </summary>
    public BombType bombType = BombType.NULL;                                   //爆炸类型
    /// <summary>
    /// Starts null and is not filled here, so it must be assigned before IfHasFog or
    /// JudgeRainbowShape runs.
    /// </summary>
    public List<Chess> aroundChessList = null;                                  //周围的棋子数组

    public HpBarCtrl hp_ctrl = null;                                            //血量的控制器
    public bool ifRefresh = false;

    /// <summary>
    /// Written by the energy setter just before the level changes; RefreshPic(true) and PlayAnim
    /// with level -2 size the sprite from it.
    /// </summary>
    public int lastEnergy = 1;                                                  //上一个等级
    /// <summary>
    /// Lowered by MinusHp and clamped to the board's JudgeTypeHp maximum by AddHp; IfCanBomb
    /// compares pending damage against it.
    /// </summary>
    public int hp = 1;                                                          //血量

    /// <summary>
    /// The board cell object under the piece; for a POND, RefreshType redraws it as the pond and
    /// hides block2.
    /// </summary>
    private GameObject block = null;                                            //障碍物
    private GameObject block2 = null;                                           //障碍物外框

    private tk2dTextMesh info_tm = null;                                        //信息框
    private tk2dTextMesh addTime_tm = null;                                     //额外时间框
    private tk2dSprite modelSprite_bottom = null;                               //棋子模型（主体）
    private tk2dSpriteAnimator modelSpriteAnim_bottom = null;                   //棋子模型动画播放器（主体）
    private tk2dSprite modelSprite_top = null;                                  //棋子模型（眼睛）
    private tk2dSpriteAnimator modelSpriteAnim_top = null;                      //棋子动画播放器（眼睛）
    private tk2dSpriteAnimator edge_light = null;                               //棋子动画播放器（波形光圈）
    private tk2dSpriteAnimator bomb_light = null;                               //棋子动画播放器（爆炸光圈）
    private tk2dSprite shadowSp = null;                                          //棋子阴影
    private tk2dSprite staticLight = null;                                       //棋子灯光，静态的一个

    private WhiteCoverCtrl wcCtrl = null;                                       //白球控制器
    private ChessType _chessType;                                               //当前棋子类型
    /// <summary>
    /// Each entry names a neighbour and its direction. The neighbour holds the mirrored entry, so
    /// links must be changed through InitDir or ClearDir and not edited on one side only.
    /// </summary>
    public List<ConnectedInfo> conInfoList = new List<ConnectedInfo>();         //当前棋子连接者棋子列表
    /// <summary>
    /// Set through the energy property so that lastEnergy and the rainbow links stay in step.
    /// </summary>
    private int _energy = 1;                                                    //棋子等级
    /// <summary>
    /// Pending hits in arrival order. A hurt of -1 marks a hit spent on a shield; any other value
    /// is hp damage that IfCanBomb adds up.
    /// </summary>
    public List<LayerBomb> layerBombList = new List<LayerBomb>();               //层级爆炸列表
    /// <summary>
    /// Used as a stack: attachmentType reports the last entry, and RemoveAttachItem searches from
    /// the end.
    /// </summary>
    private List<OneAttachment> attachmentsList = new List<OneAttachment>();
    /// <summary>
    /// Rebuilt by each GetBombAndSuckInfo call. ProcessType, CenterToConner and ChangeToCenter trim
    /// its entries in place, so it only reflects the board until the next rebuild.
    /// </summary>
    public List<OneStraightGroup> conStraightGroupList = new List<OneStraightGroup>();//一组直线组
    /// <summary>
    /// Filled by JudgeRainbowShape with the first shape found and consumed by UseRainbowSr.
    /// </summary>
    public List<ShapeJudgeResult> chessSrList = new List<ShapeJudgeResult>();  //彩虹棋子的形状情况列表
    /// <summary>
    /// Adds up hurt across the layers of one burst and returns to 0 when the last queued layer has
    /// played.
    /// </summary>
    private int hurt = 0;                                                       //累积伤害值
    /// <summary>
    /// Holds the LeanTween id so that StopTwinkle cancels only the looping scale tween.
    /// </summary>
    private int twinkleId = 0;

    /// <summary>
    /// 为空
    /// </summary>
    public bool isEmpty
    {
        set
        {
            _isEmpty = value;
        }
        get
        {
            return _isEmpty;
        }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public int energy
    {
        // Records the old level before it changes. A rainbow piece relinks because IfCanConnect
        // accepts rainbow only while it is small, so a change of level can add or drop links.
        set
        {
            lastEnergy = _energy;
            _energy = value;
            if (chessType == ChessType.RAINBOW)
            {
                InitDir();
            }
        }
        get
        {
            return _energy;
        }
    }

    /// <summary>
    /// 是否有附着
    /// </summary>
    public bool ifHasAttachment
    {
        get
        {
            return attachmentsList.Count > 0;
        }
    }

    /// <summary>
    /// 当前附着物的类型
    /// </summary>
    public AttachmentType attachmentType
    {
        get
        {
            if (attachmentsList.Count > 0)
            {
                return attachmentsList[attachmentsList.Count - 1].type;
            }
            else
            {
                return AttachmentType.NONE;
            }
        }
    }

    public ChessType chessType
    {
        // Every assignment calls InitDir, so neighbours' link lists change even when the same type
        // is written again. JudgeRainbowShape relies on this while it swaps in trial types.
        set
        {
            _chessType = value;
            InitDir();
        }
        get
        {
            return _chessType;
        }
    }

    /// <summary>
    /// Looks children up by name, so the prefab needs each named child; Find returns null for a
    /// missing one and the following GetComponent call then throws.
    /// </summary>
    void Awake()
    {
        info_tm = transform.Find("info").GetComponent<tk2dTextMesh>();                          //信息
        hp_ctrl = transform.Find("hp").GetComponent<HpBarCtrl>();                               //血量
        modelSprite_bottom = transform.Find("model_bottom").GetComponent<tk2dSprite>();         //主体图
        modelSpriteAnim_bottom = modelSprite_bottom.GetComponent<tk2dSpriteAnimator>();          //主体图动画
        modelSprite_top = transform.Find("model_top").GetComponent<tk2dSprite>();               //眼睛
        modelSpriteAnim_top = modelSprite_top.GetComponent<tk2dSpriteAnimator>();        //眼睛动画
        edge_light = transform.Find("edge_light").GetComponent<tk2dSpriteAnimator>();           //波形光圈
        // Places the wave ring at the shared bitmap offset and starts it hidden; PlayAnim hides it
        // again for every clip except SEE and SHAKE.
        edge_light.transform.localPosition = new Vector3(GameConfig.BitmapOffsetX, GameConfig.BitmapOffsetY, 0);
        edge_light.gameObject.SetActive(false);
        wcCtrl = transform.Find("white_cover").GetComponent<WhiteCoverCtrl>();                  //白球
        bomb_light = transform.Find("bomb_light").GetComponent<tk2dSpriteAnimator>();           //爆炸光圈
        shadowSp = transform.Find("shadow").GetComponent<tk2dSprite>();                         //棋子阴影
        staticLight = transform.Find("staticLight").GetComponent<tk2dSprite>();                 //棋子灯光
        addTime_tm = transform.Find("addTimeTM").GetComponent<tk2dTextMesh>();                  //额外时间
    }

    /// <summary>
    /// position must be set before SetSortingOrder, because the order offset comes from the cell.
    /// That method adds to the children's current orders rather than overwriting them.
    /// </summary>
    public void Init(Vector2 pos, GameObject block, GameObject block2)
    {
        position = pos;
        SetSortingOrder();
        this.block = block;
        this.block2 = block2;
    }

    public void StopAnim()
    {
        modelSpriteAnim_bottom.Stop();
        modelSpriteAnim_top.Stop();
    }

    /// <summary>
    /// 刷新图片
    /// </summary>
    public void RefreshPic(bool isLast = false)
    {
        StopAnim();
        SetModelSpriteRenderEnabled(true);

        string typeName = chessType.ToString().ToLower();                                                                       

        bool ifBig = ChessBoard.IsBigChess(isLast ? lastEnergy : energy);

        // Cancels any FadeTo tween and resets both sprites to white, so a piece that faded out
        // earlier is drawn opaque again.
        RefreshAlphaColor();
        wcCtrl.Hide();

        // pos1 is the normal sprite offset; pos2 goes only with the 0.85 scale that small normal
        // pieces use.
        Vector3 pos1 = new Vector3(GameConfig.BitmapOffsetX, GameConfig.BitmapOffsetY, 0f);
        Vector3 pos2 = new Vector3(-136 , -149.6f, 0f);
        // Normal pieces scale sprite, shadow and light to 0.85 when small and 1 when big; every
        // other type always uses 1 and the default offset.
        if (GameConfig.JudgeIfNormalChess(chessType))
        {
            shadowSp.scale = ifBig ? Vector3.one : 0.85f * Vector3.one;
            staticLight.scale = ifBig ? Vector3.one : 0.85f * Vector3.one;
            modelSprite_bottom.scale = ifBig ? Vector3.one : 0.85f * Vector3.one;
            modelSprite_bottom.transform.localPosition = ifBig ? pos1 : pos2;
            modelSprite_bottom.transform.localScale = Vector3.one;
        }
        else
        {
            modelSprite_bottom.scale = Vector3.one;
            modelSprite_bottom.transform.localPosition = pos1;
            modelSprite_bottom.transform.localScale = Vector3.one;
            shadowSp.scale = Vector3.one;
            staticLight.scale = Vector3.one;
        }
        modelSprite_top.transform.localPosition = pos1;

        //普通棋子眼睛
        if (GameConfig.JudgeIfNormalChess(chessType) || chessType == ChessType.RAINBOW)
        {
            modelSprite_bottom.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_" + typeName);
            if (ifBig)
            {
                modelSprite_top.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_eye");              
            }
            else
            {
                modelSprite_top.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_empty");
            } 
        }
        else
        {

            // Non-chess types never show eyes, so the top sprite is cleared before the body is
            // chosen.
            modelSprite_top.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_empty");
            switch (chessType)
            {
                case ChessType.BLOCK:
                case ChessType.MOVE_BLOCK:
                case ChessType.POND:
                case ChessType.TREASURE_BOX:
                    modelSprite_bottom.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_" + typeName);
                    break;
                case ChessType.PILLAR:
                    // The pillar sprite also depends on the background, e.g. "static_pillar_"
                    // followed by BackgroundController's bgId.
                    modelSprite_bottom.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_" + typeName + "_" + BackgroundController.Instance.bgId);
                    break;
                case ChessType.SMALL_BOSS:
                case ChessType.MIDDLE_BOSS:
                case ChessType.BIG_BOSS:
                case ChessType.NPC:
                    // Bosses and NPCs are animated rather than static; with type NULL, PlayAnim
                    // takes its non-normal branch and plays the clip named from this type plus the
                    // IDLE name.
                    PlayAnim(RoleAnimType.IDLE, -1, ChessType.NULL);
                    break;
                case ChessType.MONEY:
                    modelSpriteAnim_bottom.Library = LoadingSpriteCollection.Instance.GetOtherAnimation();
                    modelSpriteAnim_bottom.Play("money");
                    modelSprite_top.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_empty");
                    break;
            }
        }
    }

    /// <summary>
    /// 设置层级
    /// </summary>
    void SetSortingOrder()
    {
        // The base offset comes from the cell coordinates, so pieces on different cells layer by
        // board position.
        int order = ChessBoard.GetSortingOrder(position.x, position.y, 3000);
        var okSrs = GetComponentsInChildren<tk2dSprite>();
        for (int i = 0; i < okSrs.Length; i++)
        {
            if (okSrs[i].gameObject.name == "bubble")
            {
                //气泡的层级要最高
                okSrs[i].SortingOrder = 8998;
            }
            else
            {
                // Adds to the order set in the prefab, so running this a second time would add the
                // offset twice.
                okSrs[i].SortingOrder += order;
            }
        }
        var okTms = GetComponentsInChildren<tk2dTextMesh>();
        for (int i = 0; i < okTms.Length; i++)
        {
            // Text meshes sit at a fixed order above every sprite apart from the bubble and the
            // sliced sprites.
            okTms[i].SortingOrder = 8999;
        }
        var okIss = GetComponentsInChildren<tk2dSlicedSprite>();
        for (int i = 0; i < okIss.Length; i++)
        {
            // Sliced sprites get a large fixed lift on top of their prefab order.
            okIss[i].SortingOrder += 11950;
        }
        // Written after the loops, so the burst ring ends at this fixed value whatever the loop
        // added to it.
        bomb_light.GetComponent<tk2dSprite>().SortingOrder = 5990;
    }

    /// <summary>
    /// With the default NULL the type stays; any other value goes through the chessType setter and
    /// relinks neighbours before the redraw.
    /// </summary>
    public void RefreshType(ChessType type = ChessType.NULL)
    {
        if (type != ChessType.NULL)
        {
            chessType = type;
        }
        // Snaps the transform to the cell held in position and clears rotation, undoing tweens and
        // moves.
        transform.localPosition = BoardPosHelper.cellXYToPos(position);

        transform.localRotation = Quaternion.identity;
        RefreshPic();
        // Empty cells and ponds shrink to zero scale; the pond is drawn on the board's block
        // object instead.
        if (isEmpty || chessType == ChessType.POND)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }

        if (chessType == ChessType.POND)
        {
            // block comes from Init, so Init must run before RefreshType is called on a pond.
            var block_sp = block.GetComponent<tk2dSprite>();
            block_sp.SortingOrder = -3000;
            block_sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_pond");
            block2.SetActive(false);
        }
        else
        {
            block2.SetActive(true);
        }
        // Shadow, debug text, boss hp bar and extra-time label are redrawn last, after type and
        // scale are settled.
        ShowShadow();
        ShowInfo();
        RefreshHp();
        RefreshAddTime();
    }

    public void ShowShadow()
    {
        shadowSp.gameObject.SetActive(true);
    }

    public void HideShadow()
    {
        shadowSp.gameObject.SetActive(false);
    }

    public void SetModelSpriteRenderEnabled(bool enabled)
    {
        modelSpriteAnim_bottom.gameObject.renderer.enabled = enabled;
        modelSpriteAnim_top.gameObject.renderer.enabled = enabled;
    }

    /// <summary>
    /// NONE is ignored. Otherwise the object is taken from the "Attach" pool, or built new when the
    /// pool returns null, and placed on this cell under the shared attach container.
    /// </summary>
    public void AddAttachItem(AttachmentType type,int count)
    {
        if (type == AttachmentType.NONE)
        {
            return;
        }
        OneAttachment attach = null;
        var go = GameObjPool.instance.GetGameObj("Attach", true);
        if (go==null)
        {
            go = Instance.InitByLP("Attach", "Attach_" + this.name, ChessBoard.attachContainer, BoardPosHelper.cellXYToPos(position), null);
        }
        else
        {
            go.name = "Attach_" + this.name;
            go.transform.parent = ChessBoard.attachContainer;
            go.transform.localPosition = BoardPosHelper.cellXYToPos(position);
        }
        attach = go.GetComponent<OneAttachment>();

        attach.SetAttachItem(type, count);
        attach.SetSortingOrder(position);
        // Pushing onto the list makes this the piece's attachmentType. InitDir follows because ice
        // and box attachments block links.
        attachmentsList.Add(attach);
        InitDir();
    }

    /// <summary>
    /// Every attachment of the matching type gets AddCount, not just the first; with none, nothing
    /// happens.
    /// </summary>
    public void AddAttachItemCount(AttachmentType type)
    {
        for (int i = 0; i < attachmentsList.Count; i++)
        {
            if (attachmentsList[i].type == type)
            {
                attachmentsList[i].AddCount();
            }
        }
    }

    /// <summary>
    /// Adds the count of every attachment of this type; 0 when there is none.
    /// </summary>
    public int GetAttachmentCount(AttachmentType type)
    {
        int num = 0;
        for (int i = 0; i < attachmentsList.Count; i++)
        {
            if (attachmentsList[i].type == type)
            {
                num+= attachmentsList[i].count;
            }
        }
        return num;
    }

    /// <summary>
    /// BARRIER is never removed here. For other types only the topmost matching attachment is
    /// handled, and it leaves the list only when its own RemoveAttachItem returns true.
    /// </summary>
    public void RemoveAttachItem(AttachmentType type)
    {
        if (type == AttachmentType.BARRIER)
        {
            //do nothing
        }
        else
        {
            for (int i = attachmentsList.Count-1; i >= 0; i--)
            {
                if (attachmentsList[i].type == type)
                {
                    // Set whenever a matching attachment is found, even if it stays on the piece.
                    ChessBoard.Instance.iceBreakNum = 2;
                    bool ifRemove = attachmentsList[i].RemoveAttachItem();
                    if (ifRemove)
                    {
                        if (type==AttachmentType.BUBBLE)
                        {
                            ChessBoard.Instance.isNetSucked = true;
                        }
                        // The board is told about the removal before the entry leaves the list,
                        // while the position and type are still known.
                        ChessBoard.Instance.OneAttachRemove(this.position,type);
                        attachmentsList.RemoveAt(i);
                    }
                    break;
                }
            }
        }
        // Runs on every path, including BARRIER, because a removed shield can allow links again.
        InitDir();
    }

    /// <summary>
    /// Returns every attachment object to the "Attach" pool and drops all links. Unlike
    /// RemoveAttachItem, it does not relink afterwards.
    /// </summary>
    public void DestroyAttachObjs()
    {
        for (int i = 0; i < attachmentsList.Count; i++)
        {
            GameObjPool.instance.AddToPool(attachmentsList[i].gameObject, "Attach");
        }
        attachmentsList.Clear();
        ClearDir();
    }

    public bool IfContainAttachmentType(AttachmentType type)
    {
        for (int i = 0; i < attachmentsList.Count; i++)
        {
            if (attachmentsList[i].type == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置背景颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetBgColor(Color color)
    {
        modelSprite_bottom.color = color;
    }   

    /// <summary>
    /// True for the fixed obstacle types, or when any ice, box, barrier, bubble or net attachment
    /// is present.
    /// </summary>
    public bool JudgeIfUntouchable()
    {
        return chessType == ChessType.POND || chessType == ChessType.MOVE_BLOCK || chessType == ChessType.BLOCK || 
            chessType == ChessType.MONEY || chessType == ChessType.TREASURE_BOX || chessType == ChessType.PILLAR
            || IfContainAttachmentType(AttachmentType.ICE) || IfContainAttachmentType(AttachmentType.RANDOM_BOX) || IfContainAttachmentType(AttachmentType.CHESS_BOX)
            || IfContainAttachmentType(AttachmentType.BARRIER) || IfContainAttachmentType(AttachmentType.BUBBLE) || IfContainAttachmentType(AttachmentType.NET);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="type"></param>
    public void PlayAnim(string name,int energyL = -1,ChessType type = ChessType.NULL)
    {
        // The wave ring stays visible only through SEE and SHAKE; every other clip hides it.
        if (name != RoleAnimType.SEE && name != RoleAnimType.SHAKE)
        {
            edge_light.gameObject.SetActive(false);
        }
        bool ifBig = ChessBoard.IsBigChess(energyL == -1 ? energy : energyL == -2 ? lastEnergy : energyL);

        ChessType currentType = type == ChessType.NULL ? chessType : type;
        SetModelSpriteRenderEnabled(true);
        if (GameConfig.JudgeIfNormalChess(currentType))
        {
            // Big normal pieces play an "eye_" clip for SHAKE, GROW, SEE and JUMP and clear the
            // eye for anything else. Small pieces leave the eye sprite as it was.
            if (ifBig)
            {
                if (name == RoleAnimType.SHAKE || name == RoleAnimType.GROW || name == RoleAnimType.SEE || name == RoleAnimType.JUMP)
                {
                    modelSpriteAnim_top.Library = LoadingSpriteCollection.Instance.GetOtherAnimation();
                    modelSpriteAnim_top.Play("eye_" + name);
                }
                else
                {
                    modelSprite_top.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_empty");
                }                
            }

            // BOMB_LOOP enlarges the body to 1.1 and moves it; RefreshPic later restores the
            // normal scale and offset.
            if (name == RoleAnimType.BOMB_LOOP)
            {
                modelSpriteAnim_top.Library = LoadingSpriteCollection.Instance.GetOtherAnimation();
                modelSpriteAnim_top.Play("eye_" + name);
                modelSpriteAnim_bottom.Library = LoadingSpriteCollection.Instance.GetSpriteAnimation(currentType);
                modelSpriteAnim_bottom.Play(name);
                modelSprite_bottom.scale = Vector3.one;
                modelSprite_bottom.transform.localScale = 1.1f * Vector3.one;
                modelSprite_bottom.transform.localPosition = new Vector3(-176, -193.6f, 0);
            }

            if (name == RoleAnimType.SHAKE || name == RoleAnimType.FLY || name == RoleAnimType.GROW
                || name == RoleAnimType.SEE || name == RoleAnimType.JUMP)
            {
                modelSpriteAnim_bottom.Library = LoadingSpriteCollection.Instance.GetSpriteAnimation(currentType);
                modelSpriteAnim_bottom.Play(name);
            }
            // FLY flags a tween move, hides the shadow and lowers the sprites by 100. The
            // completion handler restores the 100, clears the flag and wipes all handlers, so it
            // fires once.
            if (name == RoleAnimType.FLY)
            {                
                IsTweenMove = true;
                this.HideShadow();
                ChangeSortingOrder(-100);
                modelSpriteAnim_bottom.AnimationCompleted += delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
                {
                    ChangeSortingOrder(100);
                    IsTweenMove = false;
                    modelSpriteAnim_bottom.AnimationCompleted = null;
                };
            }
        }
        else
        {
            // Non-normal types use the shared animation library with clips named "<lowercased
            // type>_<name>", e.g. the boss idle clip in RefreshPic.
            modelSpriteAnim_bottom.Library = LoadingSpriteCollection.Instance.GetOtherAnimation();
            modelSpriteAnim_bottom.Play(currentType.ToString().ToLower() + "_" + name);
        }
    }

    /// <summary>
    /// 清空棋子方向
    /// </summary>
    public void ClearDir()
    {
        // Each neighbour drops its entry for this piece first, so no neighbour keeps a one-sided
        // link after the clear.
        for (int i = 0; i < conInfoList.Count; i++)
        {
            conInfoList[i].conChess.RemoveConnectedInfo(this);
        }
        conInfoList.Clear();
    }

    /// <summary>
    /// 初始化棋子方向
    /// </summary>
    public void InitDir()
    {
        // Clearing first keeps a neighbour from holding two entries for this piece when InitDir
        // runs again.
        ClearDir();
        if (IfCanConnect())
        {
            for (int i = 0; i < 6; i++)
            {
                // GetDirChess returns -Vector2.one when the neighbouring cell in that direction is
                // off the board.
                Vector2 p = ChessBoard.Instance.GetDirChess(position, (ChessDirection)i);
                if (p != -Vector2.one)
                {
                    Chess c = ChessBoard.Instance.GetChess(p);
                    if (c.chessType == chessType && c.IfCanConnect()) //只有类型相同并且附着物不存在时才继续
                    {
                        AddDir(new ConnectedInfo(c, (ChessDirection)i));
                        // The neighbour records this piece in the direction rotated by 3 from i,
                        // which is the opposite end of the same line.
                        c.AddDir(new ConnectedInfo(this, ChessDirectionHelper.GetNearbyDirection((ChessDirection)i, 3)));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加一个棋子联合信息
    /// </summary>
    /// <param name="ci"></param>
    public void AddDir(ConnectedInfo ci)
    {
        conInfoList.Add(ci);
    }

    /// <summary>
    /// 能否被吸掉
    /// </summary>
    public bool IfCanBeSucked()
    {
        // Only big normal and big rainbow pieces refuse; every other type and size counts as
        // suckable.
        return !(chessType == ChessType.RAINBOW && IsBigChess(energy))
            && !(GameConfig.JudgeIfNormalChess(chessType) && IsBigChess(energy));
    }

    /// <summary>
    /// 能否被连接到
    /// </summary>
    public bool IfCanConnect()
    {
        // Small rainbows link too. Barrier, bubble and net do not block links here; ice and the
        // two box attachments do.
        return (GameConfig.JudgeIfNormalChess(chessType) || (chessType == ChessType.RAINBOW && !ChessBoard.IsBigChess(energy))) && !IfContainAttachmentType(AttachmentType.ICE)
            && !IfContainAttachmentType(AttachmentType.RANDOM_BOX)
            && !IfContainAttachmentType(AttachmentType.CHESS_BOX);
    }

    public Chess GetChess(Vector2 pos)
    {
        return ChessBoard.Instance.GetChess(pos);
    }

    public bool IsBigChess(int energy)
    {
        return ChessBoard.IsBigChess(energy);
    }

    /// <summary>
    /// 当前棋子能否吸附到其他棋子上
    /// </summary>
    public bool IfCanSuck()
    {
        // Reads conStraightGroupList as left by the last GetBombAndSuckInfo call; any group not
        // flagged ifConner is enough.
        for (int i = 0; i < conStraightGroupList.Count; i++)
        {
            if (!conStraightGroupList[i].ifConner)
            {
                return true;
            }
        }
        //补充 当前棋子为彩虹棋，并且周围6个位置空两个，必能吸到
        if (chessType == ChessType.RAINBOW && !IsBigChess(energy))
        {
            // Also true when, on any of the three axes, both opposite neighbours are small
            // rainbows. Directions i and i+3 are the two ends of that axis.
            for (int i = 0; i < 3; i++)
            {
                Vector2 tmp = ChessBoard.Instance.GetDirChess(position, (ChessDirection)i);
                Vector2 tmp2 = ChessBoard.Instance.GetDirChess(position, (ChessDirection)i + 3);
                if (tmp != -Vector2.one && tmp2!=-Vector2.one) 
                {
                    Chess t = GetChess(tmp);
                    Chess r = GetChess(tmp2);
                    if (t.chessType == ChessType.RAINBOW && !IsBigChess(t.energy) &&
                        r.chessType == ChessType.RAINBOW && !IsBigChess(r.energy))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获得可以当前棋子可以被吸附的方向，一般用于彩虹棋
    /// </summary>
    /// <returns></returns>
    public List<ChessDirection> GetSuckDirsList(bool ifJudge = false)
    {
        // Each group not flagged ifConner adds both ends of its axis: its own dir and the dir
        // rotated by 3.
        List<ChessDirection> resultDir = new List<ChessDirection>();
        for (int i = 0; i < conStraightGroupList.Count; i++)
        {
            if (!conStraightGroupList[i].ifConner)
            {
                resultDir.Add(conStraightGroupList[i].dir);
                resultDir.Add(ChessDirectionHelper.GetNearbyDirection(conStraightGroupList[i].dir, 3));
            }
        }
        //添加两个方向
        List<Chess> tmpList = new List<Chess>();
        if (chessType==ChessType.RAINBOW && !IsBigChess(energy))
        {
            // Each axis whose two ends hold small rainbows adds both directions, and the two
            // neighbour pieces go into tmpList in the same order.
            for (int i = 0; i < 3; i++)
            {
                Vector2 tmp = ChessBoard.Instance.GetDirChess(position, (ChessDirection)i);
                Vector2 tmp2 = ChessBoard.Instance.GetDirChess(position, (ChessDirection)i + 3);
                if (tmp != -Vector2.one && tmp2 != -Vector2.one)
                {
                    Chess t = GetChess(tmp);
                    Chess r = GetChess(tmp2);
                    if (t.chessType == ChessType.RAINBOW && !IsBigChess(t.energy) &&
                        r.chessType == ChessType.RAINBOW && !IsBigChess(r.energy))
                    {
                        resultDir.Add((ChessDirection)i);
                        resultDir.Add((ChessDirection)i + 3);
                        tmpList.Add(t);
                        tmpList.Add(r);
                    }
                }
            }
        }
        // With four or more rainbow neighbour directions, two random rainbow neighbours are
        // picked, and their directions are removed from the result. Outside a judge pass those
        // neighbours are also set to energy 3 and redrawn.
        if (chessType == ChessType.RAINBOW && tmpList.Count>=4)
        {
            // num is drawn over tmpList; the rainbow pairs' directions follow any straight-group
            // directions in resultDir, so they sit offset places further on.
            int offset = resultDir.Count - tmpList.Count;
            int num = Random.Range(0, tmpList.Count);
            if (!ifJudge)
            {
                tmpList[num].energy = 3;
                tmpList[num].RefreshType();
            }            
            tmpList.RemoveAt(num);
            resultDir.RemoveAt(num + offset);
            // After the first removal both lists are one shorter and stay paired. E.g. one
            // straight group plus two rainbow axes gives six directions, four neighbours and
            // offset 2; num 1 drops resultDir[3], and num2 then indexes the shortened lists.
            int num2 = Random.Range(0, tmpList.Count);
            if (!ifJudge)
            {
                tmpList[num2].energy = 3;
                tmpList[num2].RefreshType();
            }  
            tmpList.RemoveAt(num2);
            resultDir.RemoveAt(num2 + offset);
        }
        return resultDir;
    }

    /// <summary>
    /// 当前棋子是否可以被计算成特殊棋子的成员,不考虑小破坏力问题，仅用于判定中间或者大炸弹情况
    /// </summary>
    /// <returns></returns>
    public bool IfCanBeCalToSpecialBomb(BombType currentType)
    {
        // With NULL the piece only has to be small and linkable. Any other type needs IfCanBomb,
        // so rainbows, ponds, pillars and pieces whose pending damage already reaches hp drop out.
        bool canConnect = IfCanConnect();
        if (currentType == BombType.NULL)
        {
            return IfCanBeSucked() && canConnect;
        }
        else
        {
            bool t = false;
            if (bombType == BombType.NULL)
            {
                t = true;
            }
            else if (currentType == BombType.SMALL_DIR || currentType == BombType.CENTER || currentType== BombType.BIG_DIR)
            {
                //处理棋子本身等级 和 已经被至少爆掉一个情况下的异色计算问题
                t = true;
            }
            return IfCanBomb() && t && canConnect;
        }
    }

    /// <summary>
    /// 清除当前爆炸类型
    /// </summary>
    public void ClearBombType()
    {
        bombType = BombType.NULL;
        conStraightGroupList.Clear();
    }
    
    /// <summary>
    /// 判断有没有彩虹棋子产生的可能性
    /// </summary>
    public void DetectRainbowPos()
    {
        //第一步，检测除了4种爆炸之外，其它的情况，例如T型，X型，注意，FULL爆炸和X爆炸，就不用查了
        GetBombAndSuckInfo(BombType.NULL);
        JudgeRainbowGenPos();

        //第二步，检测大小方向情况
        GetBombAndSuckInfo(BombType.SMALL_DIR);
        JudgeRainbowGenPos();

        ClearBombType();
    }

    /// <summary>
    /// 判断彩虹棋子生成
    /// </summary>
    void JudgeRainbowGenPos()
    {
        List<Vector2> tmpRPos = new List<Vector2>();
        int cNum = 0;//表示有几个断口
        int nCNum = 0;//表示有几个没断的口或者只有一个口的情况
        // Groups all include this piece, so the distinct cell count is 1 plus each group's length
        // minus 1; two 3-long groups give 1+2+2 = 5.
        int totalNum = 1;
        for (int i = 0; i < conStraightGroupList.Count; i++)
        {
            totalNum += (conStraightGroupList[i].posList.Count - 1);
            if (conStraightGroupList[i].ifConner)
            {
                cNum++;
            }
            else
            {
                nCNum++;
            }
        }
        //1 检查大小的分界线 如中间分界线情况，包括 中间点下标为0 或者 为2的情况
        for (int i = 0; i < conStraightGroupList.Count; i++)
        {
            // A run of at least 5 counts when this piece sits at index Count/2, e.g. index 2 of 5
            // or index 3 of 6.
            if (conStraightGroupList[i].posList.Count >= 5)
            {
                if (position == conStraightGroupList[i].posList[conStraightGroupList[i].posList.Count / 2])
                {
                    tmpRPos.Add(position);
                }
            }           
        }
        //2 如果有两个以上独立的中线，则必现
        if (nCNum >= 2)
        {
            tmpRPos.Add(position);
        }
        //3 如果中心段只有1个，并且有1个以上点提供额外解口
        if (nCNum == 1 && cNum >= 1)
        {
            // Above 5 cells the spot is certain; at exactly 5 or fewer it is only offered to the
            // board at 0.5 weight.
            if (totalNum > 5)
            {
                tmpRPos.Add(position);
            }
            else
            {
                //标记当前棋子是否重用请求，尽量避免重用出现
                ChessBoard.Instance.AddPossibleRainbowDic(position, 0.5f);
            }
        }
        //4 如果中线没有，但是有2个提供额外解口
        if (nCNum == 0 && cNum >= 2)
        {
            if (totalNum > 5)
            {
                tmpRPos.Add(position);
            }
            else
            {
                //标记当前棋子是否重用请求，尽量避免重用出现
                ChessBoard.Instance.AddPossibleRainbowDic(position, 0.5f);
            }
        }

        // One position can be added more than once, one entry for each rule it met.
        for (int i = 0; i < tmpRPos.Count; i++)
        {
            ChessBoard.Instance.AddRainbowPosList(tmpRPos[i]);
        }
    }

    /// <summary>
    /// 单点统计 统计几个方向条件的情况
    /// </summary>
    public void GetBombAndSuckInfo(BombType type)
    {
        // Cleared first, so a piece that fails the checks ends with no groups at all.
        conStraightGroupList.Clear();
        if (GameConfig.JudgeIfNormalChess(chessType) && IfCanBeCalToSpecialBomb(type))//普通棋子非爆状态
        {
            // Each of the three axes is walked outward in direction i, then in direction i+3, and
            // each walk stops at the first piece that is not the same type or fails
            // IfCanBeCalToSpecialBomb.
            for (int i = 0; i < 3; i++)
            {
                List<Vector2> nbr = ChessBoard.Instance.GetOneLineChess(position, (ChessDirection)i);
                List<Vector2> nbr2 = ChessBoard.Instance.GetOneLineChess(position, (ChessDirection)i + 3);
                List<Vector2> posList = new List<Vector2>();
                List<bool> bigChessList = new List<bool>();
                int bigChessNum = 0;
                int posIndex = 1;
                int posIndex2 = 0;
                // bigChessList runs in parallel with posList, so the piece's own size is entered
                // first.
                if (IsBigChess(energy))
                {
                    bigChessNum++;
                    bigChessList.Add(true);
                }
                else
                {
                    bigChessList.Add(false);
                }
                posList.Add(position);
                //一条方向
                for (int j = 0; j < nbr.Count; j++)
                {
                    Chess tmpChess = GetChess(nbr[j]);
                    if (tmpChess.chessType == chessType && tmpChess.IfCanBeCalToSpecialBomb(type))
                    {
                        if (IsBigChess(tmpChess.energy) && GameConfig.JudgeIfNormalChess(tmpChess.chessType))
                        {
                            bigChessNum++;
                            bigChessList.Add(true);
                        }
                        else if (!IsBigChess(tmpChess.energy) && GameConfig.JudgeIfNormalChess(tmpChess.chessType))
                        {
                            bigChessList.Add(false);
                        }
                        posList.Add(tmpChess.position);
                        posIndex++;
                    }
                    else
                    {
                        break;
                    }
                }
                //另一条方向
                for (int j = 0; j < nbr2.Count; j++)
                {
                    Chess tmpChess = GetChess(nbr2[j]);
                    if (tmpChess.chessType == chessType && tmpChess.IfCanBeCalToSpecialBomb(type))
                    {
                        if (IsBigChess(tmpChess.energy) && GameConfig.JudgeIfNormalChess(tmpChess.chessType))
                        {
                            bigChessNum++;
                            // Pieces on the i+3 side are inserted at the front, so posList runs
                            // from the i+3 end to the i end and this piece sits at index
                            // posIndex2. E.g. one match on the i+3 side and two on the i side give
                            // [b1, this, a1, a2] with posIndex2 1.
                            bigChessList.Insert(0, true);
                        }
                        else if (!IsBigChess(tmpChess.energy) && GameConfig.JudgeIfNormalChess(tmpChess.chessType))
                        {
                            bigChessList.Insert(0, false);
                        }
                        posList.Insert(0, tmpChess.position);
                        posIndex2++;
                    }
                    else
                    {
                        break;
                    }
                }
                // Only runs of 3 or more cells, counting this piece, become groups.
                if (posList.Count >= 3)
                {
                    conStraightGroupList.Add(new OneStraightGroup(position, chessType, (ChessDirection)i, posIndex2, posList,bigChessList));
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the groups for this bomb type and returns the shapes found. Unless ifSpecail is
    /// set, every member of every shape gets its bombType stamped.
    /// </summary>
    public List<ShapeJudgeResult> ProcessType(BombType type, bool ifSpecail = false)
    {
        GetBombAndSuckInfo(type);
        List<ShapeJudgeResult> resultList = new List<ShapeJudgeResult>();
        int cNum = 0;
        int nCNum = 0;
        // Counts only when at least two groups exist, so with one group both counts stay 0 and X,
        // T and V cannot match.
        if (conStraightGroupList.Count >= 2)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                if (conStraightGroupList[i].ifConner)
                {
                    cNum++;
                }
                else
                {
                    nCNum++;
                }
            }
        }
        //1 判定全屏情况
        if (type == BombType.FULL_SCREEN)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                // Takes the first group that holds a big piece and spans at least 5 cells; its
                // middle cell becomes the centre.
                if (conStraightGroupList[i].bigChessNum > 0 && conStraightGroupList[i].posList.Count >= 5)
                {
                    ShapeJudgeResult s = new ShapeJudgeResult();
                    s.resultList.Add(conStraightGroupList[i]);
                    s.bigChessNum = conStraightGroupList[i].bigChessNum;
                    s.type = BombType.FULL_SCREEN;
                    s.center = conStraightGroupList[i].posList[conStraightGroupList[i].posList.Count / 2];
                    resultList.Add(s);
                    break;
                }
            }
        }
        else if (type == BombType.X_SHAPE)//2 判定X爆炸 先判定 X爆炸 --->T爆炸 ---> V爆炸
        {
            if (nCNum >= 2)//标准 X爆炸
            {
                ShapeJudgeResult s = new ShapeJudgeResult();
                s.center = position;
                s.type = BombType.X_SHAPE;
                int index = 0;
                //寻找 不能爆炸，并且长度都是3个的情况
                int index2 = -1;
                int minBigChessNum = 10000;
                // With three groups not flagged ifConner, the one holding the fewest big pieces is
                // skipped; on a tie the earliest is skipped, since the test is strict.
                if (nCNum == 3)
                {
                    for (int i = 0; i < conStraightGroupList.Count; i++)
                    {
                        if (!conStraightGroupList[i].ifConner && conStraightGroupList[i].bigChessNum < minBigChessNum)
                        {
                            index2 = i;
                            minBigChessNum = conStraightGroupList[i].bigChessNum;
                        }
                    }
                }
                int sr_bigChessNum = 0;
                for (int i = 0; i < conStraightGroupList.Count; i++)
                {
                    if (!conStraightGroupList[i].ifConner && i != index2)
                    {
                        s.resultList.Add(conStraightGroupList[i]);
                        sr_bigChessNum += conStraightGroupList[i].bigChessNum;
                        if(++index == 2) break;
                    }
                }
                // This piece is in both chosen lines, so a big piece here was counted twice; one
                // count comes off. The shape is kept only if a big piece remains.
                if (IsBigChess(energy))
                {
                    sr_bigChessNum--;
                }
                if (sr_bigChessNum > 0)
                {
                    s.bigChessNum = sr_bigChessNum;
                    resultList.Add(s);
                }
            }
        }
        else if (type == BombType.T_SHAPE)
        {
            // All but one of the groups not flagged ifConner are offered to CenterToConner, and
            // the counts move by however many it actually converted.
            if (nCNum > 1)
            {
                int convertTmp = CenterToConner(nCNum - 1);
                cNum += convertTmp;
                nCNum -= convertTmp;
                //将n-1条中心线，转换为n-1条非中心线
            }
            if (nCNum == 1 && cNum >= 1)
            {
                ShapeJudgeResult s = new ShapeJudgeResult();
                s.center = position;
                s.type = BombType.T_SHAPE;
                int index = 0;
                int index2 = 0;
                //找到数量大于等于1的大棋子数量情况
                int index3 = -1;
                int minBigChessNum = 10000;
                if (cNum > 1)
                {
                    for (int i = 0; i < conStraightGroupList.Count; i++)
                    {
                        if (conStraightGroupList[i].ifConner && conStraightGroupList[i].bigChessNum < minBigChessNum)
                        {
                            index3 = i;
                            minBigChessNum = conStraightGroupList[i].bigChessNum;
                        }
                    }
                }
                int sr_bigChessNum = 0;
                // Takes the first ifConner group and the first group not flagged ifConner, then
                // stops once it has one of each.
                for (int i = 0; i < conStraightGroupList.Count; i++)
                {
                    if (conStraightGroupList[i].ifConner && index == 0)
                    {
                        s.resultList.Add(conStraightGroupList[i]);
                        sr_bigChessNum += conStraightGroupList[i].bigChessNum;
                        index++;
                    }
                    if (!conStraightGroupList[i].ifConner && index2 == 0 && i != index3)
                    {
                        s.resultList.Add(conStraightGroupList[i]);
                        sr_bigChessNum += conStraightGroupList[i].bigChessNum;
                        index2++;
                    }
                    if (index == 1 && index2 == 1) break;
                }
                if (IsBigChess(energy))
                {
                    sr_bigChessNum--;
                }
                if (sr_bigChessNum > 0)
                {
                    s.bigChessNum = sr_bigChessNum;
                    resultList.Add(s);
                }
            }
        }
        else if (type == BombType.V_SHAPE)
        {
            if (nCNum > 0)
            {
                // All groups not flagged ifConner are offered for conversion, since a V needs none
                // left over and at least two ifConner groups.
                int convertTmp = CenterToConner(nCNum);
                cNum += convertTmp;
                nCNum -= convertTmp;
            }
            if (nCNum == 0 && cNum >= 2)
            {
                ShapeJudgeResult s = new ShapeJudgeResult();
                s.center = position;
                s.type = BombType.V_SHAPE;
                int index = 0;
                int index2 = -1;
                int minBigChessNum = 10000;
                // With three ifConner groups, the one holding the fewest big pieces is left out,
                // as in the X case.
                if (cNum == 3)
                {
                    for (int i = 0; i < conStraightGroupList.Count; i++)
                    {
                        if (conStraightGroupList[i].ifConner && conStraightGroupList[i].bigChessNum < minBigChessNum)
                        {
                            index2 = i;
                            minBigChessNum = conStraightGroupList[i].bigChessNum;
                        }
                    }
                }
                int sr_bigChessNum = 0;
                for (int i = 0; i < conStraightGroupList.Count; i++)
                {
                    if (conStraightGroupList[i].ifConner && i != index2)
                    {
                        s.resultList.Add(conStraightGroupList[i]);
                        sr_bigChessNum += conStraightGroupList[i].bigChessNum;
                        if(++index==2) break;
                    }
                }
                if (IsBigChess(energy))
                {
                    sr_bigChessNum--;
                }
                if (sr_bigChessNum > 0)
                {
                    s.bigChessNum = sr_bigChessNum;
                    resultList.Add(s);
                }
            }
        }
        else if (type == BombType.FOUR)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                //中心点是序号 2 或者 3 ，并且总长度不到5，就能放4爆炸，只有彩虹棋会遇到这么长的情况
                if (conStraightGroupList[i].posList.Count >= 4 && conStraightGroupList[i].posIndex <= 3)
                {
                    // Trims the group to its first four cells, adjusting the big count for each
                    // cell dropped; a 6-long group loses indices 4 and 5. The trim stays on the
                    // group even when no shape results.
                    for (int j = 4; j < conStraightGroupList[i].posList.Count; j++)
                    {
                        if (conStraightGroupList[i].bigChessList[j])
                        {
                            conStraightGroupList[i].bigChessNum--;
                        }
                        conStraightGroupList[i].bigChessList.RemoveAt(j);
                        conStraightGroupList[i].posList.RemoveAt(j--);
                    }
                    if (conStraightGroupList[i].bigChessNum > 0)
                    {
                        ShapeJudgeResult s = new ShapeJudgeResult();
                        s.type = BombType.FOUR;
                        s.resultList.Add(conStraightGroupList[i]);
                        s.center = conStraightGroupList[i].posList[conStraightGroupList[i].posList.Count / 2];
                        s.bigChessNum = conStraightGroupList[i].bigChessNum;
                        resultList.Add(s);
                        break;
                    }
                }
            }
        }
        else if (type == BombType.BIG_DIR)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                // Needs this piece to be big. Runs longer than 3 split into 3-long pieces ending
                // at this piece; a 3-long ifConner group is copied, and a 3-long group not flagged
                // ifConner goes to JudgeSpecialRainbowCenterPos.
                if (conStraightGroupList[i].posList.Count >= 3 && IsBigChess(energy))
                {
                    List<OneStraightGroup> bigDirList = new List<OneStraightGroup>();
                    //4 再判定大方向情况
                    if (conStraightGroupList[i].posList.Count > 3)
                    {
                        bigDirList = ChangeToConner(conStraightGroupList[i]);
                    }
                    else
                    {
                        if (conStraightGroupList[i].ifConner)
                        {
                            OneStraightGroup o2 = conStraightGroupList[i].Copy();
                            bigDirList.Add(o2);
                            // o2 is already in the list, so flipping its dir here changes the
                            // listed entry. At index 2 the piece is at the far end, so the
                            // direction is reversed to point back along the line.
                            if (o2.posIndex == 2)
                            {
                                o2.dir = ChessDirectionHelper.GetNearbyDirection(o2.dir, 3);
                            }
                        }
                        else
                        {
                            bigDirList = JudgeSpecialRainbowCenterPos(conStraightGroupList[i]);
                        }
                    }
                    for (int j = 0; j < bigDirList.Count; j++)
                    {
                        // Each piece is kept only when its middle cell is big. It then yields a
                        // BIG_DIR at the piece's index and a CENTER at the middle cell.
                        if (bigDirList[j].bigChessList[1])
                        {
                            ShapeJudgeResult s = new ShapeJudgeResult();
                            s.type = BombType.BIG_DIR;
                            s.center = bigDirList[j].posList[bigDirList[j].posIndex];
                            s.resultList.Add(bigDirList[j]);
                            s.bigChessNum = bigDirList[j].bigChessNum;
                            resultList.Add(s);

                            ShapeJudgeResult s2 = new ShapeJudgeResult();
                            s2.type = BombType.CENTER;
                            s2.center = bigDirList[j].posList[1];
                            s2.resultList.Add(bigDirList[j].Copy());
                            s2.bigChessNum = bigDirList[j].bigChessNum;
                            resultList.Add(s2);

                            // If the opposite end is big too, a second BIG_DIR centred there is
                            // added with the direction reversed.
                            int otherNum = bigDirList[j].posIndex == 0 ? 2 : 0;
                            if (bigDirList[j].bigChessList[otherNum])
                            {
                                ShapeJudgeResult s3 = new ShapeJudgeResult();
                                s3.type = BombType.BIG_DIR;
                                OneStraightGroup o2 = bigDirList[j].Copy();
                                s3.center = o2.posList[otherNum];
                                o2.dir = ChessDirectionHelper.GetNearbyDirection(o2.dir, 3);
                                s3.resultList.Add(o2);
                                s3.bigChessNum = bigDirList[j].bigChessNum;
                                resultList.Add(s3);
                            }
                        }
                    }
                }
            }
        }
        //5 判定小方向情况
        else if (type == BombType.SMALL_DIR)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                // Built like BIG_DIR without the middle-cell test and without the CENTER entry; a
                // big cell at the opposite end still adds a reversed second shape.
                if (conStraightGroupList[i].posList.Count >= 3 && IsBigChess(energy))
                {
                    List<OneStraightGroup> smallDirList = new List<OneStraightGroup>();
                    if (conStraightGroupList[i].posList.Count > 3)
                    {
                        smallDirList = ChangeToConner(conStraightGroupList[i]);
                    }
                    else
                    {
                        if (conStraightGroupList[i].ifConner)
                        {
                            OneStraightGroup o2 = conStraightGroupList[i].Copy();
                            if (o2.posIndex == 2)
                            {
                                o2.dir = ChessDirectionHelper.GetNearbyDirection(o2.dir, 3);
                            }
                            smallDirList.Add(o2);
                        }
                        else
                        {
                            smallDirList = JudgeSpecialRainbowCenterPos(conStraightGroupList[i]);
                        }
                    }
                    for (int j = 0; j < smallDirList.Count; j++)
                    {
                        ShapeJudgeResult s = new ShapeJudgeResult();
                        s.type = BombType.SMALL_DIR;
                        s.center = smallDirList[j].posList[smallDirList[j].posIndex];
                        s.resultList.Add(smallDirList[j]);
                        s.bigChessNum = smallDirList[j].bigChessNum;
                        resultList.Add(s);
                        int otherNum = smallDirList[j].posIndex == 0 ? 2 : 0;
                        if (smallDirList[j].bigChessList[otherNum])
                        {
                            ShapeJudgeResult s2 = new ShapeJudgeResult();
                            s2.type = BombType.SMALL_DIR;
                            OneStraightGroup o2 = smallDirList[j].Copy();
                            s2.center = o2.posList[otherNum];
                            o2.dir = ChessDirectionHelper.GetNearbyDirection(o2.dir, 3);
                            s2.resultList.Add(o2);
                            s2.bigChessNum = smallDirList[j].bigChessNum;
                            resultList.Add(s2);
                        }
                    }
                }
            }
        }//6 判定中心爆炸情况
        else if (type == BombType.CENTER)
        {
            for (int i = 0; i < conStraightGroupList.Count; i++)
            {
                // Only the first group not flagged ifConner counts, with this piece big; longer
                // runs are cut to this piece and its two neighbours.
                if (conStraightGroupList[i].posList.Count >= 3 && !conStraightGroupList[i].ifConner && IsBigChess(energy))
                {
                    if (conStraightGroupList[i].posList.Count > 3)
                    {
                        ChangeToCenter(conStraightGroupList[i]);
                    }
                    ShapeJudgeResult s = new ShapeJudgeResult();
                    s.type = BombType.CENTER;
                    s.center = position;
                    s.resultList.Add(conStraightGroupList[i]);
                    s.bigChessNum = conStraightGroupList[i].bigChessNum;
                    resultList.Add(s);
                    break;
                }
            }
        }
        // Every shape marks its member chesses with its bomb type. Passing ifSpecail skips the
        // marking, so a rainbow trial run leaves the board untouched.
        if (resultList.Count > 0 && !ifSpecail)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                ShapeJudgeResult s = resultList[i];
                for (int j = 0; j < s.resultList.Count; j++)
                {
                    for (int k = 0; k < s.resultList[j].posList.Count; k++)
                    {
                        GetChess(s.resultList[j].posList[k]).bombType = s.type;
                    }
                }
            }
        }
        return resultList;
    }

    /// <summary>
    /// Applies the shapes found by JudgeRainbowShape. Each shape stamps its members and turns this
    /// piece into the first line's suckType at level 3, so with several shapes the last one wins.
    /// </summary>
    public void UseRainbowSr()
    {
        for (int i = 0; i < chessSrList.Count; i++)
        {
            ShapeJudgeResult s = chessSrList[i];
            for (int j = 0; j < s.resultList.Count; j++)
            {
                for (int k = 0; k < s.resultList[j].posList.Count; k++)
                {
                    GetChess(s.resultList[j].posList[k]).bombType = s.type;
                }
            }
            //使用第一个彩虹棋的类型
            RefreshType(s.resultList[0].suckType);
            //这样有几个花费都无所谓了       
            energy = 3;
        }        
    }

    /// <summary>
    /// 中心转为非中心,将中心点位数可以组成非中心点位数的情况，并将包含的点位数个数返还
    /// </summary>
    /// <returns></returns>
    public int CenterToConner(int num)
    {
        int cNum = 0;
        // At most num lines are turned; the rest stay centre lines.
        for (int i = 0; i < conStraightGroupList.Count && cNum < num; i++)
        {
            if (conStraightGroupList[i].posList.Count > 3 && !conStraightGroupList[i].ifConner)
            {
                OneStraightGroup o = conStraightGroupList[i];
                // With this piece at index 2 or later, the cells after it are dropped so the run
                // ends here. E.g. length 4 with posIndex 2 drops index 3 and keeps 3 cells.
                if (o.posIndex >= 2)
                {
                    for (int j = o.posIndex + 1; j < o.posList.Count; j++)
                    {
                        if (o.bigChessList[j])
                        {
                            o.bigChessNum--;
                        }
                        o.bigChessList.RemoveAt(j);
                        o.posList.RemoveAt(j--);
                    }
                    o.ifConner = true;
                    cNum++;
                }
                else if (o.posList.Count - o.posIndex >= 3)
                {
                    for (int j = 0; j < o.posIndex; j++)
                    {
                        if (o.bigChessList[0])
                        {
                            o.bigChessNum--;
                        }
                        o.bigChessList.RemoveAt(0);
                        o.posList.RemoveAt(0);
                    }
                    o.posIndex = 0;
                    o.ifConner = true;
                    cNum++;
                }              
            }
        }
        return cNum;
    }
    
    /// <summary>
    /// 转换类型 中心转换为中心类型
    /// </summary>
    public void ChangeToCenter(OneStraightGroup sr)
    {
        List<Vector2> tmpList = new List<Vector2>();
        tmpList.Add(sr.posList[sr.posIndex - 1]);
        tmpList.Add(sr.posList[sr.posIndex]);
        tmpList.Add(sr.posList[sr.posIndex + 1]);
        List<bool> bigList = new List<bool>();
        bigList.Add(sr.bigChessList[sr.posIndex - 1]);
        bigList.Add(sr.bigChessList[sr.posIndex] );
        bigList.Add(sr.bigChessList[sr.posIndex + 1]);
        int num = 0;
        for (int i = 0; i < bigList.Count; i++)
        {
            if (bigList[i])
            {
                num++;
            }
        }
        sr.bigChessList = bigList;
        sr.bigChessNum = num;
        sr.posList = tmpList;
        sr.posIndex = 1;
    }

    /// <summary>
    /// 中心转换为2个边界参与的方式
    /// </summary>
    /// <returns></returns>
    public List<OneStraightGroup> ChangeToConner(OneStraightGroup sr)
    {
        List<OneStraightGroup> resultOs = new List<OneStraightGroup>();
        if (sr.posIndex >= 2)
        {
            List<Vector2> sub1 = new List<Vector2>();
            sub1.Add(sr.posList[sr.posIndex - 2]); 
            sub1.Add(sr.posList[sr.posIndex - 1]); 
            sub1.Add(sr.posList[sr.posIndex]); 
            List<bool> subBigList = new List<bool>();
            subBigList.Add(sr.bigChessList[sr.posIndex - 2]);
            subBigList.Add(sr.bigChessList[sr.posIndex - 1]);
            subBigList.Add(sr.bigChessList[sr.posIndex]);
            OneStraightGroup subStraight = new OneStraightGroup(position, sr.suckType, ChessDirectionHelper.GetNearbyDirection(sr.dir, 3), 2, sub1, subBigList);
            resultOs.Add(subStraight);
        }
        if (sr.posList.Count - sr.posIndex >= 3)
        {
            List<Vector2> sub1 = new List<Vector2>();
            sub1.Add(sr.posList[sr.posIndex]); 
            sub1.Add(sr.posList[sr.posIndex + 1]); 
            sub1.Add(sr.posList[sr.posIndex + 2]);
            List<bool> subBigList = new List<bool>();
            subBigList.Add(sr.bigChessList[sr.posIndex]);
            subBigList.Add(sr.bigChessList[sr.posIndex + 1]);
            subBigList.Add(sr.bigChessList[sr.posIndex + 2]);
            OneStraightGroup subStraight = new OneStraightGroup(position, sr.suckType, sr.dir, 0, sub1, subBigList);
            resultOs.Add(subStraight);
        }
        return resultOs;
    }

    /// <summary>
    /// 判断彩虹棋子中心大小方向爆炸情况，用于判定5长度的情况，长度为3的时候，因为有切换，所以，可以包括在7这里的逻辑里
    /// </summary>
    /// <param name="sr"></param>
    public List<OneStraightGroup> JudgeSpecialRainbowCenterPos(OneStraightGroup sr)
    {
        List<OneStraightGroup> resultSr = new List<OneStraightGroup>();
        List<Vector2> subList = new List<Vector2>();
        subList.Add(sr.posList[0]);
        subList.Add(sr.posList[1]);
        subList.Add(sr.posList[2]);
        List<bool> subBigList = new List<bool>();
        subBigList.Add(sr.bigChessList[0]);
        subBigList.Add(sr.bigChessList[1]);
        subBigList.Add(sr.bigChessList[2]);
        if (sr.bigChessList[0])
        {
            OneStraightGroup o = new OneStraightGroup(sr.posList[0], sr.suckType, sr.dir, 0, subList, subBigList);
            resultSr.Add(o);
        }
        else if (sr.bigChessList[2])
        {
            OneStraightGroup o = new OneStraightGroup(sr.posList[2], sr.suckType, ChessDirectionHelper.GetNearbyDirection(sr.dir, 3), 2, subList, subBigList);
            resultSr.Add(o);
        }
        return resultSr;
    }

    /// <summary>
    /// 能否移动
    /// </summary>
    /// <returns></returns>
    public bool IfCanMove()
    {
        // Needs a movable type and a moveCount of exactly 0.
        return IfCanMoveChessType() && moveCount == 0;
    }

    /// <summary>
    /// 能否移动到某个位置
    /// </summary>
    /// <returns></returns>
    public bool IfCanMoveTo()
    {
        return IfCanLongSuck() && moveCount < 2;
    }

    /// <summary>
    /// 虽然只是兼容移动棋子的问题，但是将各种爆炸，小图片包含进来暂时没问题
    /// </summary>
    /// <returns></returns>
    public bool IfCanMoveChessType()
    {
        // MOVE_BLOCK is not in this list, so it passes.
        return !IfContainAttachmentType(AttachmentType.ICE) && !IfContainAttachmentType(AttachmentType.RANDOM_BOX)
            && !IfContainAttachmentType(AttachmentType.CHESS_BOX) && chessType != ChessType.POND && chessType != ChessType.PILLAR
            && chessType != ChessType.BLOCK && chessType != ChessType.MONEY && chessType != ChessType.TREASURE_BOX;
    }

    /// <summary>
    /// 移除联系者棋子，这样做为了棋子倒下的时候，降低消耗，不用做过多的计算
    /// </summary>
    /// <param name="chess"></param>
    public void RemoveConnectedInfo(Chess chess)
    {
        // Only the first matching entry is removed; InitDir clears before relinking, so one entry
        // per neighbour is expected.
        for (int i = 0; i < conInfoList.Count; i++)
        {
            if (conInfoList[i].conChess == chess)
            {
                conInfoList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 移动到指定格子
    /// </summary>
    public void MoveToCell(Vector2 toPos, float time, AnimationCurve animCurve = null)
    {
        // The look of the hop is chosen by the destination cell's current type and level, read
        // before the move starts.
        Chess tmp = ChessBoard.Instance.GetChess(toPos);
        ChessType curType = tmp.chessType;
        if (GameConfig.JudgeIfNormalChess(curType) || IsBoss(curType))
        {
            // Moving onto a normal or boss cell raises this piece by 100 for the tween and lowers
            // it back when the move completes. Any other destination lowers it first and raises it
            // at the end, so the two changes cancel out.
            PlayAnim(RoleAnimType.JUMP, tmp.energy, curType);
            //在数据层会有冲突，所以，这里不把data的值改了
            ChangeSortingOrder(100);            
            OnMoveCompleteFunc += ()=>{
                ChangeSortingOrder(-100);
            };
        }
        else
        {
            ChangeSortingOrder(-100);            
            OnMoveCompleteFunc += () =>
            {
                ChangeSortingOrder(100);
            };
        }        
        MoveLocal(BoardPosHelper.cellXYToPos(toPos), time, LeanTweenType.easeInOutExpo, animCurve);
    }

    /// <summary>
    /// 改变层级
    /// </summary>
    /// <param name="value"></param>
    public void ChangeSortingOrder(int value)
    {
        // A relative shift; each change has to be matched by the opposite one, or the piece stays
        // shifted.
        modelSprite_top.SortingOrder += value;
        modelSprite_bottom.SortingOrder += value;
        shadowSp.SortingOrder += value;
        edge_light.GetComponent<tk2dSprite>().SortingOrder += value;
    }

    public void ChangeAttachSortingOrder(int value)
    {
        for (int i=0;i<attachmentsList.Count;i++)
        {
            attachmentsList[i].ChangeSortingOrder(value);
        }
    }

    public void RefreshHp()
    {
        if (IsBoss(chessType))
        {
            // Bosses only. The bar gets the fraction of hp over the board's maximum for this type.
            hp_ctrl.SetConstantValue(chessType, (float)hp / ChessBoard.Instance.JudgeTypeHp(chessType));
        }
    }

    public void ShowHp()
    {
        if (IsBoss(chessType))
        {
            hp_ctrl.ShowHpBar();
        }
    }

    /// <summary>
    /// 刷新加时
    /// </summary>
    public void RefreshAddTime()
    {
        if (addTime > 0)
        {
            addTime_tm.text = "+" + addTime;
            addTime_tm.gameObject.SetActive(true);
        }
        else
        {
            addTime_tm.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否是boss类型
    /// </summary>
    /// <param name="tmpChessType"></param>
    /// <returns></returns>
    public bool IsBoss(ChessType tmpChessType)
    {
        // NPC is not counted as a boss here.
        return tmpChessType == ChessType.SMALL_BOSS || tmpChessType == ChessType.MIDDLE_BOSS || tmpChessType == ChessType.BIG_BOSS;
    }

    public override void OnMoveComplete(object obj)
    {
        base.OnMoveComplete(obj);
        // RefreshType re-snaps the transform to the cell in position, so that field decides where
        // the piece ends after the tween.
        RefreshType();
        hp_ctrl.HideImmediate();
        DispatchEvent(new ChessEventType(ChessEventType.CHESS_MOVE_COMPELTE, position));
    }

    /// <summary>
    /// 更新info
    /// </summary>
    public void ShowInfo()
    {
        //在编辑器环境里就debug，在真机上是不debug的
        if (ChessBoard.ifDebug)
        {
            info_tm.text = (int)position.x+"  "+ (int)position.y+" "+chessType;
        }
        else
        {
            info_tm.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否可以进入爆炸
    /// </summary>
    /// <returns></returns>
    public bool IfCanBomb()
    {
        //1 如果这几个类型，肯定不能爆炸
        if (chessType == ChessType.POND || chessType == ChessType.PILLAR || chessType == ChessType.RAINBOW || isEmpty)
        {
            return false;
        }
        //2 如果爆炸列表中剩余的爆炸伤害-1 或者 伤害值大于hp值，则无法进入爆炸
        int num = 0;
        for (int i = 0; i < layerBombList.Count; i++)
        {
            if (layerBombList[i].hurt != -1)
            {
                num += layerBombList[i].hurt;
            }
        }
        // Blocks a new layer once the queued damage would already kill the piece; e.g. hp 2 with
        // two pending layers of hurt 1 gives 2 >= 2, so false.
        if (num >= hp)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 移除层级爆炸
    /// </summary>
    public void RemoveLayerBomb(LayerBomb layer)
    {
        layerBombList.Remove(layer);
    }

    public bool IfCanBeDetonated()
    {
        // Only a big normal piece that no shape has claimed qualifies, and its shields must not
        // outnumber the shield hits already queued.
        return GameConfig.JudgeIfNormalChess(chessType) && ChessBoard.IsBigChess(energy) && !IfDefenceGreaterThanHurt() && bombType == BombType.NULL;
    }

    /// <summary>
    /// 如果索引大于1的情况，例如层级3，附着物冰 2个，表示需要死三次，三次后，层级攻击伤害加1
    /// 例如层级3，附着物冰 1个，表示需要死两次，两次后，层级攻击伤害加1
    /// </summary>
    /// <returns></returns>
    bool IfDefenceGreaterThanHurt()
    {
        //1 计算伤害数量
        int num1 = 0;
        // Shield hits already queued are the layers with hurt -1.
        for (int i = 0; i < layerBombList.Count; i++)
        {
            if(layerBombList[i].hurt == -1)
            {
                num1++;
            }
        }
        //2 计算防御数量
        int num2 = 0;
        for (int i = 0; i < attachmentsList.Count; i++)
        {
            if (attachmentsList[i].type == AttachmentType.ICE ||
                attachmentsList[i].type == AttachmentType.RANDOM_BOX || attachmentsList[i].type == AttachmentType.CHESS_BOX)
            {
                num2 += attachmentsList[i].count;
            }
        }
        // Shields are the summed counts of ice and box attachments; e.g. ice count 2 against one
        // shield hit gives true, so the next layer also becomes a shield hit.
        return num2 > num1;
    }

    /// <summary>
    /// 能否长距离吸附
    /// </summary>
    public bool IfCanLongSuck()
    {
        return !IfContainAttachmentType(AttachmentType.BARRIER) && !IfContainAttachmentType(AttachmentType.BUBBLE)
            && !IfContainAttachmentType(AttachmentType.NET) && bombType == BombType.NULL;
    }

    /// <summary>
    /// 播放爆炸动画
    /// </summary>
    public void PlayChessBomb(LayerBomb layerBomb)
    {
        // The layer leaves the queue first, so GetLastLayerBomb at the end returns null only when
        // this was the last pending one.
        layerBombList.Remove(layerBomb);
        //如果类型是彩虹棋，但是当前位置不是起点位置，则会进来，这时候什么都不用做
        if (chessType == ChessType.RAINBOW && layerBomb.rootPos != position)
        {
            return;
        }

        hurt += layerBomb.hurt;
        edge_light.gameObject.SetActive(false);
        SoundManager.Instance.PlayEffect(SoundType.Bomb);          
        wcCtrl.Hide();
        // Cancels every tween on the piece, including the twinkle loop.
        LeanTween.cancel(gameObject);

        //1 如果是-1的情况
        if (layerBomb.hurt == -1)
        {
            //处理列表中 伤害为-1 的情况，然后播放盾碎情况
            layerBomb.score = 200;
            // Breaks one shield per shield hit, in this order: chess box, then random box, then
            // ice.
            if (IfContainAttachmentType(AttachmentType.CHESS_BOX))
            {
                RemoveAttachItem(AttachmentType.CHESS_BOX);
                FxController.Instance.PlayBoxBombEffect(position);
                ChessBoard.Instance.AddExtraChessType(chessType);
            }
            else if (IfContainAttachmentType(AttachmentType.RANDOM_BOX))
            {
                RemoveAttachItem(AttachmentType.RANDOM_BOX);
                FxController.Instance.PlayBoxBombEffect(position);
                ChessBoard.Instance.OneRandomBoxBreak(position, randomBoxTypeAndCount);
            }
            else
            {                
                //播放冰块被打碎动画 150ms
                RemoveAttachItem(AttachmentType.ICE);
            }
        }
        else//2 如果不是-1的情况
        {
            MinusHp(layerBomb.hurt);
            if (chessType != ChessType.BLOCK && chessType != ChessType.MOVE_BLOCK && chessType != ChessType.MONEY && chessType != ChessType.TREASURE_BOX)
            {
                // Checks only the topmost attachment, so clay, bubble or net lower down stays on.
                if (attachmentType == AttachmentType.CLAY || attachmentType == AttachmentType.BUBBLE || attachmentType==AttachmentType.NET)
                {
                    layerBomb.score = 200;
                    RemoveAttachItem(attachmentType);
                }
            }
            else
            {
                layerBomb.score = 200;
            }
            if (IsBoss(chessType))
            {
                //在fx里播放血量变化
                FxController.Instance.PlayHpChange(position, layerBomb.hurt, true);
            }
            if (hp <= 0)
            {
                if (IsBoss(chessType))
                {
                    ChessBoard.Instance.currentExistMonster--;
                    // The kill score is raised only for the big boss in death mode; other bosses
                    // only lower the board's live monster count.
                    if (Config.mode == GameMode.DeathMode && chessType == ChessType.BIG_BOSS)
                    {
                        layerBomb.score = 50000;
                    }
                }
                SetModelSpriteRenderEnabled(false);
                ChessBoard.Instance.OneChessBomb(this);
                //处理特殊类型 宝箱/ 金币/
                if (chessType == ChessType.TREASURE_BOX)
                {
                    ChessBoard.Instance.AddMoney(transform.position,GameConfig.treasureBoxMoney);
                    FxController.Instance.PlayBoxBombEffect(position);
                }
                if (chessType == ChessType.MONEY)
                {                    
                    // Unity's integer Random.Range excludes the top value, so a money piece pays 5
                    // to 9.
                    ChessBoard.Instance.AddMoney(transform.position, Random.Range(5,10));
                }
                FxController.Instance.PlayDisappearAnim(transform.position);
                //时间
                UseAddTime(transform.position);
                isEmpty = true;
            }
            else
            {
                if (chessType == ChessType.BIG_BOSS)
                {
                    SoundManager.Instance.PlayEffect(SoundType.BossHurt);
                    ChessBoard.Instance.AddHurtMonster(position);
                }                
            }
        }
        Color cr2 = ColorHelper.Instance.GetBombColor((layerBomb.seq - 1) / 3 + 1);
        FxController.Instance.PlayBombEffect(position, layerBomb.bombRound, Color.white);
        //3 只在最后一个时候播放得分情况，和隐藏阴影的情况
        if (GetLastLayerBomb() == null)
        {
            if (isEmpty)
            {
                this.HideShadow();
            }
            FxController.Instance.PlayScore(position, layerBomb.score);
            ShowMinusHp();
            hurt = 0;
        }
    }

    /// <summary>
    /// 获得最后一个棋子的爆炸情况
    /// </summary>
    /// <returns></returns>
    public LayerBomb GetLastLayerBomb()
    {
        if (layerBombList.Count >= 1)
        {
            return layerBombList[layerBombList.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// 添加爆炸层
    /// </summary>
    /// <param name="layer"></param>
    public void AddBombLayer(LayerBomb layer)
    {
        // While shields remain, a new layer is turned into a shield hit and does no hp damage.
        if (IfDefenceGreaterThanHurt())
        {
            layer.hurt = -1;
        }
        layerBombList.Add(layer);
    }

    /// <summary>
    /// 播放放大顺序动画
    /// </summary>
    public void PlayLoopGrowAnim()
    {
        PlayAnim(RoleAnimType.BOMB_LOOP);
    }

    /// <summary>
    /// 清除爆炸层
    /// </summary>
    public void ClearBombLayer()
    {
        layerBombList.Clear();
    }

    /// <summary>
    /// 播放灯光静态动画
    /// </summary>
    public void PlayLightStaticAnim()
    {
        staticLight.renderer.enabled = true;
    }

    /// <summary>
    /// 关闭灯光静态动画
    /// </summary>
    public void HideLightStaticAnim()
    {
        staticLight.renderer.enabled = false;
    }

    /// <summary>
    /// 加血量
    /// </summary>
    /// <param name="num"></param>
    public void AddHp(int num)
    {
        // Clamps at the board's maximum for this type; e.g. max 10, hp 8 and num 5 gives 10. The
        // popup still shows the full num.
        ShowHp();
        if (hp + num <= ChessBoard.Instance.JudgeTypeHp(chessType))
        {
            hp += num;
        }
        else
        {
            hp = ChessBoard.Instance.JudgeTypeHp(chessType);
        }
        hp_ctrl.SetValue(chessType, hp, ChessBoard.Instance.JudgeTypeHp(chessType));
        FxController.Instance.PlayHpChange(position, num, false);
    }

    /// <summary>
    /// 减血量
    /// </summary>
    /// <param name="num"></param>
    public void MinusHp(int num)
    {
        // No lower clamp; hp can go below zero, and PlayChessBomb treats zero or less as
        // destroyed.
        hp -= num;
    }

    /// <summary>
    /// 播放血量变化
    /// </summary>
    public void ShowMinusHp()
    {
        ShowHp();
        int maxHp = ChessBoard.Instance.JudgeTypeHp(chessType);
        int lastValue = hp_ctrl.GetValue(maxHp);
        hp_ctrl.SetValue(chessType, hp, maxHp);
    }

    /// <summary>
    /// 显示可吸附的闪烁效果
    /// </summary>
    public void ShowTwinkle()
    {
        // Stops any earlier twinkle first so only one loop runs; the repeat count -1 loops until
        // StopTwinkle or a cancel.
        StopTwinkle();
        twinkleId = LeanTween.scale(gameObject, new Vector3(1.3f, 1.3f, 1f), 0.2f)
        .setEase(LeanTweenType.easeInBounce).setLoopClamp().setRepeat(-1).uniqueId;
    }
    
    /// <summary>
    /// 消除闪烁
    /// </summary>
    public void StopTwinkle()
    {
        LeanTween.cancel(gameObject, twinkleId);
    }

    /// <summary>
    /// 增加时间
    /// </summary>
    /// <param name="position"></param>
    public void UseAddTime(Vector3 position)
    {
        //统一倒计时逻辑，特殊情况在特殊函数里单独抽取出来调用
        if (UseAddTimeWithNoSet(position))
        {
            addTime = 0;
            addTime_tm.gameObject.SetActive(false);
        }
    }

    public bool UseAddTimeWithNoSet(Vector3 position)
    {
        if (addTime > 0)
        {
            // The effect receives a callback that adds its number to the board's remaining time;
            // true means the time was handed out.
            GameHUDView.uInstance.ShowTimeEffect(position, addTime, (int num) =>
            {
                ChessBoard.Instance.AddRemainTime(num);
            });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Drops the extra time without paying it.
    /// </summary>
    public void ClearAddTime()
    {
        if (addTime > 0)
        {
            addTime = 0;
            addTime_tm.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否有烟雾覆盖
    /// </summary>
    /// <returns></returns>
    public bool IfHasFog()
    {
        // Pillars and ponds never count as fogged.
        if (chessType == ChessType.PILLAR || chessType == ChessType.POND)
        {
            return false;
        }
        if (chessType != ChessType.BLOCK && chessType != ChessType.MONEY && chessType != ChessType.MOVE_BLOCK && chessType != ChessType.NPC &&
            chessType != ChessType.RAINBOW && chessType != ChessType.TREASURE_BOX && !IfContainAttachmentType(AttachmentType.CHESS_BOX)
            && !IfContainAttachmentType(AttachmentType.RANDOM_BOX))
        {
            return false;
        }
        // True only when every neighbour is also one of the blocker types or holds a box
        // attachment; neighbours may be pillars or ponds. An empty neighbour list gives true.
        for (int i = 0; i < aroundChessList.Count; i++)
        {
            ChessType type = aroundChessList[i].chessType;
            if (type != ChessType.PILLAR && type != ChessType.POND && type != ChessType.BLOCK && type != ChessType.MONEY
                && type != ChessType.MOVE_BLOCK && type != ChessType.NPC && type != ChessType.RAINBOW && type != ChessType.TREASURE_BOX
                && !aroundChessList[i].IfContainAttachmentType(AttachmentType.CHESS_BOX) && !aroundChessList[i].IfContainAttachmentType(AttachmentType.RANDOM_BOX))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 判断是否可以遮挡某个球
    /// </summary>
    /// <param name="sr"></param>
    /// <returns></returns>
    public bool IfCanObstruct(ShapeJudgeResult sr=null)
    {
        // Fixed obstacles, ice and boxes always block.
        bool ifOk = chessType == ChessType.PILLAR || chessType == ChessType.BLOCK
            || chessType == ChessType.MONEY || chessType == ChessType.MOVE_BLOCK || chessType == ChessType.TREASURE_BOX
            || IfContainAttachmentType(AttachmentType.ICE) || IfContainAttachmentType(AttachmentType.RANDOM_BOX)
            || IfContainAttachmentType(AttachmentType.CHESS_BOX);

        bool ifOk2 = false;
        // A barrier blocks unless the given shape contains this cell; with no shape it always
        // blocks.
        if (IfContainAttachmentType(AttachmentType.BARRIER))
        {
            if (sr != null && sr.ContainOnePoint(position))
            {
                ifOk2 = false;
            }
            else
            {
                ifOk2 = true;
            }            
        }

        return ifOk || ifOk2;
    }

    public bool JudgeRainbowIfMove()
    {
        JudgeRainbowShape();
        if (chessSrList.Count>0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断彩虹棋子的情况
    /// </summary>
    public void JudgeRainbowShape()
    {
        chessSrList.Clear();
        // Only a rainbow at level 1 or below is tested; anything else leaves chessSrList empty.
        if (chessType != ChessType.RAINBOW || energy > 1)
        {
            return;
        }
        List<ChessType> tmpList = new List<ChessType>();
        for (int i = 0; i < aroundChessList.Count; i++)
        {
            ChessType curType = aroundChessList[i].chessType;
            // Distinct normal neighbour types are collected in neighbour order, which decides
            // which type is tried first.
            if (GameConfig.JudgeIfNormalChess(curType) && !tmpList.Contains(curType))
            {
                tmpList.Add(curType);
            }
        }
        bool ifRefreshType = false;
        ChessType oldType = ChessType.NULL;
        bool ifBreak = false;
        // Bomb types are tried by enum value from FULL_SCREEN down to SMALL_DIR, so this relies on
        // that ordering.
        for (int j = (int)BombType.FULL_SCREEN; j >= (int)BombType.SMALL_DIR; j--)
        {
            for (int i = 0; i < tmpList.Count; i++)
            {
                if (!ifRefreshType)
                {
                    // Each trial makes this piece a big piece of the neighbour's type. ProcessType
                    // runs with ifSpecail set, so no bombType is stamped, and the first non-empty
                    // result ends both loops.
                    energy = 3;
                    oldType = chessType = tmpList[i];//虚构棋子类型
                    List<ShapeJudgeResult> resultList = ProcessType((BombType)j, true);
                    if (resultList.Count > 0)
                    {
                        ifRefreshType = true;
                        chessSrList = resultList;
                        ifBreak = true;//可以吸附
                        break;
                    }
                }
            }
            if (ifBreak)
            {
                break;
            }
        }
        if (chessSrList.Count > 0)
        {
            ShapeJudgeResult s = chessSrList[0];
            for (int i = 0; i < s.resultList.Count; i++)
            {
                OneStraightGroup o = s.resultList[i];
                // Each line of the chosen shape animates link by link, using the direction from
                // its first cell to its second.
                int dir = ChessBoardHelper.GetTwoPointDirection(o.posList[0], o.posList[1]);
                for (int j = 0; j < o.posList.Count - 1; j++)
                {
                    FxController.Instance.PlayConnectAnim(o.posList[j], dir, 4);
                }
            }
        }
        // Restoring type and level relinks the piece as a rainbow. When any type was tried,
        // lastEnergy is left at the trial level 3.
        chessType = ChessType.RAINBOW;//判定完，还原棋子类型为彩虹棋
        energy = 1;//判定完彩虹棋重置棋子等级
        ClearBombType();
    }

    /// <summary>
    /// 播放爆炸光圈
    /// </summary>
    public void PlayBombLight(float scale = 1)
    {
        bomb_light.Stop();
        bomb_light.gameObject.SetActive(true);
        bomb_light.transform.localScale = Vector3.one * scale;
        bomb_light.Play("bomb_light");
        // The handler hides the ring and wipes all completion handlers, so each call's handler
        // fires once.
        bomb_light.AnimationCompleted += delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            bomb_light.gameObject.SetActive(false);
            bomb_light.AnimationCompleted = null;
        };
    }

    public void FadeTo(float alpha,float time)
    {
        //染色
        LeanTweenExtension.setSprite(LeanTween.alpha(modelSprite_bottom.gameObject, alpha, time));
        LeanTweenExtension.setSprite(LeanTween.alpha(modelSprite_top.gameObject, alpha, time));
    }

    void RefreshAlphaColor()
    {
        // Stopping the alpha tweens before setting white keeps a running fade from overwriting the
        // reset.
        LeanTween.cancel(modelSprite_bottom.gameObject);
        LeanTween.cancel(modelSprite_top.gameObject);
        modelSprite_bottom.color = Color.white;
        modelSprite_top.color = Color.white;
    }

    public void PlayRainbowBeSuckEffect()
    {
        edge_light.gameObject.SetActive(false);
        FadeTo(0, 0.6f);
        PlayBombLight();
        wcCtrl.AlphaChange(0.3f, 0, 8);
        this.HideShadow();
        // Fades over 0.6s and shrinks to 0.3 scale while the burst ring plays.
        Scale(Vector3.one*0.3f, 0.3f, LeanTweenType.linear);
    }

    public bool IfCanOtherBomb()
    {
        // A piece with a barrier can take another bomb only after a shape has claimed it; pieces
        // without one only need IfCanBomb.
        return ((IfContainAttachmentType(AttachmentType.BARRIER) && bombType != BombType.NULL) || !IfContainAttachmentType(AttachmentType.BARRIER)) && IfCanBomb();
    }

    /// <summary>
    /// 播放预备爆炸缩小效果
    /// </summary>
    public void PlayNormalPreBombEffect(Vector2 tar)
    {
        edge_light.gameObject.SetActive(false);
        FadeTo(0, 1);
        PlayBombLight();
        //如果是大的情况，则不用处理
        if (IsBigChess(energy))
        {
            tar = -Vector2.one;
        }
        wcCtrl.PlayWhiteBallAnim(gameObject, tar);
        HideShadow();
    }

    public void PlayJumpOut()
    {
        // Starts at zero scale and pops in with an elastic ease over genTime, while MoveBack is
        // given a point 120 units above the current spot.
        transform.localScale = Vector3.zero;
        Scale(Vector3.one, GameConfig.genTime, LeanTweenType.easeOutElastic, AnimCurveHelper.Instance.animCurve1);
        MoveBack(GameConfig.genTime, transform.localPosition + new Vector3(0,120,0));
    }
}
