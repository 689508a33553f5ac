/*
 * Controls a white overlay sprite that fades between alpha values and plays a two-stage bomb light
 * animation. Show cancels any running tween and enables the renderer, and every effect calls it
 * first so effects restart cleanly. Hide only disables the renderer.
 */
using UnityEngine;
public class WhiteCoverCtrl : MonoBehaviour
{
    private tk2dSpriteAnimator spAnim;
	private tk2dSprite sp;
	private MeshRenderer mr;
	
	void Awake()
	{
		sp = GetComponent<tk2dSprite>();
		spAnim = GetComponent<tk2dSpriteAnimator>();
		mr = GetComponent<MeshRenderer>();
	}
	
	public void AlphaChange(float time, float from, float to)
	{
		Show();
		// The white shade sprite is set again each time because PlayWhiteBallAnim can leave other
		// frames on the sprite.
		sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_white_shade");
		Color color = sp.color;
		color.a = from;
		sp.color = color;
		LeanTween.alpha(gameObject, to, time).setSprite();
	}

    public void AlphaChange(float time1, float time2, float from, float to1, float to2)
    {
        Show();
        sp.SetSprite(SpriteCollectionHelper.Instance.puddingSpCollection, "static_white_shade");
        
        Color color = sp.color;
        color.a = from;
        sp.color = color;
        // The second fade starts only when the first finishes, giving fade to to1, then to to2.
        LeanTween.alpha(gameObject, to1, time1).setSprite().setOnComplete(() =>
        {
            LeanTween.alpha(gameObject, to2, time2).setSprite();
        });
    }
	
	public void Show()
	{
        LeanTween.cancel(gameObject);
		mr.enabled = true;
	}
	
	public void Hide()
	{
		mr.enabled = false;
	}


    /// <summary>
    /// The gameObject parameter hides the component's own, so the move at the end applies to the
    /// passed object, not the overlay.
    /// </summary>
    public void PlayWhiteBallAnim(GameObject gameObject, Vector2 tar)
    {
        Show();
        sp.color = GameConfig.ballColor;
        spAnim.Play("pre_bomb_light");
        spAnim.AnimationCompleted += delegate
        {
            spAnim.Play("current_bomb_light");
            // A target of (-1,-1) means stay in place and skip the move.
            if (tar != -Vector2.one)
            {
                LeanTween.moveLocal(gameObject, BoardPosHelper.cellXYToPos(tar), 0.2f);
            }
            // Clearing the event makes this handler run once, and also removes any other handlers
            // on AnimationCompleted.
            spAnim.AnimationCompleted = null;
        };
    }
}
