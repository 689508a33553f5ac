/*
 * One head in the person carousel. It loads its picture and name from PersonFactory by index and
 * shows a lock or a badge by comparing the player's level with its 1-based position. Pressing the
 * active, unlocked head plays click effects and a slight scale-up. Clicking an inactive head
 * scrolls it to the centre; clicking the active but locked head shakes the lock, and clicking the
 * active unlocked head sets Config.level and starts that level.
 */
using UnityEngine;

public class PersonHeadUnit : UIGridUnit
{
    [HideInInspector]
    public PersonBtnUnit btnUnit;

    public UITexture texture;
    public UISpriteAnimation anim;
    public GameObject borderLight;
    public GameObject goBadge;
    public GameObject goLock;
    public UISprite line;
    public UILabel lbName;
    public GameObject clickEffect;
    public UISpriteAnimation clickBgEffect;

    private UIButton btn;
    private UIDragScrollView drag;
    private UIScrollView scrollView;
    private UIGrid grid;

    private bool isShaking = false;

    void Awake()
    {
        btn = GetComponent<UIButton>();
        if (btn != null)
        {
            btn.onClick.Add(new EventDelegate(OnClickButton));
            btn.onPress += (isPressed) =>
            {
                // Effects play only for the centred head whose level, index + 1, the player has
                // reached.
                if (isActived && Config.userVO.level >= index + 1)
                {
                    if (isPressed)
                    {
                        clickEffect.SetActive(true);
                        clickBgEffect.gameObject.SetActive(true);
                        clickBgEffect.Reset();
                        LeanTween.scale(gameObject, new Vector3(1.02f, 1.02f, 1.02f), 0.1f);
                    }
                    else
                    {
                        LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.1f);
                        clickEffect.SetActive(false);
                        clickBgEffect.gameObject.SetActive(false);
                    }
                }
            };
        }
    }

    public override void InitUnit()
    {
        base.InitUnit();

        // index is 0-based while person ids are 1-based, so index 0 loads person 1 and its picture
        // under "Person/".
        string name = PersonFactory.GetPerson(index+1).name;
        texture.mainTexture = Resources.Load("Person/" + name) as Texture;
        lbName.text = name;
        UpdateUnit();
    }

    public override void UpdateUnit()
    {
        // A head at the player's level shows neither lock nor badge; earlier heads show the badge
        // and later heads the lock.
        if (Config.userVO.level == index + 1)
        {
            goLock.SetActive(false);
            goBadge.SetActive(false);
        }
        else if (Config.userVO.level > index + 1)
        {
            goLock.SetActive(false);
            goBadge.SetActive(true);
        }
        else
        {
            goLock.SetActive(true);
            goBadge.SetActive(false);
        }
    }


    public void SetDepth(int current)
    {
        foreach(UIWidget widget in this.GetComponentsInChildren<UIWidget>())
        {
            // Each step away from current lowers depth by 10: with current 2, the head at index 4
            // gets originDepth + 80, so nearer heads draw on top.
            widget.depth = widget.originDepth + 100 - 10 * Mathf.Abs(index - current);
        }
    }
    public override void Active(bool isActived)
    {
        // Repeated calls with the same state return early.
        if (isActived == this.isActived)
            return;

        this.isActived = isActived;

        if (isActived)
        {
            anim.enabled = true;
            borderLight.SetActive(true);
            line.spriteName = "box01";
        }
        else
        {
            // Inactive heads rewind and stop their animation.
            anim.Reset();
            anim.enabled = false;
            borderLight.SetActive(false);
            line.spriteName = "box02";
        }
    }

    void OnClickButton()
    {
        if (!isActived)
        {
            (gridContainer as PersonHeadContainer).Spring(index);
        }
        else
        {
            // A locked head only shakes its lock and returns without starting a game.
            if (isActived && Config.userVO.level < index + 1)
            {
                //晃动小锁
                if (!isShaking)
                {
                    // isShaking blocks a new shake until the running one completes.
                    isShaking = true;
                    LeanTween.moveLocalX(goLock, 25, 0.15f)
                    .setEase(LeanTweenType.easeShake)
                    .setLoopClamp()
                    .setRepeat(2)
                    .setOnComplete(() => { isShaking = false; });
                }
                return;
            }
            // The chosen level is stored in Config before StartGame receives the same value.
            Config.level = index + 1;
            SingletonM<GameMain>.instance.StartGame(Config.level);
        }
    }
}
