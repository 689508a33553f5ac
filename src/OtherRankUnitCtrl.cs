/*
 * Shows one row of a game-mode leaderboard with rank, name, score and best combo, styled for that
 * mode.
 */
using UnityEngine;
using NetMessage;

public class OtherRankUnitCtrl : MonoBehaviour {
    public UISprite rewardSprite;
    public UISprite spHead;
    public UISprite headBg; 
    public UILabel lbRank;
    public UILabel lbName;
    public UILabel lbScore;
    public UILabel lbCombo;

    public void Show(GameMode mode, RankUnit rankUnit) {
        // The line and head-frame sprites are picked by the mode's integer value, for example
        // "rank_line_" followed by that number.
        GetComponent<UISprite>().spriteName = "rank_line_" + (int)mode;
        headBg.spriteName = "rank_head_" + (int)mode;
        // The head picture is random, from Head_1 to Head_5, since Range excludes its upper bound
        // for ints.
        spHead.spriteName = "Head_" + Random.Range(1, 6);
        if (rankUnit.position <= 3) {
            rewardSprite.spriteName = "rank_icon_" + rankUnit.position;
            rewardSprite.MakePixelPerfect();
            lbRank.gameObject.SetActive(false);
        } else {
            rewardSprite.gameObject.SetActive(false);
            lbRank.gameObject.SetActive(true);
            lbRank.text = rankUnit.position.ToString();
        }
        
        lbName.text = rankUnit.acc;
        lbScore.text = rankUnit.score.ToString();
        lbCombo.text = rankUnit.maxCombo.ToString();
    }
}
