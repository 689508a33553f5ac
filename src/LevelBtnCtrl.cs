/*
 * Controls one level button. Init writes the level number to every label and switches to treasure
 * sprites when the level has treasure. Each state method then shows only its own object (activing,
 * actived or unActive, with UnActived also showing the mask) and sets isActived. OnClick acts only
 * when isActived is true: it opens the ready view for this level and hides the level mode view.
 */
using UnityEngine;

public class LevelBtnCtrl : MonoBehaviour
{
    public GameObject unActivedMask;
    public GameObject actived;
    public GameObject activing;
    public GameObject unActive;
    public tk2dTextMesh[] labels;
    public bool isActived;

    private StarCtrl starCtrl;
    public GameObject current;
    private int mLevel;

    public int level
    {
        set
        {
            mLevel = value;
            foreach (tk2dTextMesh m in labels)
            {
                m.text = mLevel.ToString();
            }
        }
        get
        {
            return mLevel;
        }
    }

    void Awake()
	{
        // Actived and UpdateStar depend on this StarCtrl, so they need Awake to have run and a
        // StarCtrl to exist on this object or a child.
        starCtrl = GetComponentInChildren<StarCtrl>();
    }

    public void Init(int level)
    {
        this.level = level;

        if (SingletonO<LevelModel>.instance.HasTreasure(mLevel))
        {
            // FindChild searches only the direct children of activing for Level_Activing. The
            // other two objects take the first tk2dSprite found on themselves or any child.
            activing.transform.FindChild("Level_Activing").GetComponent<tk2dSprite>().SetSprite("Treasure");
            actived.GetComponentInChildren<tk2dSprite>().SetSprite("Treasure");
            unActive.GetComponentInChildren<tk2dSprite>().SetSprite("Treasure");
        }


        // Every state object ends up hidden, and isActived keeps whatever value it had before.
        activing.SetActive(false);
        unActivedMask.SetActive(false);
        actived.SetActive(false);
        unActive.SetActive(false);
    }

    public void Activing()
    {

        unActivedMask.SetActive(false);
        activing.SetActive(true);
        unActive.SetActive(false);
        actived.SetActive(false);
        isActived = true;
    }

    public void Actived(int star)
    {
        unActivedMask.SetActive(false);
        unActive.SetActive(false);
        activing.SetActive(false);
        actived.SetActive(true);
        isActived = true;
        starCtrl.ShowChilds(star);
    }


    public void UnActived()
    {
        unActivedMask.SetActive(true);
        unActive.SetActive(true);
        activing.SetActive(false);
        actived.SetActive(false);
        isActived = false;
    }

    public void UpdateStar(int star)
    {
        starCtrl.ShowChilds(star);
    }

    public void OnClick()
    {
        if (!isActived)
            return;
        ViewHelp.GetView<ReadyGameView>().ShowReadyGame(mLevel);
        ViewHelp.GetView<LevelModeView>().Hide();
    }
    public void OnDown()
    {

    }

    public void OnUp()
    {

    }
}
