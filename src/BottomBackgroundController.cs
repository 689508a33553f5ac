/*
 * Positions a bottom filter sprite and a full background sprite, both scaled against the camera
 * ratio and reached through a static instance.
 */
using UnityEngine;

public class BottomBackgroundController : MonoBehaviour
{

    private static BottomBackgroundController _instance = null;
    public static BottomBackgroundController Instance
    {
        get
        {
            return _instance;
        }
    }
    private tk2dSprite sp;
    void Awake()
    {
        _instance = this;
        sp = GetComponent<tk2dSprite>();
        // The renderer is switched off here; the methods below do not switch it back on.
        GetComponent<MeshRenderer>().enabled = false;
    }
    public void ResetBottomBackgroundBoard(int type, float bottomHeight)
    {
        sp.SetSprite("background_fillter_" + type);
        // Drawn above the background, which SetBg puts at -3001.
        sp.SortingOrder = 12001; 
        transform.localPosition = new Vector3(768*1/GameConfig.cameraRatio, bottomHeight, 0);
    }

    public void SetColorByGuide(bool isShow)
    {
        if (isShow)
        {
            sp.color = GameConfig.backHideColor;
        }
        else
        {
            sp.color = Color.white;
        }
    }
    public tk2dSprite background;
    public void SetBg()
    {
        background.scale = Vector3.one / GameConfig.cameraRatio;
        // Both coordinates are divided by the camera ratio, so the sprite's position tracks its
        // scale.
        background.transform.localPosition = new Vector3(768 / GameConfig.cameraRatio, 1024 / GameConfig.cameraRatio, 0);
        background.SortingOrder = -3001;
    }

}
