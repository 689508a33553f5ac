/*
 * Shows a difficulty as the first d children of this object and hides the rest; for example, with
 * five children and d of 3, children 0 to 2 are shown.
 */
using UnityEngine;

public class DifficultyCtrl : MonoBehaviour {
    public Transform[] childs;
    void Awake()
    {
        childs = transform.GetChilds();
    }

    public void ShowDifficulty(int d) {
        if (d > childs.Length) {
            Debug.LogError("More than the length!");
        }
        for (int i = 0; i < childs.Length; i++) {
            if (i < d) {
                childs[i].gameObject.SetActive(true);
            } else {
                childs[i].gameObject.SetActive(false);
            }
        }
    }
}
