/*
 * Fills a shop gold-pack button from its static data, then resizes the background to its sprite's
 * native size, since each pack can name a different sprite.
 */
using UnityEngine;

public class GoldItemCtrl : CommonButton {
    public UILabel lbGoldNum;
    public UILabel lbGoldExtraNum;
    public UILabel lbRMB;
    public UISprite spGoldBg;
    public int index;

    public void SetGoldItem(StaticGoldItemVO goldItemVO) {
        lbGoldNum.text = goldItemVO.gold.ToString();
        lbGoldExtraNum.text = goldItemVO.extraGold.ToString();
        lbRMB.text = goldItemVO.rmb.ToString();
        this.spGoldBg.spriteName = goldItemVO.spriteName;
        spGoldBg.MakePixelPerfect();
    }
}
