/*
 * Shows one row of a level leaderboard: rank, player name, score and star count.
 */
using UnityEngine;
using NetMessage;

public class LevelRankUnitCtrl : MonoBehaviour {
    public UISprite rewardSprite;
    public UILabel lbRank;
    public UILabel lbName;
    public UILabel lbScore;
    public UIOrderContainer starContainer;

    public void Show(RankUnit rankUnit) {
        // Ranks 1 to 3 replace the number with an icon named after the rank; rank 2, for example,
        // uses "rank_icon_2".
        if (rankUnit.position <= 3) {
            rewardSprite.spriteName = "rank_icon_" + rankUnit.position;
            rewardSprite.MakePixelPerfect();
            rewardSprite.gameObject.SetActive(true);
            lbRank.gameObject.SetActive(false);
        } else {
            rewardSprite.gameObject.SetActive(false);
            lbRank.gameObject.SetActive(true);
            lbRank.text = rankUnit.position.ToString();
        }
        
        lbName.text = rankUnit.acc;
        lbScore.text = rankUnit.score.ToString();
        starContainer.ShowChilds(rankUnit.star);
    }
}
