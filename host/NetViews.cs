// The boot scene's server-side screens: mode select, login, rank lists (the views' objects, buttons, inputs, labels and row prefabs).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static T View<T>(UIManager uiManager) where T : UIBaseView { return (T)uiManager.views.First(v => v is T); }
    /// <summary>A button whose handler the view's own code adds.</summary>
    static UIButton Btn(GameObject parent, string name) { GameObject g = Child(parent, name); g.AddComponent<BoxCollider>(); return g.AddComponent<UIButton>(); }

    /// <summary>Wires SelectModeView, LoginInView, RankTypeView, RankListView, TimeModeView and the level and mode rank lists under ui.</summary>
    static void NetViews(GameObject ui, UIManager uiManager)
    {
        // SelectModeView (single: the menu; muti: the login) and the views that nothing looks up, all hidden.
        var select = Add<SelectModeView>(ui, "SelectModeView", false);
        select.single = Btn(select.gameObject, "single"); select.muti = Btn(select.gameObject, "muti");
        var rankType = Add<RankTypeView>(ui, "RankTypeView", false);
        rankType.timeModeBtn = Btn(rankType.gameObject, "timeModeBtn");
        rankType.deathModeBtn = Btn(rankType.gameObject, "deathModeBtn");
        rankType.moveModeBtn = Btn(rankType.gameObject, "moveModeBtn");
        var time = Add<TimeModeView>(ui, "TimeModeView", false);
        time.text = Add<UILabel>(time.gameObject, "text");
        uiManager.views = uiManager.views.Concat(new UIBaseView[] { select }).ToArray();
        // The main menu's button to the mode screen (single: back to the menu; muti: the login).
        UIBaseView menu = uiManager.views.First(v => v is MainMenuView);
        Button(menu.gameObject, "modeBtn", menu, "Hide").onClick.Add(new EventDelegate(select, "Show"));

        // LoginInView: the name input (its label shows the text), the start button (LoginInView.Start hooks it), back to SelectModeView.
        var login = View<LoginInView>(uiManager);
        login.iptName = Add<UIInput>(login.gameObject, "iptName");
        login.iptName.label = Add<UILabel>(login.iptName.gameObject, "label");
        login.btnStartGame = Btn(login.gameObject, "btnStartGame");
        login.btnBack = Button(login.gameObject, "btnBack", login, "Hide");
        login.btnBack.onClick.Add(new EventDelegate(select, "Show"));

        // The tip GUIUtil.ShowText shows (LoginInView reports the connect result with it): its text and the fade it plays.
        if (!Engine.Assets.ContainsKey("UITip"))
        {
            GameObject tip = Child(null, "UITip", false);
            var tips = tip.AddComponent<UITips>();
            tip.AddComponent<TweenAlpha>();
            tips.commonlabel = Add<UILabel>(tip, "text"); tips.sprite = Add<UISprite>(tip, "bg");
            Engine.Prefab(tip, "UITip");
        }

        // RankListView: the rows' grid, the out-of-rank tip, its buttons (replay: no handler in the code); each row is the prefab "Record".
        var list = View<RankListView>(uiManager);
        list.rankContainer = Add<UIGrid>(list.gameObject, "rankContainer").transform;
        list.lbOutOfRank = Add<UILabel>(list.gameObject, "lbOutOfRank");
        list.btnBackToMain = Button(list.gameObject, "btnBackToMain", list, "HideAndJump");
        list.btnReplay = Btn(list.gameObject, "btnReplay");
        list.btnBackToRankType = Button(list.gameObject, "btnBackToRankType", list, "Hide");
        list.btnBackToRankType.onClick.Add(new EventDelegate(rankType, "Show"));
        GameObject rec = Child(null, "Record", false);
        var rc = rec.AddComponent<RecordCtrl>();
        rc.lbNum = Add<UILabel>(rec, "num"); rc.lbName = Add<UILabel>(rec, "name"); rc.lbScore = Add<UILabel>(rec, "score");
        rc.lbMaxComb = Add<UILabel>(rec, "maxComb"); rc.lbReward = Add<UILabel>(rec, "reward");
        Engine.Prefab(rec, "Record");

        // ReadyGameView: the server and friend level ranks, each behind a tab button (ReadyGameView.OnClickRanks).
        var ready = View<ReadyGameView>(uiManager);
        ready.serverRank = LevelRanks(ready.gameObject, "serverRank"); ready.friendRank = LevelRanks(ready.gameObject, "friendRank");
        ready.btnServerRanks = RankTab(ready.gameObject, "btnServerRanks", ready); ready.btnFriendRanks = RankTab(ready.gameObject, "btnFriendRanks", ready);

        // OtherModeView: a scroll view with a grid per mode, the tabs "Classical" (move, preselected), "Time", "Endless" (death); rows are "OtherModeRankUnit".
        var other = View<OtherModeView>(uiManager);
        System.Func<string, GameObject> modeList = n =>
        {
            GameObject c = Child(other.gameObject, n), sv = Child(c, "ScrollView");
            sv.AddComponent<UIPanel>(); sv.AddComponent<UIScrollView>(); Add<UIGrid>(sv, "Grid");
            return c;
        };
        other.goClassicalContainer = modeList("ClassicalContainer"); other.goTimeContainer = modeList("TimeContainer"); other.goEndlessContainer = modeList("EndlessContainer");
        other.lastBtn = Button(other.gameObject, "Classical", other, "OnClick");
        Button(other.gameObject, "Time", other, "OnClick"); Button(other.gameObject, "Endless", other, "OnClick");
        GameObject unit = Child(null, PrefabConfig.OtherModeRankUnit, false);
        unit.AddComponent<UISprite>(); unit.AddComponent<TweenPosition>(); unit.AddComponent<TweenAlpha>();
        var ou = unit.AddComponent<OtherRankUnitCtrl>();
        ou.rewardSprite = Add<UISprite>(unit, "reward"); ou.headBg = Add<UISprite>(unit, "headBg"); ou.spHead = Add<UISprite>(ou.headBg.gameObject, "head");
        ou.lbRank = Add<UILabel>(unit, "rank"); ou.lbName = Add<UILabel>(unit, "name"); ou.lbScore = Add<UILabel>(unit, "score"); ou.lbCombo = Add<UILabel>(unit, "combo");
        Engine.Prefab(unit, PrefabConfig.OtherModeRankUnit);

        // A level rank row: medal or number, name, score, three stars (UIOrderContainer shows the first `star`).
        GameObject lr = Child(null, PrefabConfig.LevelRankUnit, false);
        var lu = lr.AddComponent<LevelRankUnitCtrl>();
        lu.rewardSprite = Add<UISprite>(lr, "reward"); lu.lbRank = Add<UILabel>(lr, "rank"); lu.lbName = Add<UILabel>(lr, "name"); lu.lbScore = Add<UILabel>(lr, "score");
        lu.starContainer = Add<UIOrderContainer>(lr, "stars");
        for (int i = 1; i <= 3; i++) Add<UISprite>(lu.starContainer.gameObject, "star" + i).spriteName = "star";
        Engine.Prefab(lr, PrefabConfig.LevelRankUnit);
    }

    /// <summary>A LevelRankView (hidden): a grid in a scroll view and the empty-list label. Also for LevelModeEndView's serverRank/friendRank.</summary>
    public static LevelRankView LevelRanks(GameObject parent, string name)
    {
        var v = Add<LevelRankView>(parent, name, false);
        GameObject sv = Child(v.gameObject, "ScrollView");
        sv.AddComponent<UIPanel>(); sv.AddComponent<UIScrollView>();
        v.grid = Add<UIGrid>(sv, "Grid");
        v.text = Add<UILabel>(v.gameObject, "text");
        return v;
    }

    /// <summary>A rank tab: a button with its tween, calling view.OnClickRanks (ReadyGameView, LevelModeEndView).</summary>
    public static UIButton RankTab(GameObject parent, string name, MonoBehaviour view)
    {
        UIButton b = Button(parent, name, view, "OnClickRanks");
        b.gameObject.AddComponent<TweenScale>();
        return b;
    }
}
