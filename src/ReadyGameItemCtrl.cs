/*
 * Selectable booster icon for the pre-game screen. Each click flips isChosen, which swaps between
 * two sprites that show the same picture.
 */
using UnityEngine;

public class ReadyGameItemCtrl : MonoBehaviour {
    private bool mIsChosen;
    public UISprite activeSprite;
    public UISprite unActiveSprite;
    public UILabel numLabel;
    public int itemId;
    public bool isChosen
    {
        get {
            return mIsChosen;
        }
        set {
            mIsChosen = value;
            activeSprite.gameObject.SetActive(mIsChosen);
            unActiveSprite.gameObject.SetActive(!mIsChosen);
        }
    }

    void Awake() {
        // Goes through the setter so that the sprites start in the unselected state.
        isChosen = false;
        GetComponent<CommonButton>().AddClickListener(() => 
        {
            isChosen = !mIsChosen;
        });
    }

    public void SetItem(int itemId, int num) {
        this.itemId = itemId;
        activeSprite.spriteName = SingletonO<ItemModel>.instance.staticItemData[itemId].picName;
        // Both states share the item's picture; only which sprite object is visible differs.
        unActiveSprite.spriteName = activeSprite.spriteName;
        numLabel.text = num.ToString();
    }
}
