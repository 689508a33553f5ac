/*
 * Fills one leaderboard record row. The player's own row is tinted red and gets a rank animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordCtrl : MonoBehaviour {

    public UILabel lbNum;
    public UILabel lbName;
    public UILabel lbScore;
    public UILabel lbMaxComb;
    public UILabel lbReward;

    public void setRecord(int index, string name, int maxComb, int score, List<string> titles, bool isCurrent) {
        lbNum.text = index.ToString();
        lbName.text = name;
        lbScore.text = score.ToString();
        lbMaxComb.text = maxComb.ToString();
        // The reward column always shows this fixed text.
        lbReward.text = "敬请期待";
        if (isCurrent) {
            lbNum.color = Color.red;
            lbName.color = Color.red;
            lbScore.color = Color.red;
            lbMaxComb.color = Color.red;
            lbReward.color = Color.red;
            // The animation spawns under this row at the rank label's local position, with the
            // same constant used as both prefab path and object name.
            Instance.InitByLP(UIResource.YourRankAnim, UIResource.YourRankAnim, transform, lbNum.transform.localPosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
