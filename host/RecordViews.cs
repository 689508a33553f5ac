// The player record's screens in the boot scene: the gold/stars/stamina bar, store, shop, skills and exchange, rewards,
// the level mode panel's buttons; and the prefabs of their rows (GoldItem, MagicItem, SkillItemUnit, RewardItem).
using System;
using UnityEngine;

public static partial class Scenes
{
    static UILabel Label(GameObject parent, string name) { return Add<UILabel>(parent, name); }

    /// <summary>A grid for rows, inside a scroll view when the view resets one (NGUITools.FindInParents&lt;UIScrollView&gt;).</summary>
    static Transform Grid(GameObject parent, string name, bool scroll)
    {
        if (scroll) { parent = Child(parent, name + "Scroll"); parent.AddComponent<UIPanel>(); parent.AddComponent<UIScrollView>(); }
        GameObject g = Child(parent, name);
        g.AddComponent<UIGrid>();
        return g.transform;
    }

    /// <summary>The bar: stamina (points, slider, time to the next point), gold and stars, the + buttons that open the store.</summary>
    static HpAndGoldView Bar(GameObject parent)
    {
        var bar = Add<HpAndGoldView>(parent, "HpAndGold");
        GameObject g = bar.gameObject;
        bar.lbHp = Label(g, "hp"); bar.lbRemainTime = Label(g, "remainTime"); bar.slider = Add<UISlider>(g, "hpSlider");
        bar.lbGold = Label(g, "gold"); bar.lbStar = Label(g, "star");
        Button(g, "addGoldBtn", bar, "ClickOnAddMoney");
        Button(g, "addItemBtn", bar, "ClickOnAddItem");
        return bar;
    }

