/*
 * Plays the star reveal, in which the first starNum child stars tween in one after another.
 */
using UnityEngine;

public class StarAnimCtrl : MonoBehaviour {
    private Transform[] starTrans;
    private int starNum;
    void Awake() {
        starTrans = transform.GetChilds();
    }

    public void ShowStars(int starNum) {
        this.starNum = starNum;
        for (int i = 0; i < starNum; i++) {
            // Each star starts half a second after the previous one, at 0.5, 1.0 and 1.5 s.
            starTrans[i].GetComponent<UITweener>().delay = 0.5f * (i+1);
            starTrans[i].GetComponent<UITweener>().Play();
        }
    }

    public void Reset() {
        // Skips the rewind if Awake has not yet collected the stars.
        if (starTrans == null) {
            return;
        }
        for (int i = 0; i < 3; i++) {
            starTrans[i].GetComponent<UITweener>().ResetToBeginning();
        }
    }
}
