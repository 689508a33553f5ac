/*
 * Shows one item slot: its sprite, owned count and an add button. InitItem stores the id and
 * count, clears the selection, wires the add button to onClickAddItem with the item id, and looks
 * up the sprite name in ItemModel's static item data; UpdateItem then switches between the owned
 * look and a grayed, shrunk look with the add button. isChosen turns the selection tween on or
 * off.
 */
using UnityEngine;
using System;

public class ItemUnit : MonoBehaviour {

    private bool mIsChosen;//是否被选择的记录量

    public UISprite sprite;
    public GameObject goBg;
    public UILabel numLabel;
    public UISprite addItemSprite;
    public UITweener tween;


    public Action<object> onClickAddItem;

    public int itemId; //道具ID

    public int chooseItemId; //选中道具的类型
    public int num;//拥有数量
    public Vector3 tmpScale;

    public bool isChosen{
        get { return mIsChosen; }
        // Deselecting disables the tween and puts its transform back at tmpScale, the rest scale
        // last chosen by UpdateItem.
        set {
            mIsChosen = value;
            tween.enabled = mIsChosen;
            if (!mIsChosen)
            {
                tween.transform.localScale = tmpScale;
            }
        }
    }

    void Awake()
    {

    }

    public void InitItem(int itemId,int num)
    {
        this.num = num;
        this.itemId = itemId;
        isChosen = false;

        // The delegate is passed as it is now, so onClickAddItem has to be assigned before
        // InitItem; a later assignment to the field does not change this listener.
        addItemSprite.GetComponent<CommonButton>().AddClickListener(onClickAddItem, itemId);

        // Throws if itemId has no entry in staticItemData.
        sprite.spriteName = SingletonO<ItemModel>.instance.staticItemData[itemId].picName;

        numLabel.text = num.ToString();

        UpdateItem(num);

    }


    public void UpdateItem(int num)
    {
        this.num = num;
        if (num > 0)
        {
            numLabel.gameObject.SetActive(true);
            addItemSprite.gameObject.SetActive(false);
            sprite.color = Color.white;

            tmpScale = Vector3.one;
            sprite.transform.localScale = tmpScale;
            numLabel.text = num.ToString();
        }
        else
        {
            sprite.color = Color.gray;
            // A count of zero or below grays the sprite, shrinks it to 0.8, and shows the add
            // button instead of the count.
            tmpScale = new Vector3(0.8f,0.8f,0.8f);
            sprite.transform.localScale = tmpScale;
            print(sprite.transform.localScale);
            numLabel.gameObject.SetActive(false);
            addItemSprite.gameObject.SetActive(true);

        }
    }
}