    static void RecordViews(Func<Type, UIBaseView> get, GameObject ui)
    {
        // Stamina refills on HpView's one-second timer, from the start.
        Child(ui, "HpView").AddComponent<HpView>();

        // The main menu shows the bar; a button opens the level mode panel over the map (its Back returns to the menu).
        var menu = (MainMenuView)get(typeof(MainMenuView));
        Bar(menu.gameObject);
        var levelMode = (LevelModeView)get(typeof(LevelModeView));
        UIButton open = Button(menu.gameObject, "levelModeBtn", menu, "Hide");
        open.onClick.Add(new EventDelegate(levelMode, "Show"));

        // Level mode panel: store, reward and skill buttons, the alert mark (a reward is ready), the bar.
        GameObject lm = levelMode.gameObject;
        Bar(lm);
        levelMode.goTanhao = Child(lm, "tanhao");
        // The store's button also opens the store with this panel to come back to (a scene delegate with its argument).
        Button(lm, "storeBtn", levelMode, "OnStoreBtnClick").onClick.Add(new EventDelegate(() => ((StoreView)get(typeof(StoreView))).ShowHasBackPanel(levelMode)));
        Button(lm, "rewardBtn", levelMode, "OnRewardBtnClick");
        Button(lm, "skillBtn", levelMode, "OnSkillBtnClick");
        Button(lm, "backBtn", levelMode, "Back");

        // Store: the gold packs (a CommonButtonCtrl over the GoldItem rows) and the magic items for gold, two tabs.
        var store = (StoreView)get(typeof(StoreView));
        GameObject st = store.gameObject;
        store.tranGoldContainer = Grid(st, "GoldContainer", false);
        store.tranGoldContainer.gameObject.AddComponent<CommonButtonCtrl>();
        store.tranMagicContainer = Grid(st, "MagicContainer", true);
        store.tgMoney = Add<UIToggle>(st, "moneyTab"); store.tgItem = Add<UIToggle>(st, "itemTab");
        store.goNoBack = Child(st, "noBack", false);
        Button(st, "backBtn", store, "Back");
        GameObject gold = Child(null, "GoldItem", false);
        gold.AddComponent<BoxCollider>();
        var gc = gold.AddComponent<GoldItemCtrl>();
        gc.lbGoldNum = Label(gold, "gold"); gc.lbGoldExtraNum = Label(gold, "extraGold"); gc.lbRMB = Label(gold, "rmb"); gc.spGoldBg = Add<UISprite>(gold, "bg");
        Engine.FillUnsetFields(gold); Engine.Prefab(gold, PrefabConfig.GoldItem);
        GameObject magic = Child(null, "MagicItem", false);
        var mc = magic.AddComponent<MagicItemCtrl>();
        mc.lbItemIntro = Label(magic, "intro"); mc.lbItemNum = Label(magic, "num"); mc.spItemSprite = Add<UISprite>(magic, "icon"); mc.lbItemCost = Label(magic, "cost");
        Button(magic, "buyBtn", mc, "OnClickBuy");
        Engine.FillUnsetFields(magic); Engine.Prefab(magic, PrefabConfig.MagicItem);

        // Shop (opened from the game's item bar): one item, how many to buy, its price.
        var shop = (ShopView)get(typeof(ShopView));
        GameObject sh = shop.gameObject;
        shop.shop = Child(sh, "shop").AddComponent<TweenScale>(); shop.oldManTween = Child(sh, "oldMan").AddComponent<TweenPosition>();
        GameObject panel = shop.shop.gameObject;
        shop.spItem = Add<UISprite>(panel, "icon"); shop.lbItemName = Label(panel, "name"); shop.lbItemIntro = Label(panel, "intro");
        shop.lbBuyNum = Label(panel, "buyNum"); shop.lbNeedMoney = Label(panel, "needMoney"); shop.lbMoney = Label(panel, "money");
        shop.btnLeftItem = Add<UIButton>(panel, "leftBtn"); shop.btnRightItem = Add<UIButton>(panel, "rightBtn");
        shop.btnBuy = Button(panel, "buyBtn", shop, "OnClickBuy"); Label(shop.btnBuy.gameObject, "label");
        // Its "not enough coins" tip (prefab "CommonTip", made by CommonTip.Init in ShopView.Awake).
        Engine.Prefab(Tip(null, PrefabConfig.CommonTip).gameObject, PrefabConfig.CommonTip);
        Button(panel, "addBtn", shop, "OnClickAdd"); Button(panel, "reduceBtn", shop, "OnClickReduce"); Button(panel, "closeBtn", shop, "HideShop");

        // Skills: a SkillItemUnit row per skill level in the record; ExchangeView levels one up for stars or gold.
        var skill = (SkillView)get(typeof(SkillView));
        Bar(skill.gameObject);
        skill.skillContainer = Grid(skill.gameObject, "SkillContainer", true);
        // Skills and rewards open only from the level mode panel; their back buttons bring it back.
        Button(skill.gameObject, "backBtn", skill, "Back").onClick.Add(new EventDelegate(levelMode, "Show"));
        GameObject su = Child(null, "SkillItemUnit", false);
        var unit = su.AddComponent<SkillItemUnit>();
        unit.lbSkillName = Label(su, "name"); unit.lbSkillInfo = Label(su, "info"); unit.lbLimitCondition = Label(su, "limit"); unit.spBg = Add<UISprite>(su, "bg");
        unit.btnLearn = Button(su, "learnBtn", unit, "OnClickLearn"); unit.btnLevelUp = Button(su, "levelUpBtn", unit, "OnClickLevelUp");
        unit.goSkillAnim = Button(su, "anim", unit, "OnClickPlayAnim").gameObject;
        unit.goSkillAnim.AddComponent<UISprite>(); unit.goSkillAnim.AddComponent<UISpriteAnimation>();
        unit.goPlayArrow = Child(su, "playArrow");
        Button(su, "tipBtn", unit, "OnClickPlayShowTip");
        Engine.FillUnsetFields(su); Engine.Prefab(su, PrefabConfig.SkillItemUnit);
        var exchange = (ExchangeView)get(typeof(ExchangeView));
        GameObject ex = exchange.gameObject;
        exchange.lbIntro = Label(ex, "intro"); exchange.lbStar = Label(ex, "star"); exchange.lbMoney = Label(ex, "money");
        exchange.btnStarBuy = Button(ex, "starBuyBtn", exchange, "OnClickStarExchange");
        Button(ex, "moneyBuyBtn", exchange, "OnClickMoneyExchange");
        exchange.btnClose = Button(ex, "closeBtn", exchange, "Hide");

        // Rewards: online (per mode) and offline rows, each with its collect button; the bar the coins fly to.
        var reward = (RewardView)get(typeof(RewardView));
        Bar(reward.gameObject);
        reward.tranOnlineRewardContainer = Grid(reward.gameObject, "OnlineContainer", false);
        reward.tranOfflineRewardContainer = Grid(reward.gameObject, "OfflineContainer", false);
        Button(reward.gameObject, "backBtn", reward, "Back").onClick.Add(new EventDelegate(levelMode, "Show"));
        GameObject row = Child(null, "RewardItem", false);
        var rc = row.AddComponent<RewardUnitCtrl>();
        rc.lbRewardIntro = Label(row, "intro"); rc.lbRewardPercentage = Label(row, "percentage"); rc.lbRewardItemNum = Label(row, "itemNum");
        rc.spItem = Add<UISprite>(row, "item"); rc.slRewardPercentage = Add<UISlider>(row, "slider");
        rc.btnGetReward = Button(row, "getBtn", rc, "ClickToGetOnReward"); rc.btnGetReward.gameObject.AddComponent<ButtonEffectCtrl>();
        Engine.FillUnsetFields(row); Engine.Prefab(row, PrefabConfig.RewardItem);
    }
}
