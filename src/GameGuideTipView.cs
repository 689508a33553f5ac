/*
 * Shows guide text in two stages: ShowGuide sets the text, hides the label and replays the
 * background tween, and that tween's finish calls TypeWords, which adds a TypewriterEffect that
 * types the text with a sound. PlayEnd stops the sound when typing ends; Hide stops it and removes
 * the effect. ShowGuide is the only place that sets isPlaying to true.
 */
using UnityEngine;


public class GameGuideTipView : UIBaseView
{
    public UILabel gameLabel;
    public UISprite bg;

    private TypewriterEffect effect;


    public bool isPlaying = false;

    


    void Awake()
    {
        // Registered once for the view's lifetime, so every finish of the background tween starts
        // typing, not only the first.
        bg.GetComponent<UITweener>().onFinished.Add(new EventDelegate(TypeWords));
    }

    public void Show(string text, GameGuideTipType type = GameGuideTipType.Normal, Vector3? pos = default(Vector3?),bool isAwalysShow = true)
    {
       
    }

    public void ShowGuide(string text)
    {
        Show();

        gameLabel.text = text;
        // The label stays hidden while the background tweens in; AddTypeEffectWord(true) turns it
        // back on.
        gameLabel.gameObject.SetActive(false);
        bg.GetComponent<UITweener>().ResetToBeginning();
        bg.GetComponent<UITweener>().PlayForward();
        
        isPlaying = true;
    }

    private void AddTypeEffectWord(bool isAdd)
    {
        if (isAdd)
        {
			SoundManager.Instance.PlayEffect(SoundType.TypeWords);
            gameLabel.gameObject.SetActive(true);
            // A new TypewriterEffect is added each time; one left from an earlier ShowGuide goes
            // first, so only one drives the label and Hide destroys it.
            if (effect != null)
            {
                Destroy(effect);
            }
            effect = gameLabel.gameObject.AddComponent<TypewriterEffect>();
            effect.SetText(gameLabel.text);
            effect.onFinished.Add(new EventDelegate(PlayEnd));
			// At 12 characters per second, a 24-character line takes about 2 seconds, plus the 0.1
			// second fade-in.
			effect.charsPerSecond = 12;
			effect.fadeInTime = 0.1f;
			effect.keepFullDimensions = true;
            // The effect already holds the full text, so clearing the label leaves the effect to
            // fill it in.
            gameLabel.text = string.Empty; 
        }
        else
        {
			SoundManager.Instance.StopPlayEffect(SoundType.TypeWords);
            if (effect != null)
            {
                Destroy(effect);
            }
        }
    }

    private void PlayEnd()
    {
		SoundManager.Instance.StopPlayEffect(SoundType.TypeWords);
        // isPlaying drops when typing finishes, or in Hide when the tip goes before that.
        isPlaying = false;
    }

    private void TypeWords()
    {
        AddTypeEffectWord(true);
    }

    public override void Hide()
    {
        // Takes the stop branch: stops the typing sound and destroys the current effect if there
        // is one.
        AddTypeEffectWord(false);
        isPlaying = false;
        base.Hide();
    }


}
