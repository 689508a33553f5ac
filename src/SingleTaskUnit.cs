/*
 * Shows one task's remaining count and icon. InitTask sets the label and a sprite chosen by
 * condition and type; UpdateTask stores the new count, replays the animation, then either updates
 * the label or, at zero or below, hides it and shows the reached-target sprite.
 */
using UnityEngine;

public class SingleTaskUnit : MonoBehaviour {

    public UILabel label;
    public UISprite reachTargetSprite;
    public UISprite sprite;

    public UIPlayAnimation anim;

    private int num;

	void Awake () {
	
	}
	
    public void InitTask(Condition condition,int type,int num)
    {
        this.label.text = num.ToString();
        this.num = num;
        sprite.spriteName = SpriteHelper.GetSprite(condition, type);
        sprite.MakePixelPerfect();
    }

    public void UpdateTask(int num)
    {
        this.num = num;
        PlayAnim();
        if (num > 0)
        {
            label.text = num.ToString();     
        }
        else
        {
            label.gameObject.SetActive(false);
           reachTargetSprite.gameObject.SetActive(true);

        }
    }

    public void PlayAnim()
    {
        // With resetOnPlay set, each call restarts the animation from its beginning.
        anim.resetOnPlay = true;
        anim.Play(true, false);

    }

    public int GetNum()
    {
        return num;
    }

    private ChessType GetType(int type)
    {
        return (ChessType)type;
    }

}
