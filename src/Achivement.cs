/*
 * Fills one achievement row with its name, description, a current/target progress label and the
 * reward count, and greys every child widget while the target is unmet.
 */
using UnityEngine;

public class Achivement : MonoBehaviour {

    public UILabel achiveName;
    public UILabel achiveIntro;
    public UILabel rewardNum;
    public UISprite rewardSprite;
    public UILabel achiveNum;
    bool isReach;

    public void SetAchive(string achiveName, string achiveIntro, int current, int target, int reward) {
        this.achiveName.text = achiveName;
        this.achiveIntro.text = achiveIntro;
        // Equal counts as reached: 5/5 stays in colour, while 4/5 turns grey.
        isReach = current >= target;
        achiveNum.text = current + "/" + target;
        if (!isReach) {
            UIWidget[] widgets = transform.GetComponentsInChildren<UIWidget>();
            foreach (var widget in widgets) {
                widget.color = Color.gray;
            }
        }
        rewardNum.text = "×" + reward;
    }
}
