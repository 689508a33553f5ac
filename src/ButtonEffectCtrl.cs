/*
 * Gives a button a looping ping-pong scale tween. Awake builds the tween once from the chosen
 * effect and leaves it disabled until Play enables it. Start plays it at once when autoPlay is
 * set, and Stop disables it and snaps the scale back to one. Because the tween is created in
 * Awake, effect, delta, duration and delayTime must already hold their values by then.
 */
using UnityEngine;

/// <summary>
/// 按钮呼吸效果
/// </summary>
public class ButtonEffectCtrl : MonoBehaviour {

    public enum ButtonEffect {
        Jelly,
        PengZhang,
    }


    public ButtonEffect effect;
    /// <summary>
    /// 是否自动播放
    /// </summary>
    public bool autoPlay;
    /// <summary>
    /// 延迟时间
    /// </summary>
    public float delayTime;

    public float origin = 1;
    public float delta = 0.1f;
    public float duration = 0.5f;
    UITweener mTweeen;

    void Awake() {
        switch (effect) {
            case ButtonEffect.Jelly:
                AddJellyEffect();
                break;
            case ButtonEffect.PengZhang:
                AddPengZhangEffect();
                break;
            default:
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (!autoPlay) {
            return;
        }
        Play();
    }


    public void Play() {
        if (mTweeen != null) {
            mTweeen.enabled = true;
        }
    }

    public void Stop() {
        transform.localScale = Vector3.one;
        mTweeen.enabled = false;
    }

    void AddJellyEffect() {
        TweenScale tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.delay = delayTime;
        // With delta 0.1 the button swings between (1, 1.1) and (1.1, 1), stretching one axis
        // while it squashes the other.
        tweenScale.from = new Vector3(1, 1 + delta, 1);
        tweenScale.to = new Vector3(1 + delta, 1, 1);
        tweenScale.duration = duration;
        tweenScale.style = UITweener.Style.PingPong;
        mTweeen = tweenScale;
        mTweeen.enabled = false;
    }

    void AddPengZhangEffect() {
        TweenScale tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.delay = delayTime;
        // Scales evenly between 0.9 and 1.1 in x and y, whatever delta holds.
        tweenScale.from = new Vector3(0.9f, 0.9f, 1); 
        tweenScale.to = new Vector3(1.1f, 1.1f, 1);
        tweenScale.duration = duration;
        tweenScale.style = UITweener.Style.PingPong;
        mTweeen = tweenScale;
        mTweeen.enabled = false;
    }
}
