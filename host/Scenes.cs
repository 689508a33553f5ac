// The scenes the game loads, built in code: their objects, the game's components on them, and the wiring a scene file would hold.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    const int UILayer = 5;

    public static void Register()
    {
        Engine.RegisterScene("Boot", Boot);
        Engine.RegisterScene("MenuScene", MenuScene);
        Engine.RegisterScene("GameScene", GameScene);
        RegisterEditors();

        // Untyped Resources.Load of a sound name (SoundManager.LoadEffect) gives an AudioClip.
        foreach (FieldInfo f in typeof(SoundConfig).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType == typeof(string)) Engine.AssetTypes[(string)f.GetValue(null)] = typeof(AudioClip);
        Engine.AssetTypes["PassConditionSounds/"] = typeof(AudioClip);
        Engine.AssetTypes["Person/"] = typeof(Texture2D);
    }

    // ---- helpers ----
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var g = new GameObject(name);
        if (!active) g.SetActive(false);
        if (parent != null) { g.transform.parent = parent.transform; g.layer = parent.layer; }
        return g;
    }
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component { return Child(parent, name, active).AddComponent<T>(); }

    /// <summary>A scene button: a UIButton whose onClick calls target.method (and a collider to touch).</summary>
    static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method)
    {
        GameObject g = Child(parent, name);
        g.AddComponent<BoxCollider>();
        var b = g.AddComponent<UIButton>();
        b.onClick.Add(new EventDelegate(target, method));
        return b;
    }

    /// <summary>Blank placeholders for what is still unset, then activation (Awake, OnEnable).</summary>
    static void Activate(GameObject root) { Engine.FillUnsetFields(root); root.SetActive(true); }

    // ---- Boot: Root with the game's main objects and every view UIManager holds ----
    static void Boot()
    {
        GameObject root = Child(null, "Root", false);
        root.AddComponent<SceneChange>();
        GameMain main = root.AddComponent<GameMain>();
        UIManager uiManager = root.AddComponent<UIManager>();
        root.AddComponent<MonoHelper>();
        main.uiManager = uiManager;

        GameObject ui = Child(root, "UI");
        ui.layer = UILayer;
        GameObject camObj = Child(ui, "Camera");
        Camera cam = camObj.AddComponent<Camera>();
        cam.orthographic = true; cam.orthographicSize = 1; cam.cullingMask = 1 << UILayer;
        camObj.AddComponent<UICamera>();
        Child(ui, "Tips").tag = "Tips"; // GUIUtil.ShowText puts its tip under it

        var views = new List<UIBaseView>();
        Func<Type, bool, UIBaseView> view = (t, active) => { var v = (UIBaseView)Child(ui, t.Name, active).AddComponent(t); views.Add(v); return v; };
        foreach (Type t in new[] { typeof(BgCullView), typeof(LevelMapView), typeof(MainMenuView), typeof(SkillView), typeof(LevelModeView),
            typeof(GuideView), typeof(ExchangeView), typeof(AccountView), typeof(GameIntroView), typeof(ChooseBossView), typeof(StoreView),
            typeof(ReadyGameView), typeof(OtherModeView), typeof(GameHUDView), typeof(RewardView), typeof(LogoView), typeof(ShopView),
            typeof(RankListView), typeof(LoginInView), typeof(GoOnGameView) })
            view(t, false);
        // LoadingView hooks MonoHelper's update in Awake: it is awake from the start, then hidden.
        var loading = (LoadingView)view(typeof(LoadingView), true);
        uiManager.views = views.ToArray();
        Func<Type, UIBaseView> get = t => views.Find(v => v.GetType() == t);

        // The logo fades in; when the tween ends it calls LogoView.End.
        var logo = (LogoView)get(typeof(LogoView));
        var fade = logo.gameObject.AddComponent<TweenAlpha>();
        fade.from = 0; fade.to = 1; fade.duration = 1;
        fade.onFinished.Add(new EventDelegate(logo, "End"));

        // The main menu's buttons.
        var menu = get(typeof(MainMenuView));
        Button(menu.gameObject, "levelBtn", menu, "OnLevelModeClick");
        Button(menu.gameObject, "battleBtn", menu, "OnBattleModeClick");

        // Per-mode arrays, indexed by GameMode (LevelMode, BattleMode, DeathMode, TimeMode, MoveMode).
        GameObject hud = get(typeof(GameHUDView)).gameObject;
        ((GameHUDView)get(typeof(GameHUDView))).childHUDs = new BaseHUD[] { Add<LevelHUD>(hud, "LevelHUD", false), Add<BattleHud>(hud, "BattleHud", false),
            Add<DeathHUD>(hud, "DeathHUD", false), Add<TimeHUD>(hud, "TimeHUD", false), Add<MoveHUD>(hud, "MoveHUD", false) };
        ((GameHUDView)get(typeof(GameHUDView))).tranEffectContainer = Child(hud, "EffectContainer").transform;
        // Each duel HUD: an HP bar per player (head, bar of "Blood" units, HP label, flying hits), guide tips, the boss's thinking bubble.
        foreach (BaseHUD h in ((GameHUDView)get(typeof(GameHUDView))).childHUDs)
        {
            if (!(h is LevelHUD)) continue;
            Func<string, BloodCtrl> blood = n =>
            {
                var b = Add<BloodCtrl>(h.gameObject, n);
                b.action = Child(b.gameObject, "action", false);
                b.spHead = Add<UISprite>(b.gameObject, "head"); b.spHead.gameObject.AddComponent<TweenScale>();
                b.tranBloodContainer = Child(b.gameObject, "bloods").transform;
                b.lbHp = Add<UILabel>(b.gameObject, "hp");
                b.goTotalLoseHp = Child(b.gameObject, "totalLose", false); b.goTotalLoseHp.AddComponent<UILabel>(); b.goTotalLoseHp.AddComponent<TweenAlpha>();
                Add<HpMpControl>(b.gameObject, "hpFly");
                return b;
            };
            h.ctrl1 = blood("player1"); h.ctrl2 = blood("player2");
            Func<string, GameGuideTipView> tip = n =>
            {
                var t = Add<GameGuideTipView>(h.gameObject, n, false);
                t.gameLabel = Add<UILabel>(t.gameObject, "label"); t.bg = Add<UISprite>(t.gameObject, "bg"); t.bg.gameObject.AddComponent<TweenScale>();
                return t;
            };
            h.guide1 = tip("guide1"); h.guide2 = tip("guide2");
            h.goThink = Child(h.gameObject, "think", false); Add<UILabel>(h.goThink, "label");
        }
        // The HUD's item bar (GameHUDView forwards to it; ResetHUD fills it); a button per item from the prefab "Item" (ItemUnit:
        // icon, count, the "add" button to the shop), each a CommonButton that ItemCtrl hooks.
        ((GameHUDView)get(typeof(GameHUDView))).itemCtrl = Add<ItemCtrl>(hud, "ItemCtrl");
        GameObject itemObj = Child(null, "Item", false);
        itemObj.AddComponent<BoxCollider>(); itemObj.AddComponent<CommonButton>();
        var iu = itemObj.AddComponent<ItemUnit>();
        iu.sprite = Add<UISprite>(itemObj, "icon"); iu.goBg = Child(itemObj, "bg"); iu.numLabel = Add<UILabel>(itemObj, "num");
        iu.addItemSprite = Add<UISprite>(itemObj, "add", false); iu.addItemSprite.gameObject.AddComponent<BoxCollider>(); iu.addItemSprite.gameObject.AddComponent<CommonButton>();
        iu.tween = iu.sprite.gameObject.AddComponent<TweenScale>();
        Engine.FillUnsetFields(itemObj); Engine.Prefab(itemObj, "Item");
        GameObject fly = Child(null, "BloodFly", false);
        var hm = fly.AddComponent<HpMpControl>(); hm.container = Add<UIWidget>(fly, "container"); hm.label = Add<UILabel>(hm.container.gameObject, "label");
        Engine.FillUnsetFields(fly); Engine.Prefab(fly, "BloodFly");
        // AccountView shows a result only in battle mode or against the nano boss (level mode): GameMain.EndGame.
        GameObject acc = get(typeof(AccountView)).gameObject;
        ((AccountView)get(typeof(AccountView))).accounts = new AccountBase[] { Add<LevelAccount>(acc, "LevelAccount", false), Add<BattleAccount>(acc, "BattleAccount", false) };
        // The duel's result: win or lose panel, "next" (back to the ladder) and "restart" buttons (LevelAccount.Awake hooks them).
        var la = (LevelAccount)((AccountView)get(typeof(AccountView))).accounts[0];
        la.goWin = Child(la.gameObject, "win", false); la.goLose = Child(la.gameObject, "lose", false);
        foreach (string n in new[] { "next", "restart" }) { GameObject bt = Child(la.gameObject, n); bt.AddComponent<BoxCollider>(); if (n == "next") la.btnNext = bt.AddComponent<UIButton>(); else la.btnRestart = bt.AddComponent<UIButton>(); }
        la.lbChoose = Add<UILabel>(la.btnNext.gameObject, "label");
        // The HUD's pause button opens StopView (its level and other-mode panels: resume, back to the menu, replay).
        GameObject stopObj = Child(hud, "StopView", false);
        var stop = stopObj.AddComponent<StopView>();
        Button(hud, "pauseBtn", stop, "Open");
        stop.goLevel = Child(stopObj, "level", false); stop.goOther = Child(stopObj, "other", false);
        foreach (GameObject panel in new[] { stop.goLevel, stop.goOther })
        {
            Button(panel, "resumeBtn", stop, "Close"); Button(panel, "menuBtn", stop, "BackToMenu"); Button(panel, "replayBtn", stop, "StopToReplay");
        }
        // GuideView: a guide per EGuideID, each with steps "1".."6" shown one at a time; a click on the backing collider goes on.
        var guideView = (GuideView)get(typeof(GuideView));
        var guides = new List<GameObject>();
        foreach (EGuideID id in Enum.GetValues(typeof(EGuideID)))
        {
            GameObject g = Child(guideView.gameObject, id.ToString(), false);
            for (int i = 1; i <= 6; i++) Child(g, i.ToString(), false);
            guides.Add(g);
        }
        guideView.guides = guides.ToArray();
        GameObject back = Child(guideView.gameObject, "backCollider");
        back.AddComponent<BoxCollider>();
        guideView.backCollider = back.AddComponent<ClickColliderView>();
        guideView.goClickNext = Child(guideView.gameObject, "clickNext", false);

        // ChooseBossView: the heads in a scroll view above the small buttons; the units come from the prefabs "PersonHead" and "PersonBtn".
        var boss = (ChooseBossView)get(typeof(ChooseBossView));
        Button(boss.gameObject, "backBtn", boss, "Back");
        GameObject scroll = Child(boss.gameObject, "ScrollView");
        scroll.AddComponent<UIPanel>(); scroll.AddComponent<UIScrollView>();
        GameObject heads = Child(scroll, "PersonHeadContainer"), btns = Child(boss.gameObject, "PersonBtnContainer");
        heads.AddComponent<UIGrid>().cellWidth = 400; btns.AddComponent<UIGrid>().cellWidth = 100;
        var headC = heads.AddComponent<PersonHeadContainer>(); var btnC = btns.AddComponent<PersonBtnContainer>();
        headC.tranGridContainer = heads.transform; btnC.tranGridContainer = btns.transform; headC.btnContainer = btnC;
        boss.personHeadContainer = headC; boss.personBtnContainer = btnC;
        GameObject head = Child(null, "PersonHead", false);
        head.AddComponent<BoxCollider>(); head.AddComponent<UIButton>(); head.AddComponent<UIDragScrollView>();
        var hu = head.AddComponent<PersonHeadUnit>();
        hu.texture = Add<UITexture>(head, "texture"); hu.anim = Add<UISpriteAnimation>(head, "anim"); hu.line = Add<UISprite>(head, "line");
        hu.lbName = Add<UILabel>(head, "name"); hu.borderLight = Child(head, "borderLight", false); hu.goBadge = Child(head, "badge", false);
        hu.goLock = Child(head, "lock", false); hu.clickEffect = Child(head, "clickEffect", false); hu.clickBgEffect = Add<UISpriteAnimation>(head, "clickBgEffect", false);
        Engine.FillUnsetFields(head); Engine.Prefab(head, "PersonHead");
        GameObject pb = Child(null, "PersonBtn", false);
        var bu = pb.AddComponent<PersonBtnUnit>();
        bu.sprite = pb.AddComponent<UISprite>(); bu.goActiving = Child(pb, "activing", false); bu.goUnActive = Child(pb, "unActive");
        Engine.FillUnsetFields(pb); Engine.Prefab(pb, "PersonBtn");

        // The level map: its LevelCtrl below it, containers for the map tiles and the cull marker; its camera, MapCamera, stays under Root:
        // MapDragCtrl keeps its EasyTouch tap handler for good, so its camera must outlive the menu scene.
        var map = (LevelMapView)get(typeof(LevelMapView));
        map.gameObject.layer = LayerMask.NameToLayer("Map");
        Add<LevelCtrl>(map.gameObject, "LevelCtrl");
        var mapCam = Child(root, "MapCamera");
        mapCam.tag = "MapCamera";
        Camera mcam = mapCam.AddComponent<Camera>();
        mcam.orthographic = true;
        mcam.cullingMask = LayerMask.GetMask("Map", "Level");
        mapCam.AddComponent<tk2dCamera>();
        mapCam.AddComponent<MapDragCtrl>();
        map.camera = mcam;
        map.mapBgContainer = Child(map.gameObject, "MapBg").transform;
        map.cullContainer = Child(map.gameObject, "Cull").transform;
        Func<string, int, tk2dSpriteAnimator[]> anims = (name, n) =>
        {
            var a = new tk2dSpriteAnimator[n];
            for (int i = 0; i < n; i++) { GameObject g = Child(map.gameObject, name + i); g.AddComponent<MeshRenderer>(); g.AddComponent<tk2dSprite>(); a[i] = g.AddComponent<tk2dSpriteAnimator>(); }
            return a;
        };
        // Ambient animations: fish and water plants in pairs (LevelMapView.InitAnimEffect), up to 3 birds, the leaves.
        map.animJingyu = anims("jingyu", 2); map.animShuizhu = anims("shuizhu", 2); map.animFeiniao = anims("feiniao", 3); map.animYezis = anims("yezi", 2);

        NetViews(ui, uiManager);
        RecordViews(get, ui);
        BattleViews(get);
        ModeViews(get, ui);
        GuideViews(get);
        Activate(root);
        main.gameManager = null;   // GameManager (GameScene) sets it in its Awake
        main.soundManager = null;  // SoundManager lives in MenuScene, reached as SoundManager.Instance
        loading.Hide();
    }

    // ---- MenuScene: sound, the animation libraries, the server link ----
    static void MenuScene()
    {
        var lsc = Child(null, "LoadingSpriteCollection", false);
        lsc.AddComponent<tk2dSpriteAnimator>();
        lsc.AddComponent<LoadingSpriteCollection>();
        Activate(lsc);

        var sound = Child(null, "SoundManager", false);
        sound.AddComponent<SoundManager>();
        Activate(sound);

        var net = Child(null, "NetCache", false);
        net.AddComponent<NetCache>();
        Activate(net);
    }
}
