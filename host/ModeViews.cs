// The level map's buttons, the ready screen, the level and other-mode end panels, the mode screen, the mode HUDs and the continue offer.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void ModeViews(Func<Type, UIBaseView> get, GameObject ui)
    {
        // The menu's level mode button shows the map at level 1 (a scene delegate with its arguments: Show(1, true)).
        var map = (LevelMapView)get(typeof(LevelMapView));
        UIButton lmBtn = get(typeof(MainMenuView)).transform.Find("levelModeBtn").GetComponent<UIButton>();
        lmBtn.onClick.Add(new EventDelegate(() => map.Show(1, true)));

        // A map button ("Level"): the three state panels (treasure sprite on each), the lock mask, its number, three stars; tapped on the "Level" layer.
        GameObject lv = Child(null, PrefabConfig.Level_Button, false);
        lv.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
        var lb = lv.AddComponent<LevelBtnCtrl>();
        lb.activing = Child(lv, "activing"); Add<tk2dSprite>(lb.activing, "Level_Activing");
        lb.actived = Child(lv, "actived"); Add<tk2dSprite>(lb.actived, "sprite");
        lb.unActive = Child(lv, "unActive"); Add<tk2dSprite>(lb.unActive, "sprite");
        lb.unActivedMask = Child(lv, "mask");
        lb.labels = new[] { Add<tk2dTextMesh>(lv, "num") };
        GameObject stars = Add<StarCtrl>(lv, "stars").gameObject;
        for (int i = 1; i <= 3; i++) Child(stars, "star" + i);
        Engine.FillUnsetFields(lv); Engine.Prefab(lv, PrefabConfig.Level_Button);

        // ReadyGameView: title, target score, stars, treasure panels, the level info, the no-stamina tip, start and close.
        var ready = (ReadyGameView)get(typeof(ReadyGameView));
        GameObject rg = ready.gameObject;
        ready.lbTitle = Label(rg, "title"); ready.lbTargetScore = Label(rg, "targetScore");
        ready.goLevelInfo = Child(rg, "levelInfo");
        GameObject rs = Add<StarCtrl>(ready.goLevelInfo, "stars").gameObject;
        for (int i = 1; i <= 3; i++) Child(rs, "star" + i);
        ready.goHasTreasure = Child(ready.goLevelInfo, "hasTreasure", false); Label(ready.goHasTreasure, "intro");
        ready.goHasNoTreasure = Child(ready.goLevelInfo, "noTreasure", false);
        ready.noLifeTip = Tip(rg, "noLifeTip");
        ready.startGame = Btn(rg, "startGame"); ready.closeBtn = Btn(rg, "closeBtn");

        // The level end panel (prefab "LevelModeEndView", made by GameMain.EndGame): fail and success panels with their treasure states, score,
        // stars, new record, rank tabs and lists; replay, next level (ready screen) and map buttons.
        GameObject le = Child(null, "LevelModeEndView", false);
        var lev = le.AddComponent<LevelModeEndView>();
        lev.goFail = Child(le, "fail", false); lev.goSuccess = Child(le, "success", false);
        Func<GameObject, GameObject[]> treasure = p => new[] { Child(p, "treasureOpened", false), Child(p, "treasureUnknown", false), Child(p, "treasureGot", false) };
        lev.goFailTreasure = treasure(lev.goFail); lev.goSuccessTreasure = treasure(lev.goSuccess);
        Label(lev.goFailTreasure[2], "num"); Label(lev.goSuccessTreasure[2], "num");
        lev.lbScore = Label(lev.goSuccess, "score"); lev.lbLevel = Label(le, "level");
        lev.goNewRecord = Child(lev.goSuccess, "newRecord", false);
        lev.starAnimCtrl = Add<StarAnimCtrl>(lev.goSuccess, "stars");
        lev.goesStarBombEffect = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Child(lev.starAnimCtrl.gameObject, "star" + (i + 1)).AddComponent<TweenScale>();
            lev.goesStarBombEffect[i] = Child(lev.goSuccess, "starBomb" + (i + 1)); lev.goesStarBombEffect[i].AddComponent<ParticleSystem>();
        }
        lev.tranYanHua = Child(le, "yanhua").transform;
        lev.serverRank = LevelRanks(le, "serverRank"); lev.friendRank = LevelRanks(le, "friendRank");
        lev.btnServerRanks = RankTab(le, "btnServerRanks", lev); lev.btnFriendRanks = RankTab(le, "btnFriendRanks", lev);
        Button(le, "replayBtn", lev, "Replay"); Button(le, "nextBtn", lev, "JumpToReadyGamePanel"); Button(le, "mapBtn", lev, "JumpToSelectLevelPanel");
        Engine.FillUnsetFields(le); Engine.Prefab(le, "LevelModeEndView");

        // The other modes' end panel (prefab "OtherModeEndView"): score, rank tip, the record marks; to the mode screen or again.
        GameObject oe = Child(null, "OtherModeEndView", false);
        var oev = oe.AddComponent<OtherModeEndView>();
        oev.lbScore = Label(oe, "score"); oev.lbTip = Label(oe, "tip");
        oev.weekHighest = Add<TweenScale>(oe, "weekHighest", false); oev.playerHighest = Add<TweenScale>(oe, "playerHighest", false);
        Button(oe, "rankBtn", oev, "ShowOtherModeRank"); Button(oe, "restartBtn", oev, "Restart");
        Engine.FillUnsetFields(oe); Engine.Prefab(oe, "OtherModeEndView");

        // The mode screen (OtherModeView, its tabs in NetViews): the menu's button to it, start, back, the intro and the no-stamina tip.
        var other = (OtherModeView)get(typeof(OtherModeView));
        var menu = get(typeof(MainMenuView));
        Button(menu.gameObject, "otherModeBtn", menu, "Hide").onClick.Add(new EventDelegate(other, "Show"));
        other.startBtn = Button(other.gameObject, "startBtn", other, "StartGame");
        Button(other.gameObject, "backBtn", other, "Back");
        other.lbIntro = Label(other.gameObject, "intro");
        other.noLifeTip = Tip(other.gameObject, "noLifeTip");

        // The mode HUDs: the turn bars, guide tips and thinking bubble every HUD has (copies of LevelHUD's wired parts); remaining time, remaining moves (and the warning), possible moves (held: its help).
        var hud = (GameHUDView)get(typeof(GameHUDView));
        BaseHUD lh = hud.childHUDs[(int)GameMode.LevelMode];
        for (int m = (int)GameMode.DeathMode; m <= (int)GameMode.MoveMode; m++)
        {
            BaseHUD h = hud.childHUDs[m];
            Func<string, GameObject> copy = n => { var g = (GameObject)UnityEngine.Object.Instantiate(lh.transform.Find(n).gameObject); g.name = n; g.transform.parent = h.transform; return g; };
            h.ctrl1 = copy("player1").GetComponent<BloodCtrl>(); h.ctrl2 = copy("player2").GetComponent<BloodCtrl>();
            h.guide1 = copy("guide1").GetComponent<GameGuideTipView>(); h.guide2 = copy("guide2").GetComponent<GameGuideTipView>(); h.goThink = copy("think");
        }
        ((TimeHUD)hud.childHUDs[(int)GameMode.TimeMode]).lbRemainTime = Label(hud.childHUDs[(int)GameMode.TimeMode].gameObject, "remainTime");
        var mh = (MoveHUD)hud.childHUDs[(int)GameMode.MoveMode];
        mh.lbRemainMove = Label(mh.gameObject, "remainMove"); mh.lbRemainMove.gameObject.AddComponent<TweenScale>();
        mh.lbRemainMoveWarn = Label(mh.gameObject, "remainMoveWarn");
        var dh = (DeathHUD)hud.childHUDs[(int)GameMode.DeathMode];
        dh.lbPM = Label(dh.gameObject, "possibleMove"); dh.btnPossibleMove = Btn(dh.gameObject, "possibleMoveBtn");

        // The continue offer after a loss: its cost and text, pay to go on, or end the game.
        var goOn = (GoOnGameView)get(typeof(GoOnGameView));
        goOn.lbGoOnCost = Label(goOn.gameObject, "cost"); goOn.lbGoOnText = Label(goOn.gameObject, "text");
        Button(goOn.gameObject, "goOnBtn", goOn, "GoOnGame"); Button(goOn.gameObject, "endBtn", goOn, "EndGame");
    }

    /// <summary>A CommonTip (hidden until played): its label and a tween.</summary>
    static CommonTip Tip(GameObject parent, string name)
    {
        var t = Add<CommonTip>(parent, name, false);
        t.label = Label(t.gameObject, "label"); t.gameObject.AddComponent<TweenAlpha>();
        return t;
    }
}
