/*
 * Plays the board's visual feedback in a Unity scene: one-shot sprite animations, particle bursts,
 * tweened arrows and beams, floating score and HP text, fog tiles, selection markers and ambient
 * environment effects. Awake records a static instance, locates the FX and UI containers by tag,
 * loads prefabs and builds the environment objects, so every later call relies on Awake having run
 * first. Almost every effect follows the same cycle: take an object from GameObjPool under a
 * string key, or instantiate one when the pool returns null, then place it with
 * BoardPosHelper.cellXYToPos, play it, and return it under the same key when its animation, move
 * or wait ends. A few effects are tracked in lists or dictionaries instead and go back to the pool
 * only when a matching Stop, Destroy or Clear method runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Singleton-style effects hub; callers reach it through Instance, which stays null until Awake has
/// run on the scene object.
/// </summary>
public class FxController : FLEventDispatcherMono
{

    /// <summary>
    /// Set in Awake and never cleared, so with more than one FxController in a scene the last one
    /// to wake wins.
    /// </summary>
    private static FxController _instance;

    //数据表
    List<GameObject> environmentList = new List<GameObject>();
    /// <summary>
    /// Particle prefabs indexed by round minus one: PlayParticleBombEffect maps round 1 to index 0
    /// and round 4 to index 3.
    /// </summary>
    List<GameObject> bombEffectList = new List<GameObject>();
    /// <summary>
    /// Connection animations stay here until DestroyAllConnectAnim pools them, because
    /// PlayConnectAnim never returns them on its own.
    /// </summary>
    List<GameObject> connObjList = new List<GameObject>();
    /// <summary>
    /// Looping move arrows kept alive until StopMoveArrowAnim fades and pools them.
    /// </summary>
    List<GameObject> arrowList = new List<GameObject>();

    /// <summary>
    /// Key is the cell's Vector2.ToString() joined to the direction number, so a cell such as (3,4)
    /// with direction 2 gives "(3.0, 4.0)2"; one arrow per cell and direction.
    /// </summary>
    Dictionary<string, MotionBase> dirArrowDic = new Dictionary<string, MotionBase>();

    /// <summary>
    /// Fog sprites currently on the board; RefreshFog pools all of them before placing new ones.
    /// </summary>
    List<GameObject> fogList = new List<GameObject>();

    /// <summary>
    /// 引用
    /// </summary>
    private Transform uiContainer;
    /// <summary>
    /// Parent for board-space effects; cellXYToPos results are used as local positions under it.
    /// </summary>
    private Transform fxContainer;
    /// <summary>
    /// Created hidden in Awake with a MotionBase attached; no shown method here activates it.
    /// </summary>
    private GameObject result;

    //选中框
    List<MeshRenderer> selectedBgList = null;

    //计分框
    private Dictionary<Vector2, GameObject> existScoreDir = null;
    /// <summary>
    /// Each model field holds a loaded prefab that is cloned whenever the pool has no spare object
    /// for its key.
    /// </summary>
    GameObject fullScreenEffectModel;
    GameObject rayDiuModel;
    GameObject reachTagetModel;
    GameObject fanShapedEffectModel;
    GameObject bigLineBombModel;
    GameObject smallLineBombModel;
    GameObject hitEffectModel;

    /// <summary>
    /// Declared but not assigned by any method here.
    /// </summary>
    GameObject waterEffect;
    /// <summary>
    /// Single persistent animator created in InitBoardLineEffect and replayed with random clips, so
    /// it is never pooled.
    /// </summary>
    tk2dSpriteAnimator boardLineEffect;

    /// <summary>
    /// Order matters: the containers must be found before LoadBombParticleResources, because
    /// InitEnvirionment parents its objects under uiContainer. FindGameObjectWithTag returns null
    /// when no object has the tag, and .transform then throws.
    /// </summary>
    void Awake()
    {
        _instance = this;
        fxContainer = GameObject.FindGameObjectWithTag(GameTag.FX_CONTAINER).transform;
        uiContainer = GameObject.FindGameObjectWithTag(GameTag.UI_CONTAINER).transform;
        // Created here rather than at the field so the dictionary exists before any PlayScore
        // call.
        existScoreDir = new Dictionary<Vector2, GameObject>();
        result = (GameObject)Instantiate(ChessBoard.animModel);
        result.name = "result";
        result.transform.parent = uiContainer;
        // The hidden result object is given a MotionBase so it can be tweened later like other
        // moving effects.
        result.AddComponent<MotionBase>();

        result.SetActive(false);

        LoadBombParticleResources();
    }

    void Start()
    {
        // Runs as a coroutine because the animator loop inside never ends; it lives as long as
        // this MonoBehaviour is enabled.
        StartCoroutine(InitBoardLineEffect());
    }

    IEnumerator InitBoardLineEffect()
    {
        boardLineEffect = ((GameObject)GameObject.Instantiate(ChessBoard.animModel)).GetComponent<tk2dSpriteAnimator>();
        boardLineEffect.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        boardLineEffect.transform.parent = fxContainer;
        // Fixed at cell (4,4), so the board-line effect always plays from that one board position.
        boardLineEffect.transform.localPosition = BoardPosHelper.cellXYToPos(new Vector2(4, 4));
        boardLineEffect.name = "boardLineEffect";

        // Endless loop: the integer Random.Range excludes its upper bound, so the wait is 4, 5 or
        // 6 seconds and the clip suffix is 1 to 6, for example "board_line_effect_3".
        while (true)
        {
            int randomTime = Random.Range(4, 7);
            yield return new WaitForSeconds(randomTime);
            var rand = Random.Range(1, 7);
            boardLineEffect.Play("board_line_effect_" + rand);
        }
    }

    public static FxController Instance
    {
        get
        {
            return _instance;
        }
    }

    //加载爆炸动效资源
    private void LoadBombParticleResources()
    {
        // The add order sets the index each round uses, so these four loads must stay in this
        // sequence.
        bombEffectList.Add(Resources.Load("bomb_effect_1") as GameObject);
        bombEffectList.Add(Resources.Load("bomb_effect_2") as GameObject);
        bombEffectList.Add(Resources.Load("bomb_effect_3") as GameObject);
        bombEffectList.Add(Resources.Load("bomb_effect_4") as GameObject);

        rayDiuModel = Resources.Load("ray_diudiudiu") as GameObject;
        bigLineBombModel = Resources.Load("big_line_bomb_effect") as GameObject;
        smallLineBombModel = Resources.Load("small_line_bomb_effect") as GameObject;
        hitEffectModel = Resources.Load("pillar_hit_effect") as GameObject;
        reachTagetModel = Resources.Load("heart_complete_effect") as GameObject;
        // fanShapedEffectModel is not among these loads.
        fullScreenEffectModel = Resources.Load("ring_full_screen_bomb") as GameObject;

        InitEnvirionment();
    }

    /// <summary>
    /// Builds three particle environment objects under uiContainer, each with every child
    /// ParticleSystem at sorting order 6010, above the 6000 to 6009 values used by the other
    /// effects in this class. All three start inactive and SetEnvironment turns on exactly one.
    /// </summary>
    private void InitEnvirionment()
    {
        GameObject e1 = Instantiate(Resources.Load("environment_effect") as GameObject) as GameObject;
        e1.name = "environment1";
        e1.transform.parent = uiContainer;
        e1.transform.localPosition = new Vector3(768, 1024, 0);
        ParticleSystem[] childEffects = e1.GetComponentsInChildren<ParticleSystem>();
        int count = childEffects.Length;
        for (int i = 0; i < count; i++)
        {
            childEffects[i].renderer.sortingOrder = 6010;
        }

        GameObject e2 = Instantiate(Resources.Load("environment_leaves_effect") as GameObject) as GameObject;
        e2.name = "environment2";
        e2.transform.parent = uiContainer;
        e2.transform.localPosition = new Vector3(768, 1024, 0);
        childEffects = e2.GetComponentsInChildren<ParticleSystem>();
        count = childEffects.Length;
        for (int i = 0; i < count; i++)
        {
            childEffects[i].renderer.sortingOrder = 6010;
        }

        GameObject e3 = Instantiate(Resources.Load("environment_snow_effect") as GameObject) as GameObject;
        e3.name = "environment3";
        e3.transform.parent = uiContainer;
        // The third object sits at a y of 2048, unlike the 1024 of the other two.
        e3.transform.localPosition = new Vector3(768, 2048, 0);
        childEffects = e3.GetComponentsInChildren<ParticleSystem>();
        count = childEffects.Length;
        for (int i = 0; i < count; i++)
        {
            childEffects[i].renderer.sortingOrder = 6010;
        }
        e1.SetActive(false);
        e2.SetActive(false);
        e3.SetActive(false);
        environmentList.Add(e1);
        environmentList.Add(e2);
        environmentList.Add(e3);
    }

    /// <summary>
    /// Shows exactly one environment: id 2 turns on index 1, id 4 turns on index 2, and any other
    /// id, including 0 or negatives, falls back to index 0.
    /// </summary>
    public void SetEnvironment(int id)
    {
        if (id == 2)
        {
            environmentList[2].SetActive(false);
            environmentList[1].SetActive(true);
            environmentList[0].SetActive(false);
        }
        else if (id == 4)
        {
            environmentList[2].SetActive(true);
            environmentList[1].SetActive(false);
            environmentList[0].SetActive(false);
        }
        else
        {
            environmentList[2].SetActive(false);
            environmentList[1].SetActive(false);
            environmentList[0].SetActive(true);
        }
    }

    /// <summary>
    /// When the pool has nothing, the new clone gets sorting order 6000; a pooled object keeps
    /// whatever order it had before.
    /// </summary>
    public void PlaySuckEffect(Vector2 position)
    {
        GameObject suckEffect = GameObjPool.instance.GetGameObj("suck_effect", true);
        if (suckEffect == null)
        {
            suckEffect = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = suckEffect.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }

        suckEffect.transform.parent = fxContainer;
        suckEffect.transform.localPosition = BoardPosHelper.cellXYToPos(position);

        tk2dSpriteAnimator anim = suckEffect.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        anim.Play("suck_effect");
        // The handler clears every AnimationCompleted subscriber after it runs, so a pooled
        // animator does not fire stale callbacks, and pool the wrong object, when it is reused.
        anim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(suckEffect, "suck_effect");
            anim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Same pooled one-shot pattern as PlaySuckEffect, with the effect also turned to face dir.
    /// </summary>
    public void PlayBeSuckedEffect(Vector2 position,ChessDirection dir)
    {
        GameObject suckEffect = GameObjPool.instance.GetGameObj("be_sucked_effect", true);
        if (suckEffect == null)
        {
            suckEffect = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = suckEffect.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }

        suckEffect.transform.parent = fxContainer;
        suckEffect.transform.localPosition = BoardPosHelper.cellXYToPos(position);
        // Rotation is reset before Rotate because Rotate is relative; without this a reused object
        // would add its old angle. Each direction step is -60 degrees, so direction 2 gives -120.
        suckEffect.transform.localRotation = Quaternion.identity;
        suckEffect.transform.Rotate(0, 0, -60 * (int)dir);

        tk2dSpriteAnimator anim = suckEffect.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        anim.Play("be_sucked_effect");
        anim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(suckEffect, "be_sucked_effect");
            anim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Not called anywhere here. Two water sprites tween back and forth forever between x 616 and
    /// 920, in opposite directions, with LeanTween ping-pong and a loop count of -1.
    /// </summary>
    private void InitWaterEffect()
    {
        GameObject Sample = Resources.Load("SpriteModel") as GameObject;
        tk2dSprite water0 = ((GameObject)Instantiate(Sample)).GetComponent<tk2dSprite>();
        tk2dSprite water1 = ((GameObject)Instantiate(Sample)).GetComponent<tk2dSprite>();

        water0.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_water");
        water1.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_water");

        water0.scale = Vector3.one * 8;
        water1.scale = Vector3.one * 8;

        water0.transform.parent = fxContainer;
        water1.transform.parent = fxContainer;

        // The two sprites are one apart in sorting order so that water0 draws above water1 where
        // they overlap.
        water0.SortingOrder = -2998;
        water1.SortingOrder = -2999;

        Vector3 pos0 = new Vector3(920, 1050, 0);
        Vector3 pos1 = new Vector3(616, 950, 0);

        water0.transform.localPosition = pos0;
        water1.transform.localPosition = pos1;

        LeanTween.moveLocal(water0.gameObject, new Vector3(616, 1050, 0), 2f).setLoopCount(-1).setLoopPingPong();
        LeanTween.moveLocal(water1.gameObject, new Vector3(920, 950, 0), 2f).setLoopCount(-1).setLoopPingPong();
    }

    /// <summary>
    /// Prewarms the "score" pool up to num entries: with 3 already pooled and num 10, lack is 7 and
    /// seven text objects are created. A zero or negative lack adds nothing.
    /// </summary>
    public void InitScore(int num)
    {
        int lack = num - GameObjPool.instance.GetGameObjNum("score");
        if (lack > 0)
        {
            for (int i = 0; i < lack; i++)
            {
                GameObject text2 = (GameObject)Instantiate(ChessBoard.textModel);
                GameObjPool.instance.AddToPool(text2, "score");
            }
        }
    }

    /// <summary>
    /// Plays only when both cells pass the board range check, so an off-board end silently skips
    /// the effect.
    /// </summary>
    public void PlayLightning(Vector2 from, Vector2 to)
    {
        if (ChessBoard.Instance.JudgeVector2InRange(from) && ChessBoard.Instance.JudgeVector2InRange(to))
        {
            Vector3 fromWorld = BoardPosHelper.cellXYToPos(from, -1);
            Vector3 toWorld = BoardPosHelper.cellXYToPos(to, -1);
            PlayLight(fromWorld, toWorld);
        }
    }

    /// <summary>
    /// Coroutine that waits one frame before spawning the double-suck animation at pos.
    /// </summary>
    public IEnumerator PlayDoubleSuckEffect(Vector2 pos)
    {
        yield return null;
        GameObject dSuckEffect = GameObjPool.instance.GetGameObj("double_suck_effect", true);
        if (dSuckEffect == null)
        {
            dSuckEffect = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = dSuckEffect.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }
        dSuckEffect.transform.parent = fxContainer;
        dSuckEffect.transform.localPosition = BoardPosHelper.cellXYToPos(pos);

        tk2dSpriteAnimator anim = dSuckEffect.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        anim.Play("double_suck_effect");
        anim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(dSuckEffect, "double_suck_effect");
            anim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Turns the animated sprite so its up axis faces the target, then moves it there over
    /// GameConfig.lightningTime and pools it once the move completes.
    /// </summary>
    public void PlayLight(Vector3 fromWorld, Vector3 toWorld)
    {

        SoundManager.Instance.PlayEffect(SoundType.MoveBeLight);
        GameObject lightDir = GameObjPool.instance.GetGameObj("light", true);
        // A MotionBase is added only to fresh clones; pooled "light" objects are expected to carry
        // one from their first use.
        MotionBase mb;
        if (lightDir == null)
        {
            lightDir = Instantiate(ChessBoard.animModel) as GameObject;
  
            mb = lightDir.AddComponent<MotionBase>();
        }
        else
        {
            mb = lightDir.GetComponent<MotionBase>();
        }
      


        // Vector3.Angle is unsigned (0 to 180 degrees from up), so the sign comes from the x
        // comparison. A target straight to the right gives 90 and Rotate(-90); one straight to the
        // left gives -90 and Rotate(90).
        float angle = 0;
        if (toWorld.x > fromWorld.x)
        {
            angle = Vector3.Angle(new Vector3(0, 1, 0), toWorld - fromWorld);
        }
        else
        {
            angle = -Vector3.Angle(new Vector3(0, 1, 0), toWorld - fromWorld);
        }

        lightDir.name = "lightDir_from:" + fromWorld + "_to:" + toWorld;
        lightDir.transform.parent = uiContainer;
        lightDir.transform.localRotation = Quaternion.identity;
        lightDir.transform.localPosition = fromWorld;
        lightDir.transform.Rotate(0, 0, -angle);


        tk2dSpriteAnimator spAnim = lightDir.GetComponent<tk2dSpriteAnimator>();
        spAnim.Play("lightning");


        mb.MoveLocal(toWorld, GameConfig.lightningTime);
        // This handler is added with += on every call, and nothing here clears earlier ones from a
        // reused MotionBase.
        mb.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(lightDir, "light");
        };
    }

    /// <summary>
    /// 光线动画，可自定义 光线飞行时长
    /// </summary>
    /// <param name="fromWorld"></param>
    /// <param name="toWorld"></param>
    /// <param name="lightTime"></param>
    public void PlayLightDiuDiuDiu(Vector3 fromWorld, Vector3 toWorld, float lightTime)
    {
        SoundManager.Instance.PlayEffect(SoundType.MoveBeLight);
        GameObject lightDir = GameObjPool.instance.GetGameObj("lightOther", false);
        MotionBase mb;
        if (lightDir == null)
        {
            lightDir = Instantiate(rayDiuModel) as GameObject;
            ParticleSystem[] dlist = lightDir.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0, count = dlist.Length; i < count; i++)
            {
                dlist[i].renderer.sortingOrder = 6009;
            }
            mb = lightDir.AddComponent<MotionBase>();
        }
        else
        {
            mb = lightDir.GetComponent<MotionBase>();
        }

        lightDir.name = "lightDir_from:" + fromWorld + "_to:" + toWorld;
        lightDir.transform.parent = uiContainer;
        lightDir.transform.localRotation = Quaternion.identity;
        lightDir.transform.localPosition = fromWorld;
        lightDir.SetActive(true);

        // Only the destination is multiplied by GameConfig.cameraRatio; the start position is used
        // as given.
        mb.MoveLocal(toWorld * GameConfig.cameraRatio, lightTime);
        mb.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(lightDir, "lightOther");
        };
    }

    public void PlayReachOneTarget(Vector2 pos)
    {
    }

    /// <summary>
    /// Same one-shot pooled animation pattern; SetActive(true) is called explicitly here, unlike
    /// the suck effects.
    /// </summary>
    public void PlayBoxBombEffect(Vector2 pos)
    {
        GameObject obj = GameObjPool.instance.GetGameObj("box_bomb_effect", false);
        if (obj == null)
        {
            obj = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = obj.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }

        obj.transform.parent = fxContainer;
        obj.transform.localPosition = BoardPosHelper.cellXYToPos(pos);
        obj.SetActive(true);

        tk2dSpriteAnimator boxBombAnim = obj.GetComponent<tk2dSpriteAnimator>();
        boxBombAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        boxBombAnim.Play("box_bomb");
        boxBombAnim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(obj, "box_bomb_effect");
            boxBombAnim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Unlike most effects, this connection animation is not returned to the pool when it ends; it
    /// is kept in connObjList until DestroyAllConnectAnim.
    /// </summary>
    public void PlayConnectAnim(Vector2 pos, int dir, int sortingOrder)
    {
        GameObject connObj = GameObjPool.instance.GetGameObj("ConnectAnim", true);
        tk2dSprite sp = null;
        if (connObj == null)
        {
            connObj = Instantiate(ChessBoard.animModel) as GameObject;

        }
        sp = connObj.GetComponent<tk2dSprite>();
        sp.SortingOrder = sortingOrder;
        // Color is reset to white so that a tint left on a pooled sprite does not carry over.
        sp.color = Color.white;
        connObj.transform.parent = fxContainer;
        connObj.transform.localPosition = BoardPosHelper.cellXYToPos(pos);
        connObj.transform.rotation = Quaternion.identity;
        connObj.transform.Rotate(0, 0, -60 * dir);
        tk2dSpriteAnimator spAnim = connObj.GetComponent<tk2dSpriteAnimator>();
        spAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        spAnim.Play("effect_connect");
        connObjList.Add(connObj);
    }

    /// <summary>
    /// Pools every tracked connection animation and then empties the list, so a second call does
    /// nothing.
    /// </summary>
    public void DestroyAllConnectAnim()
    {
        for (int i = 0, count = connObjList.Count; i < count; i++)
        {
            GameObjPool.instance.AddToPool(connObjList[i], "ConnectAnim");
        }
        connObjList.Clear();
    }

    /// <summary>
    /// Slides an arrow from fromPos to toPos over 0.3 seconds and, with loop clamp, snaps back to
    /// the start each loop; it repeats until StopMoveArrowAnim.
    /// </summary>
    public void PlayMoveArrowAnim(Vector2 fromPos, Vector2 toPos, int dir)
    {
        GameObject connObj = GameObjPool.instance.GetGameObj("move_arrow_effect", true);
        tk2dSprite sp = null;
        if (connObj == null)
        {
            // A fresh arrow gets its sprite and sorting order 2 here; a pooled one keeps the
            // settings it already has.
            connObj = Instantiate(ChessBoard.spriteModel) as GameObject;
            sp = connObj.GetComponent<tk2dSprite>();
            sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_suck_arrow");
            sp.SortingOrder = 2;
        }
        else
        {
            sp = connObj.GetComponent<tk2dSprite>();
        }

        sp.color = Color.white;
        connObj.transform.parent = fxContainer;
        connObj.transform.localPosition = BoardPosHelper.cellXYToPos(fromPos);
        connObj.transform.localRotation = Quaternion.identity;
        connObj.transform.Rotate(0, 0, -60 * dir);
        LeanTween.moveLocal(connObj, BoardPosHelper.cellXYToPos(toPos), 0.3f).setLoopCount(-1).setLoopClamp();
        arrowList.Add(connObj);
    }

    /// <summary>
    /// Fades every tracked arrow to zero alpha over 0.4 seconds, then waits the same 0.4 seconds
    /// before cancelling the endless move tweens and pooling them. Cancelling earlier would freeze
    /// the arrows before the fade finishes.
    /// </summary>
    public IEnumerator StopMoveArrowAnim()
    {
        for (int i = 0, count = arrowList.Count; i < count; i++)
            LeanTween.alpha(arrowList[i], 0f, 0.4f).setSprite();
        yield return new WaitForSeconds(0.4f);
        for (int i = 0, count = arrowList.Count; i < count; i++)
        {
            LeanTween.cancel(arrowList[i]);
            GameObjPool.instance.AddToPool(arrowList[i], "move_arrow_effect");
        }
        arrowList.Clear();
    }


    /// <summary>
    /// Spawns at most one looping arrow per cell and direction, keyed in dirArrowDic; a repeat call
    /// with the same pos and dir returns at once.
    /// </summary>
    public void PlayArrowAnim(Vector2 pos, int dir, int dis = 3)
    {
        string key=pos.ToString()+dir.ToString();
        if(dirArrowDic.ContainsKey(key))
        {
            return;
        }

        GameObject connObj = GameObjPool.instance.GetGameObj("move_dir_arrow_effect", true);
        tk2dSprite sp = null;
        MotionBase mb = null;
        if (connObj == null)
        {
            connObj = Instantiate(ChessBoard.spriteModel) as GameObject;
            sp = connObj.GetComponent<tk2dSprite>();
            sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_arrow");
            sp.SortingOrder = 6000;
            mb = connObj.AddComponent<MotionBase>();
        }
        else
        {
            sp = connObj.GetComponent<tk2dSprite>();
            mb = connObj.GetComponent<MotionBase>();
        }
        
        sp.color = Color.white;
        connObj.transform.parent = fxContainer;
        connObj.transform.localPosition = BoardPosHelper.cellXYToPos(pos);
        connObj.transform.localRotation = Quaternion.identity;
        connObj.transform.Rotate(0, 0, -60 * dir);
        // The arrow travels dis - 1 cells at 0.4 seconds per cell: the default dis of 3 gives 2
        // cells in 0.8 seconds, and dis 1 gives zero distance and zero time.
        Vector2 dis_pos = ChessBoardHelper.GetChessDirPos(pos, (ChessDirection)dir, dis - 1);
        mb.MoveLocalAndLoopClamp(BoardPosHelper.cellXYToPos(dis_pos), (dis - 1) * 0.4f);
        dirArrowDic.Add(key, mb);
    }

    /// <summary>
    /// Stops every looping arrow and pools it once its MotionBase reports the move complete; the
    /// dictionary is cleared at once, so new arrows can be keyed again before the old ones are
    /// pooled.
    /// </summary>
    public void StopArrowAnim()
    {
        foreach (var item in dirArrowDic)
        {
            item.Value.StopMoveLocalLoopAndClamp();
            GameObject tar = item.Value.gameObject;
            item.Value.OnMoveCompleteFunc += () =>
            {
                GameObjPool.instance.AddToPool(tar, "move_dir_arrow_effect");
            };
        }
        dirArrowDic.Clear();

    }

    /// <summary>
    /// Stretches a line-bomb sprite along the direction with a y scale of dis / 9: dis 3 gives
    /// 0.333 and dis 9 gives 1. Big bombs keep full width 1 and small ones use 0.5.
    /// </summary>
    public void PlayLineBombEffect(Vector2 from, int dir, bool isBig, int dis)
    {
        Vector3 fromWorld;
        Vector3 toWorld;

        fromWorld = BoardPosHelper.cellXYToPos(from, -30);

        GameObject lightDir = GameObjPool.instance.GetGameObj("lineBomb", true);
        tk2dSprite sp;
        if(lightDir == null)
        {
             lightDir = Instantiate(ChessBoard.animModel) as GameObject;
             sp = lightDir.GetComponent<tk2dSprite>();
             sp.SortingOrder = 6000;
        }
        // The name is built from the cell and the direction enum for inspection in the hierarchy
        // only.
        lightDir.name = "lineBomb_from:" + from + " dir:" + (ChessDirection)dir;
        lightDir.transform.parent = fxContainer;
        lightDir.transform.localRotation = Quaternion.identity;
        lightDir.transform.localPosition = fromWorld;
        if (isBig)
        {
            lightDir.transform.localScale = new Vector3(1f, dis / 9f, 1f);
        }
        else
        {
            lightDir.transform.localScale = new Vector3(0.5f, dis / 9f, 1f);
        }

        lightDir.transform.Rotate(0, 0, -60 * dir);

        tk2dSpriteAnimator spAnim = lightDir.GetComponent<tk2dSpriteAnimator>();
        spAnim.Play("line_bomb_effect");
        spAnim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(lightDir, "lineBomb");
            spAnim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Moves a big or small line-bomb particle object from the start cell toward the cell dis steps
    /// away in dir. With ifEdge it first waits one dirLightBombTime step.
    /// </summary>
    public IEnumerator PlayLineBombParticleEffect(Vector2 from, int dir, bool isBig, int dis, bool ifJudge,bool ifEdge = false)
    {
        if (ifEdge)
        {
            yield return new WaitForSeconds(GameConfig.dirLightBombTime);
        }
       
        // The pool key comes from the bool's ToString, so it is "True_line_bomb_effect" or
        // "False_line_bomb_effect"; AddToPoolForLineBombEffect must build the same key.
        GameObject lineBomb = GameObjPool.instance.GetGameObj(isBig+"_line_bomb_effect", false); 
         //以下寻找点逻辑上已经确认
        Vector2 hitPos = ChessBoardHelper.GetChessDirPos(from, (ChessDirection)dir, dis + 1); //多取远一次目标位置，以便判断有无障碍物击中
        Vector2 to = ChessBoardHelper.GetChessDirPos(from,(ChessDirection)dir,dis);
        MotionBase mb;
        if (lineBomb == null)
        {
            if (isBig) 
                lineBomb = Instantiate(bigLineBombModel) as GameObject;
            else
                lineBomb = Instantiate( smallLineBombModel) as GameObject;
            
            ParticleSystem[] psList = lineBomb.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0, count = psList.Length; i < count; i++)
            {
                psList[i].renderer.sortingOrder = 6008;
            }
            mb = lineBomb.AddComponent<MotionBase>();
        }
        else
        {
            mb = lineBomb.GetComponent<MotionBase>();
        }
      

        // With ifJudge, the cell one step past the target counts as a hit when it is off the
        // board, or when it is the -Vector2.one value and its chess reports IfCanObstruct(null).
        bool isPlay = false; //是否撞击到障碍物
        if (ifJudge)
        {
          
            if (!ChessBoard.Instance.JudgeVector2InRange(hitPos) ||
                (hitPos != -Vector2.one && ChessBoard.Instance.GetChess(hitPos).IfCanObstruct(null)))
            {
                isPlay = true;
            }
        }
        
        Vector3 fromWorld;
        fromWorld = BoardPosHelper.cellXYToPos(from);
        // On a hit the particles stop halfway between the target cell and the hit cell, and the
        // flight takes half a step longer: dis 2 gives 2.5 times dirLightBombTime instead of 2.
        Vector3 toWorld = isPlay ? BoardPosHelper.cellXYToPos(to) + (BoardPosHelper.cellXYToPos(hitPos) - BoardPosHelper.cellXYToPos(to))/2 : BoardPosHelper.cellXYToPos(to);
        lineBomb.name = "lightDir_from:" + from + "_to:" + to;
        lineBomb.transform.parent = fxContainer;
        lineBomb.transform.localRotation = Quaternion.identity;
        lineBomb.transform.localPosition = fromWorld;
        lineBomb.SetActive(true);

        mb.MoveLocal(toWorld, (dis + (isPlay?0.5f:0)) * GameConfig.dirLightBombTime);
        // Pooling waits 0.2 seconds in AddToPoolForLineBombEffect, and the hit effect starts at
        // the same stop point.
        mb.OnMoveCompleteFunc += () =>
        {
            StartCoroutine(AddToPoolForLineBombEffect(lineBomb, isBig));
            if (isPlay)
            {
               StartCoroutine(PlayHitEffect(toWorld));
            }
        };
       
    }

    /// <summary>
    /// The 0.2-second delay gives the particle trail a moment before the object is handed back to
    /// the pool.
    /// </summary>
    private IEnumerator AddToPoolForLineBombEffect(GameObject obj, bool isBig)
    {
        yield return new WaitForSeconds(0.2f);
        GameObjPool.instance.AddToPool(obj,isBig+"_line_bomb_effect");
    }

    /// <summary>
    /// Same pooled one-shot pattern as PlayLineBombEffect, without scaling and with no sorting
    /// order set on fresh clones.
    /// </summary>
    public void PlayThreeLineBombEffect(Vector2 from, int dir)
    {
        Vector3 fromWorld;
        fromWorld = BoardPosHelper.cellXYToPos(from, -10);

        GameObject lightDir = GameObjPool.instance.GetGameObj("ThreeLineBomb", true);
        if (lightDir == null)
        {
            lightDir = Instantiate(ChessBoard.animModel) as GameObject;
        }
        lightDir.name = "ThreeLineBomb_from:" + from + " dir:" + (ChessDirection)dir;
        lightDir.transform.parent = fxContainer;
        lightDir.transform.localRotation = Quaternion.identity;
        lightDir.transform.localPosition = fromWorld;
        lightDir.transform.Rotate(0, 0, -60 * dir);

        tk2dSpriteAnimator sp = lightDir.GetComponent<tk2dSpriteAnimator>();
        sp.Play("three_line_bomb_effect");
        sp.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(lightDir, "ThreeLineBomb");
            sp.AnimationCompleted = null;

        };
    }

    /// <summary>
    /// Keeps two selection markers on the board: index 0 shows the last chosen cell and index 1 the
    /// first, and -Vector2.one means no cell. When both positions are equal, only the first-cell
    /// marker is shown.
    /// </summary>
    public void RefreshSelectedBg(Vector2 firstChooseChessPos, Vector2 lastChooseChessPos)
    {
        if (firstChooseChessPos == lastChooseChessPos)
        {
            lastChooseChessPos = -Vector2.one;
        }

        // Built on the first call and reused afterwards; the markers are only shown or hidden
        // through MeshRenderer.enabled and never pooled.
        if (selectedBgList == null)
        {
            selectedBgList = new List<MeshRenderer>();
            GameObject go1 = (GameObject)Instantiate(ChessBoard.animModel);
            go1.transform.parent = fxContainer;
            go1.name = "Selected1";
            tk2dSprite sp1 = go1.GetComponent<tk2dSprite>();
            sp1.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "effect_select");
            sp1.SortingOrder = 4;

            GameObject go2 = (GameObject)Instantiate(ChessBoard.animModel);
            go2.transform.parent = fxContainer;
            go2.name = "Selected2";
            tk2dSprite sp2 = go2.GetComponent<tk2dSprite>();
            sp2.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "effect_select");
            sp2.SortingOrder = 4;

            selectedBgList.Add(go1.GetComponent<MeshRenderer>());
            selectedBgList.Add(go2.GetComponent<MeshRenderer>());

        }

        if (lastChooseChessPos != -Vector2.one)
        {
            selectedBgList[0].enabled = true;
            selectedBgList[0].transform.localPosition = BoardPosHelper.cellXYToPos(lastChooseChessPos);
            tk2dSprite sp1 = selectedBgList[0].GetComponent<tk2dSprite>();
            // While GameGuideController.isShow is set, the marker is raised to sorting order 11004
            // so it draws above the guide; otherwise it goes back to 4.
            if (GameGuideController.isShow)
            {
                sp1.SortingOrder = 11004;
            }
            else
            {
                sp1.SortingOrder = 4;
            }
        }
        else
        {
            selectedBgList[0].enabled = false;
        }
        if (firstChooseChessPos != -Vector2.one)
        {
            selectedBgList[1].enabled = true;
            selectedBgList[1].transform.localPosition = BoardPosHelper.cellXYToPos(firstChooseChessPos);
            tk2dSprite sp2 = selectedBgList[1].GetComponent<tk2dSprite>();
            if (GameGuideController.isShow)
            {
                sp2.SortingOrder = 11004;
            }
            else
            {
                sp2.SortingOrder = 4;
            }
        }
        else
        {
            selectedBgList[1].enabled = false;
        }
    }

    /// <summary>
    /// Records the score on the board, then shows floating text above the cell. Any text already at
    /// that cell has its tweens and move callbacks cleared and is pooled first, so one cell never
    /// shows two overlapping scores.
    /// </summary>
    public void PlayScore(Vector2 pos, int scoreNum)
    {
        ChessBoard.Instance.AddScore(pos, scoreNum);
        if (existScoreDir.ContainsKey(pos))
        {
            TextCtrl textComp = existScoreDir[pos].GetComponent<TextCtrl>();
            textComp.CancelAllTween();
            textComp.ClearMoveFunc();
            GameObjPool.instance.AddToPool(existScoreDir[pos], "score");
            existScoreDir.Remove(pos);
        }
        GameObject scoreObj = GameObjPool.instance.GetGameObj("score", true);
        if (scoreObj == null)
        {
            scoreObj = Instantiate(ChessBoard.textModel) as GameObject;
        }
        // Indexer assignment rather than Add, so a key left over from an earlier text is
        // overwritten instead of throwing.
        existScoreDir[pos] = scoreObj;
        scoreObj.transform.parent = fxContainer;
        scoreObj.transform.localPosition = BoardPosHelper.cellXYToPos(pos) + new Vector3(0, 80, 0);
        TextCtrl textCtrl = scoreObj.GetComponent<TextCtrl>();
        textCtrl.SetContent(scoreNum.ToString());
        // Size and motion are chosen by range: below 100, including negatives, white text at scale
        // 0.5; 100 to 499 at scale 0.8; 500 and above use PlayBigScore with a factor of 0.9, 1.0
        // or 1.1. For example, 750 takes the third branch at 0.9.
        if (scoreNum < 100)
        {
            textCtrl.SetColor(Color.white);
            textCtrl.SetScale(Vector3.one * 0.5f);
            textCtrl.MoveLocal(BoardPosHelper.cellXYToPos(pos) + new Vector3(0, 180, 0), 0.7f);
        }
        else if (scoreNum >= 100 && scoreNum < 500)
        {
            textCtrl.SetColor(ColorHelper.CreateColor(255, 204, 255, 255));
            textCtrl.SetScale(Vector3.one * 0.8f);
            textCtrl.MoveLocal(BoardPosHelper.cellXYToPos(pos) + new Vector3(0, 180, 0), 0.7f);
        }
        else if (scoreNum >= 500 && scoreNum < 1000)
        {
            textCtrl.SetColor(ColorHelper.CreateColor(99, 255, 255, 255));
            textCtrl.PlayBigScore(pos,0.9f);
        }
        else if (scoreNum >= 1000 && scoreNum < 2000)
        {
            textCtrl.SetColor(ColorHelper.CreateColor(152, 255, 0, 255));
            textCtrl.PlayBigScore(pos,1.0f);
        }
        else if (scoreNum >= 2000)
        {
            textCtrl.SetColor(ColorHelper.CreateColor(255, 254, 6, 255));
            textCtrl.PlayBigScore(pos,1.1f);
        }
        // On completion the handler looks up the cell again through existScoreDir rather than
        // using scoreObj directly.
        textCtrl.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(existScoreDir[pos], "score");
            existScoreDir.Remove(pos);
        };
    }

    /// <summary>
    /// Shows red "-num" text, or "+num" when ifMinus is false. It rises to 250 above the cell while
    /// fading over one second and is pooled when the move completes.
    /// </summary>
    public void PlayHpChange(Vector2 pos, int num, bool ifMinus = true)
    {
        GameObject hurt = GameObjPool.instance.GetGameObj("hurt", true);
        if (hurt == null)
        {
            hurt = Instantiate(ChessBoard.textModel) as GameObject;
        }
        hurt.transform.parent = fxContainer;
        hurt.transform.localPosition = BoardPosHelper.cellXYToPos(pos) + new Vector3(0, 100, 0);
        TextCtrl textCtrl = hurt.GetComponent<TextCtrl>();
        // Alpha and scale are reset because a pooled text object may still hold the faded or
        // scaled state from its last use.
        textCtrl.ResetAlpha();
        textCtrl.SetScale(Vector3.one);
        textCtrl.SetColor(Color.red);
        if (ifMinus)
        {
            textCtrl.SetContent("-" + num.ToString());
        }
        else
        {
            textCtrl.SetContent("+" + num.ToString());
        }
        textCtrl.MoveLocal(BoardPosHelper.cellXYToPos(pos, -30) + new Vector3(0, 250, 0), 1f);
        textCtrl.Alpha(0f, 1f);
        textCtrl.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(hurt, "hurt");
            return;
        };
    }

    /// <summary>
    /// Only rounds 1 to 4 play anything; every other round returns without effect. Larger rounds
    /// draw the sprite bigger and run the clip at a lower frame rate: round 2 at 1.4 times and 19
    /// fps, round 4 at 2.8 times and 9 fps.
    /// </summary>
    public void PlayBombEffect(Vector2 pos, int round, Color color)
    {
        if (round > 0 && round < 5)
        {
            GameObject bombEffect = GameObjPool.instance.GetGameObj("bombEffect_edge", true);
            tk2dSprite sp = null;
            if (bombEffect == null)
            {
                bombEffect = Instantiate(ChessBoard.animModel) as GameObject;
                sp = bombEffect.GetComponent<tk2dSprite>();
                sp.SortingOrder = 6000;
            }
            else
            {
                sp = bombEffect.GetComponent<tk2dSprite>();
            }

            bombEffect.transform.parent = fxContainer;
            bombEffect.transform.localPosition = BoardPosHelper.cellXYToPos(pos);
            tk2dSpriteAnimator anim = bombEffect.GetComponent<tk2dSpriteAnimator>();
            anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();

            anim.Play("bomb_big");
            sp.color = color;
            switch (round)
            {
                case 1:
                    sp.scale = Vector3.one;
                    break;
                case 2:
                    sp.scale = Vector3.one * 1.4f;
                    anim.ClipFps = 19;
                    break;
                case 3:
                    sp.scale = Vector3.one * 2.1f;
                    anim.ClipFps = 14;                    
                    break;
                case 4:
                    sp.scale = Vector3.one * 2.8f;
                    anim.ClipFps = 9;                    
                    break;
            }

            // Direct assignment replaces any earlier completion handlers, so a reused pooled
            // animator pools this object only once.
            anim.AnimationCompleted = null;

            anim.AnimationCompleted = (a, b) => //加入对象池
            {
                GameObjPool.instance.AddToPool(bombEffect, "bombEffect_edge");
                
            };

          
        }

    }

    /// <summary>
    /// Same as PlayBombEffect but with the small clip, its own pool key and no round-based scale or
    /// frame rate; the round argument is not read.
    /// </summary>
    public void PlayBombEffectSmall(Vector2 pos, int round, Color color)
    {
        GameObject bombEffect = GameObjPool.instance.GetGameObj("bombEffect_center", true);
        tk2dSprite sp = null;
        if (bombEffect == null)
        {
            bombEffect = Instantiate(ChessBoard.animModel) as GameObject;
            sp = bombEffect.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }
        else
        {
            sp = bombEffect.GetComponent<tk2dSprite>();
        }

        bombEffect.transform.parent = fxContainer;
        bombEffect.transform.localPosition = BoardPosHelper.cellXYToPos(pos);
        tk2dSpriteAnimator anim = bombEffect.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();

        //use bomb_small
        anim.Play("bomb_small");
        sp.color = color;

        anim.AnimationCompleted = null;
        anim.AnimationCompleted = (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(bombEffect, "bombEffect_center");
        };

    }

    /// <summary>
    /// One-shot light animation at sorting order 3, pooled under "lightObj" when it finishes.
    /// </summary>
    public void ShowLight(Vector2 pos)
    {
        GameObject light = GameObjPool.instance.GetGameObj("lightObj", true);
        tk2dSprite sp = null;

        if (light == null)
        {
            light = Instantiate(ChessBoard.animModel) as GameObject;
            sp = light.GetComponent<tk2dSprite>();
            sp.SortingOrder = 3;
        }

        light.transform.parent = fxContainer;
        light.transform.localPosition = BoardPosHelper.cellXYToPos(pos);

        tk2dSpriteAnimator anim = light.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        anim.Play("light");
        anim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(light, "lightObj");
            anim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Same pattern as ShowLight, with the move-tip clip and its own pool key.
    /// </summary>
    public void ShowMoveTip(Vector2 pos)
    {
        GameObject light = GameObjPool.instance.GetGameObj("moveTipObj", true);
        tk2dSprite sp = null;

        if (light == null)
        {
            light = Instantiate(ChessBoard.animModel) as GameObject;
            sp = light.GetComponent<tk2dSprite>();
            sp.SortingOrder = 3;
        }

        light.transform.parent = fxContainer;
        light.transform.localPosition = BoardPosHelper.cellXYToPos(pos);

        tk2dSpriteAnimator anim = light.GetComponent<tk2dSpriteAnimator>();
        anim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        anim.Play("move_tip");
        anim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(light, "moveTipObj");
            anim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Plays a one-shot reach animation at the cell and pools it under its own key when the clip
    /// completes.
    /// </summary>
    public void PlayDiuDiuReach(Vector2 position)
    {
        GameObject diudiuReach = GameObjPool.instance.GetGameObj("diudiudiu_reach_obj", false);
        if (diudiuReach == null)
        {
            diudiuReach = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = diudiuReach.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6000;
        }

        diudiuReach.transform.parent = fxContainer;
        diudiuReach.transform.localPosition = BoardPosHelper.cellXYToPos(position);
        diudiuReach.SetActive(true);

        tk2dSpriteAnimator diudiu_reachAnim = diudiuReach.GetComponent<tk2dSpriteAnimator>();
        diudiu_reachAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        diudiu_reachAnim.Play("diudiudiu_reach");
        diudiu_reachAnim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(diudiuReach, "diudiudiu_reach_obj");
            diudiu_reachAnim.AnimationCompleted = null;
        };
    }

    public void PlayResult(int num)
    {
    }

    /// <summary>
    /// Moves or animates a chess piece between two cells using a wrapper object whose child sprite
    /// is offset by the bitmap offsets. Rainbow pieces keep zero rotation and show a static sprite;
    /// other types are turned 180 - 60 * dir degrees (dir 1 gives 120) and play their FLY
    /// animation.
    /// </summary>
    public void PlayChessSuck(Vector2 from, Vector2 to,ChessType chessType, bool ifBig, ChessDirection dir)
    {
         Vector3 fromWorld;
         Vector3 toWorld;
        fromWorld = BoardPosHelper.cellXYToPos(from);
        toWorld = BoardPosHelper.cellXYToPos(to);

        GameObject chess = GameObjPool.instance.GetGameObj("chessSuck", true);
        MotionBase mb;
        if (chess == null)
        {
            // A fresh wrapper is built from an empty GameObject plus a child clone, which is why
            // the sprite and animator are found with GetComponentInChildren below.
            chess = new GameObject();

            GameObject animObj = Instantiate(ChessBoard.animModel) as GameObject;
            animObj.transform.parent = chess.transform;
            animObj.transform.localPosition = new Vector3(GameConfig.BitmapOffsetX, GameConfig.BitmapOffsetY, 0);

            mb = chess.AddComponent<MotionBase>();
        }
        else
        {
            mb = chess.GetComponent<MotionBase>();
        }

        chess.name = "SuckChess + " + from + " " + to;

        chess.transform.parent = fxContainer;
        chess.transform.localRotation = Quaternion.identity;
        chess.transform.localScale = Vector3.one;
        if (chessType != ChessType.RAINBOW)
        {
            chess.transform.Rotate(0, 0, 180 - 60 * (int)dir);
        }
        chess.transform.localPosition = fromWorld;
        tk2dSprite spSuck = chess.GetComponentInChildren<tk2dSprite>();
        tk2dSpriteAnimator spAnim = chess.GetComponentInChildren<tk2dSpriteAnimator>();

        // Sorting comes from the source cell with a base of 3000, so the flying piece layers as
        // that cell would.
        spSuck.SortingOrder = ChessBoard.GetSortingOrder(from.x, from.y, 3000);
        if (chessType == ChessType.RAINBOW)
        {
            spSuck.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_chess_rainbow");
        }
        else
        {
            spAnim.Library = LoadingSpriteCollection.Instance.GetSpriteAnimation(chessType);
            spAnim.Play(RoleAnimType.FLY);
        }

        //天蛇移动棋，彩虹棋带动画效果移动
        if (chessType == ChessType.MOVE_BLOCK || chessType == ChessType.RAINBOW)
        {
            mb.MoveLocal(toWorld, GameConfig.suckTime, LeanTweenType.easeInOutQuint, AnimCurveHelper.Instance.animCurve3);
        }
        else
        {            
            spAnim.AnimationCompleted += (a, b) => //加入对象池
            {
                GameObjPool.instance.AddToPool(chess, "chessSuck");
                spAnim.AnimationCompleted = null;
            };
        }
        mb.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(chess, "chessSuck");
        };
    }

    /// <summary>
    /// Rounds 1 to 4 play the matching particle prefab under parent for one second and then pool
    /// it; round 5 or higher starts the full-screen burst instead; zero or negative rounds do
    /// nothing.
    /// </summary>
    public IEnumerator PlayParticleBombEffect(Transform parent, int round)
    {
        if (round > 0 && round < 5)
        {
            GameObject one = GameObjPool.instance.GetGameObj("bomb_effect_" + round, false);

            if (one == null)
            {
                one = Instantiate(bombEffectList[round - 1]) as GameObject;
            }
            one.transform.parent = parent;
            yield return StartCoroutine(PlayParticleEffect(one, 1));
            GameObjPool.instance.AddToPool(one, "bomb_effect_" + round);
        }
        else if (round >= 5)
        {
            StartCoroutine(PlayFullScreenBombEffect(parent));
        }
    }

    /// <summary>
    /// Takes a world position and sets transform.position, unlike the other effects, which set
    /// local positions from board cells.
    /// </summary>
    public void PlayDisappearAnim(Vector3 pos)
    {
        GameObject obj = GameObjPool.instance.GetGameObj("disappear_anim", false);
        if (obj == null)
        {
            obj = Instantiate(ChessBoard.animModel) as GameObject;
            tk2dSprite sp = obj.GetComponent<tk2dSprite>();
            sp.SortingOrder = 5999;
        }

        obj.transform.parent = fxContainer;

        obj.transform.position = pos;
        obj.SetActive(true);

        tk2dSpriteAnimator disappearAnim = obj.GetComponent<tk2dSpriteAnimator>();
        disappearAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        disappearAnim.Play("disappear");
        disappearAnim.AnimationCompleted += (a, b) => //加入对象池
        {
            GameObjPool.instance.AddToPool(obj, "disappear_anim");
            disappearAnim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Plays the full-screen particle burst under parent for one second, then pools it.
    /// </summary>
    public IEnumerator PlayFullScreenBombEffect(Transform parent)
    {
        GameObject one = GameObjPool.instance.GetGameObj("full_screen_bomb", false);

        if (one == null)
        {
            one = Instantiate(fullScreenEffectModel) as GameObject;
        }
        one.transform.parent = parent;
        yield return StartCoroutine(PlayParticleEffect(one, 1));
        GameObjPool.instance.AddToPool(one, "full_screen_bomb");
    }
    /// <summary>
    /// Plays the reach-target particles under parent for one second, then pools them under
    /// "ReachTargetEffect".
    /// </summary>
    public IEnumerator PlayReachTargetEffect(Transform parent)
    {
        GameObject effect = GameObjPool.instance.GetGameObj("ReachTargetEffect", false);
        if (effect == null)
        {
            effect = Instantiate(reachTagetModel) as GameObject;
        }
        effect.transform.parent = parent;
        yield return StartCoroutine(PlayParticleEffect(effect, 1));
        GameObjPool.instance.AddToPool(effect, "ReachTargetEffect");
    }

    /// <summary>
    /// Rotates the fan-shaped particles by -60 degrees per direction step before playing them for
    /// one second.
    /// </summary>
    public IEnumerator PlayFanShapeArea(Transform parent, ChessDirection dir)
    {
        GameObject effect = GameObjPool.instance.GetGameObj("fanShapeArea", false);
        if (effect == null)
        {
            effect = Instantiate(fanShapedEffectModel) as GameObject;
        }
        effect.transform.parent = parent;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.Rotate(0, 0, (int)dir * -60);

        yield return StartCoroutine(PlayParticleEffect(effect, 1));       
        
        GameObjPool.instance.AddToPool(effect, "fanShapeArea");
    }

    /// <summary>
    /// Places the hit particles at an already computed local position, so PlayParticleEffect is
    /// told not to reset it to the parent's origin.
    /// </summary>
    public IEnumerator PlayHitEffect(Vector3 position)
    {
        GameObject hitEffect = GameObjPool.instance.GetGameObj("hit_effect", false);
        if (hitEffect == null)
        {
            hitEffect = Instantiate(hitEffectModel) as GameObject;
        }
        hitEffect.transform.parent = fxContainer;
        hitEffect.transform.localPosition = position;
        hitEffect.SetActive(true);

        yield return StartCoroutine(PlayParticleEffect(hitEffect, 1,false));
        GameObjPool.instance.AddToPool(hitEffect, "hit_effect");
    }

    /// <summary>
    /// Shared particle runner: it resets the scale, and with resetPos also centres the object on
    /// its parent and activates it. It then plays every child system at sorting order 6007, waits
    /// time seconds and stops them. Callers pool the object only after this coroutine finishes.
    /// </summary>
    IEnumerator PlayParticleEffect(GameObject obj, int time = 1, bool resetPos = true)
    {
        obj.transform.localScale = Vector3.one;
        if (resetPos)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
        }

        List<ParticleSystem> psList = new List<ParticleSystem>(obj.GetComponentsInChildren<ParticleSystem>());
        for (int i = 0, count = psList.Count; i < count; i++)
        {
            psList[i].renderer.sortingOrder = 6007; //暂定为6007 6008
            psList[i].Play();
        }
        yield return new WaitForSeconds(time);
        for (int i = 0, count = psList.Count; i < count; i++)
        {
            psList[i].Stop();
        }
    }

    /// <summary>
    /// Pools the old fog first, then scans cells from (0,0) to (xNum-1, yNum-1) and places a fog
    /// sprite wherever the chess reports fog. Zero sizes just clear the fog.
    /// </summary>
    public void RefreshFog(int xNum, int yNum)
    {
        ClearFog();
        for (int i = 0; i < xNum; i++)
        {
            for (int j = 0; j < yNum; j++)
            {
                Chess chess = ChessBoard.Instance.GetChess(new Vector2(i, j));
                if (chess.IfHasFog())
                {
                    GameObject go = GameObjPool.instance.GetGameObj("fog", true);

                    
                    if (go == null)
                    {
                        go = Instantiate(ChessBoard.spriteModel) as GameObject;
                        tk2dSprite sp = go.GetComponent<tk2dSprite>();
                        sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_fog");
                        sp.SortingOrder = 5991;
                    }

                    go.transform.parent = fxContainer;
                    go.transform.localPosition = BoardPosHelper.cellXYToPos(chess.position);
                    fogList.Add(go);
                }
            }
        }
    }

    /// <summary>
    /// Pools every tracked fog sprite and empties the list.
    /// </summary>
    void ClearFog()
    {
        for (int i = 0; i < fogList.Count; i++)
        {
            GameObjPool.instance.AddToPool(fogList[i], "fog");
        }
        fogList.Clear();
    }

    /// <summary>
    /// Waits one frame, then flies a ball-colored light from one cell to another in 0.2 seconds and
    /// pools it on arrival.
    /// </summary>
    public IEnumerator PlayWhiteBallCopy(Vector2 from, Vector2 to)
    {
        yield return null;
        float t = 0.2f;
        GameObject copyWhiteBall = GameObjPool.instance.GetGameObj("copyWhiteBall", true);
        MotionBase mb = null;

        if (copyWhiteBall == null)
        {
            copyWhiteBall = Instantiate(ChessBoard.animModel) as GameObject;
            mb = copyWhiteBall.AddComponent<MotionBase>();
        }
        else
        {
            mb = copyWhiteBall.GetComponent<MotionBase>();
        }

        copyWhiteBall.transform.parent = fxContainer;
        copyWhiteBall.name = "copyWhiteBall_" + from + "_" + to;
        copyWhiteBall.transform.localPosition = BoardPosHelper.cellXYToPos(from);
        tk2dSprite sp = copyWhiteBall.GetComponent<tk2dSprite>();
        sp.color = GameConfig.ballColor; 
        tk2dSpriteAnimator spAnim = copyWhiteBall.GetComponent<tk2dSpriteAnimator>();
        spAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
        spAnim.Play("current_bomb_light");

        mb.MoveLocal(BoardPosHelper.cellXYToPos(to), t);
        mb.OnMoveCompleteFunc += () =>
        {
            GameObjPool.instance.AddToPool(copyWhiteBall,"copyWhiteBall");
        };
    }

    /// <summary>
    /// Shows a direction arrow that shrinks from scale 3 to 2 in 0.3 seconds, then flies dis cells
    /// along dir at 0.2 seconds per cell (dis 3 takes 0.6 seconds) and is pooled on arrival.
    /// </summary>
    public void PlayDirArrow(Vector2 center, int dis, ChessDirection dir)
    {
        GameObject bombArrow = GameObjPool.instance.GetGameObj("bomb_arrow", true);
        tk2dSprite sp = null;
        if (bombArrow == null)
        {
            bombArrow = Instantiate(ChessBoard.spriteModel) as GameObject;
            sp = bombArrow.GetComponent<tk2dSprite>();
            sp.SortingOrder = 6005;
            sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_bomb_arrow");
        }
        else
        {
            sp = bombArrow.GetComponent<tk2dSprite>();
            // Cancels tweens left on a reused arrow so that an old scale or move callback cannot
            // fire on the new use.
            LeanTween.cancel(bombArrow);
        }
        Vector2 toPos = BoardPosHelper.cellXYToPos(ChessBoardHelper.GetChessDirPos(center, dir, dis));
        bombArrow.transform.parent = fxContainer;
        bombArrow.transform.rotation = Quaternion.identity;
        bombArrow.transform.Rotate(0, 0, (int)dir * -60);
        bombArrow.transform.localPosition = BoardPosHelper.cellXYToPos(center);
        sp.scale = Vector3.one * 3f;
        LeanTween.scale(bombArrow, Vector3.one * 2f, 0.3f).setSprite().setOnComplete(() =>
        {

            LeanTween.moveLocal(bombArrow, (Vector3)toPos, 0.2f * dis).setOnComplete(() =>
            {
                GameObjPool.instance.AddToPool(bombArrow, "bomb_arrow");
            });

        });
    }
}
