// Battle mode's views (two players on one board): BattleHud's HP bars and guide, BattleAccount's result panel.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void BattleViews(Func<Type, UIBaseView> get)
    {
        // BattleHud: the same two HP bars, guide tips and thinking bubble as LevelHUD (copies of its wired parts).
        var hud = (GameHUDView)get(typeof(GameHUDView));
        BaseHUD lh = hud.childHUDs[(int)GameMode.LevelMode];
        var bh = (BattleHud)hud.childHUDs[(int)GameMode.BattleMode];
        Func<string, GameObject> copy = n =>
        {
            var g = (GameObject)UnityEngine.Object.Instantiate(lh.transform.Find(n).gameObject);
            g.name = n; g.transform.parent = bh.transform;
            return g;
        };
        bh.ctrl1 = copy("player1").GetComponent<BloodCtrl>(); bh.ctrl2 = copy("player2").GetComponent<BloodCtrl>();
        bh.guide1 = copy("guide1").GetComponent<GameGuideTipView>(); bh.guide2 = copy("guide2").GetComponent<GameGuideTipView>();
        bh.goThink = copy("think");
        // The battle guide (shown once, UserVO.hasShowBattleGuide): a panel that a touch closes.
        bh.goGuide = Child(bh.gameObject, "battleGuide", false);
        Button(bh.goGuide, "closeBtn", bh, "HideGuide");

        // BattleAccount: each player's result label and button (BattleAccount.Awake hooks the buttons).
        var ba = (BattleAccount)((AccountView)get(typeof(AccountView))).accounts[(int)GameMode.BattleMode];
        ba.lbResult1 = Add<UILabel>(ba.gameObject, "result1"); ba.lbResult2 = Add<UILabel>(ba.gameObject, "result2");
        ba.btn1 = Btn(ba.gameObject, "btn1"); ba.btn2 = Btn(ba.gameObject, "btn2");
    }
}
