/*
 * Controls one item button, with a selection highlight, a count label, an icon and a collider that
 * enables clicks. Awake caches the child parts and the collider's starting state, and the setters
 * only touch those parts.
 */
using UnityEngine;

public class ItemBtnCtrl : MonoBehaviour
{
    [HideInInspector]
    public int itemId = -1;
    [HideInInspector]
    public bool isChoose;
    public int itemNum;

    private tk2dSprite frontPic;
    private tk2dTextMesh numText;
    private Transform bg;
    private bool isClickable;

    void Awake()
    {
        bg = transform.FindChild("bg");
        numText = gameObject.GetComponentInChildren<tk2dTextMesh>();
        frontPic = gameObject.GetComponentInChildren<tk2dSprite>();
        isClickable = gameObject.collider.enabled;
    }

    public void SetChoose(bool choose)
    {
        // Repeated calls with the same value skip the highlight update.
        if (choose != isChoose)
        {
            isChoose = choose;
            SetBgColor();
        }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void SetClickable(bool clickable)
    {
        // isClickable starts as the collider's state in the scene, so only a change touches it.
        if (isClickable == clickable)
        {
            return;
        }
        
        isClickable = clickable;
        gameObject.collider.enabled = clickable;
    }

    public void SetNum(int num)
    {
        itemNum = num;
        // The field and the label are set together so the count shown always matches itemNum.
        numText.text = num.ToString();
    }

    private void SetBgColor()
    {
        // The highlight is the bg child's renderer being switched on or off.
        bg.renderer.enabled = isChoose;
    }

    public void SetFrontPic(string name, Color picColor)
    {
        // The name is first resolved to an id in the sprite's current collection, then tinted.
        int spriteId = frontPic.GetSpriteIdByName(name);
        frontPic.SetSprite(spriteId);
        frontPic.color = picColor;   
    }
}
