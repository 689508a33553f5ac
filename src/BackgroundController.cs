/*
 * Lays out three stacked background sprites and a tutorial finger sprite, reached through a static
 * instance. Awake finds the layer sprites among its children by name, then hides them and the
 * finger. SetBg picks the sprite set by id. SetScale stores layout values and resets positions,
 * and MoveBoard then slides the front and middle layers sideways at different rates within clamped
 * limits. ShowFinger places a looping tween near a HUD point chosen by index.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour {

    private static BackgroundController _instance = null;
    public static BackgroundController Instance
    {
        get
        {
            return _instance;
        }
    }

    private tk2dSprite bottomSp;
    private tk2dSprite middleSp;
    private tk2dSprite frontSp;

    float xLeftConer;
    float widthMiddle;
    float widthFront;

    public tk2dSprite fingerSp;

    public int bgId = 3;

	float topHeight;
	float bottomHeight;
	float offset;

    /// <summary>
    /// Forced to false when running in the macOS editor; otherwise taken from the device check.
    /// </summary>
    public static bool isBig = false;


    /// <summary>
    /// Scales the middle and front widths and also sets the middle layer's left offset.
    /// </summary>
    public float offsetScale = 2.23f;
    
    void Awake()
    {
        _instance = this;
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            isBig = false;
        }
        else
        {
            isBig = DisplayMetrics.isBigScreenDevice();
        }
        // Children named bottom, middle and front must exist, or the lookup fails during Awake.
        bottomSp = transform.Find("bottom").GetComponent<tk2dSprite>();
        middleSp = transform.Find("middle").GetComponent<tk2dSprite>();
        frontSp = transform.Find("front").GetComponent<tk2dSprite>();
        HideFinger();
        HideBg();

    }

    void HideBg()
    {
        bottomSp.gameObject.SetActive(false);
        middleSp.gameObject.SetActive(false);
        frontSp.gameObject.SetActive(false);
    }

    public void SetBg(int id)
    {
        bgId = id;
        // Sprite names follow background_{id}_1 to _3, from back to front.
        bottomSp.SetSprite("background_" + id + "_1");
        middleSp.SetSprite("background_" + id + "_2");
        frontSp.SetSprite("background_" + id + "_3");
        FxController.Instance.SetEnvironment(id);
    }

    public void SetRandomBg()
    {
        // The integer Random.Range excludes its maximum, so ids 1 to 4 are picked.
        SetBg(Random.Range(1,5));
    }


    public void SetScale(float c ,float w, float top,float bottom)
    {
        // Width grows with the camera ratio while height shrinks with it; front uses the same
        // scale.
        middleSp.scale = new Vector3(offsetScale * GameConfig.cameraRatio, 2f / GameConfig.cameraRatio, 1f);

		frontSp.scale = new Vector3(offsetScale * GameConfig.cameraRatio, 2f / GameConfig.cameraRatio, 1f);

        // These stored values feed ResetBoard and MoveBoard, so positions only update after this
        // call.
        xLeftConer = c;
        widthFront = w;
        topHeight = top;
        bottomHeight = bottom;
        ResetBoard();
    }
    
    public void MoveBoard(int tmpOffset)
    {
        // Each input step adds 6 units, clamped to plus or minus widthFront. For example, with
        // widthFront 100, an offset of 98 plus 6 becomes 100.
        offset += tmpOffset*6;
        if(offset>widthFront)
        {
            offset = widthFront;
        }
        if (offset < -widthFront)
        {
            offset = -widthFront;
        }
        frontSp.transform.localPosition = new Vector3(xLeftConer-366*GameConfig.cameraRatio, topHeight, 0)
            +offset*Vector3.right* GameConfig.cameraRatio;

        // The middle layer shifts 0.78 times as far as the front, giving a slower parallax. At a
        // ratio of 1 its base x is 768 - 2.23 * 600 = -570.
        middleSp.transform.localPosition = new Vector3(768-offsetScale*GameConfig.cameraRatio*1200/2, topHeight, 0)
            + offset * Vector3.right * GameConfig.cameraRatio*0.78f;
    }

	public void ResetBoard()
	{
		bottomSp.transform.localPosition = new Vector3(768, topHeight,0);
        middleSp.transform.localPosition = new Vector3(768 - offsetScale * GameConfig.cameraRatio * 1200 / 2, topHeight, 0);
        frontSp.transform.localPosition = new Vector3(xLeftConer-366 * GameConfig.cameraRatio,topHeight,0);
		// Zeroing the offset makes the next MoveBoard start from the centered layout.
		offset = 0;
	}

	public void ShowFinger(int index)
	{
        // The index selects start and end offsets around the HUD point. Indices 4 to 7 and 9 use
        // the same values, and indices outside 1 to 9 show nothing.
        Vector3 tmp = GameHUDView.uInstance.GetFingerPointPos(index, true);
        if (index == 1)
        {
            ShowFinger(tmp +new Vector3(160, -100, 0), tmp + new Vector3(30, 0, 0), -86);
        }
        else if (index == 2)
        {
            ShowFinger(tmp + new Vector3(-150, -100, 0), tmp + new Vector3(-20, 0, 0), 75,false);
        }
        else if (index == 3)
        {
            ShowFinger(tmp + new Vector3(0, -190, 0), tmp+new Vector3(0,-40,0),214);
        }
        else if (index == 4)
        {
            ShowFinger(tmp + new Vector3(0, 250, 0), tmp + new Vector3(0, 100, 0), 12.8f);
        }
        else if (index == 5)
        {
                 ShowFinger(tmp + new Vector3(0, 250, 0), tmp + new Vector3(0, 100, 0), 12.8f);
        }
        else if (index == 6)
        {
                ShowFinger(tmp + new Vector3(0, 250, 0), tmp + new Vector3(0, 100, 0), 12.8f);
        }
        else if (index == 7)
        {
                ShowFinger(tmp + new Vector3(0, 250, 0), tmp + new Vector3(0, 100, 0), 12.8f);
        }
        else if (index == 8)
        {
            ShowFinger(tmp + new Vector3(0, -250, 0), tmp + new Vector3(0, -100, 0), 214);
        }
        else if (index == 9)
        {
            ShowFinger(tmp + new Vector3(0, 250, 0), tmp + new Vector3(0, 100, 0), 12.8f);
        }
	}
    //第一次引导
	void ShowFinger(Vector3 fromPos,Vector3 toPos,float rotation,bool normal=true)
	{
		// Cancels any running finger tween so a new call doesn't stack on an old one.
		LeanTween.cancel(fingerSp.gameObject);
        if (!normal)
        {
            // Index 2 passes false, which mirrors the finger horizontally.
            fingerSp.scale = new Vector3(-1, 1, 1);
        }
        else
        {
            fingerSp.scale = Vector3.one;
        }
		fingerSp.gameObject.SetActive(true);
		fingerSp.transform.position = fromPos;
		fingerSp.transform.localRotation = Quaternion.identity;
		fingerSp.transform.Rotate(0, 0, rotation);
        // A loop count of -1 ping-pongs without end, taking 0.4 s each way until HideFinger or
        // another call.
        LeanTween.move(fingerSp.gameObject, toPos, 0.4f).setLoopPingPong().setLoopCount(-1).setEase(LeanTweenType.easeInCubic);
	}

    Vector3 GetRoDisPos(Vector3 position,float rotation,int dis)
    {
        Vector3 pos = Vector3.zero;
        pos.y = position.y - Mathf.Cos(rotation) * dis;
        pos.x = position.x - Mathf.Cos(rotation) * dis;
        return pos;
    }

    //关闭新手指引
    public void HideFinger()
    {
        if(fingerSp!=null)
            fingerSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// True dims all three layers to backHideColor, and false restores white.
    /// </summary>
    public void SetColorByGuide(bool isShow)
    {
        if (isShow)
        {
            bottomSp.color = GameConfig.backHideColor;
            middleSp.color = GameConfig.backHideColor;
            frontSp.color = GameConfig.backHideColor;
        }
        else
        {
            bottomSp.color = Color.white;
            middleSp.color = Color.white;
            frontSp.color = Color.white;
        }
    }
}
