/*
 * Mission entry button that takes its enabled state, lock labels and tint from a single state
 * number.
 */
using UnityEngine;


public class MisstionButton : CommonButton {

    public UILabel missionName;
    public UILabel lbLocked;
    public UILabel lbUnLocked;
    public UISprite missionSprite;

    void Start()
    {
        
    }

    public void SetMissionInfo(string missionName, string missSprite = "") {
        this.missionName.text = missionName;
    }

    public void SetMissionState(int state) {
        // A state of zero or above enables the button and shows lbLocked. A negative state
        // disables it, shows lbUnLocked and greys every child widget.
        bool isEnable = state >= 0;
        lbUnLocked.gameObject.SetActive(!isEnable);
        lbLocked.gameObject.SetActive(isEnable);
        this.isEnable = isEnable;
        SetColorState(state);
    }

    private void SetColorState(int state) {
        var color = Color.white;
        if (state < 0) {
            color = Color.gray;
        }
        UIWidget[] widgets = transform.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets) {
            widget.color = color;
        }
    }

    void Update()
    {
    }
}
