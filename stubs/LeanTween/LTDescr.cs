// Stand-in for LeanTween's LTDescr (own code, written from the game's calls).
using System;
using UnityEngine;

/// <summary>
/// A caller advances a tween through step, which waits out the delay, reads the start value from
/// the target once, runs onStartDescr, and then applies the eased value on each call; once step
/// returns true, the caller runs finish for the completion callbacks and the optional destroy.
/// Loops count down loopsLeft, ping-pong flips the direction, and a negative count loops forever.
/// In this stub, alpha tweens read and set only the material alpha of the target's own Renderer.
/// Tween types other than the move, scale and alpha ones change nothing on the object, and only the
/// onUpdate callback gets their value.
/// </summary>
public class LTDescr
{
    public readonly int uniqueId;
    public readonly TweenAction type;
    public readonly GameObject target;
    public readonly Transform trans;
    public readonly bool hasTarget;
    public Vector3 from, to, current;   // current = value applied this frame (x alone for alpha/value/moveLocalX)
    public float time, passed, ratio;   // ratio = eased ratio of the current pass
    public bool paused, removed;

    // Hooks for extensions (e.g. applying the tween to a sprite instead of the transform):
    // onStartDescr runs once when the tween starts (after its delay), after `from` was read; it may set `from`.
    // onUpdateDescr, when set, replaces the built-in apply of `current` each frame and at the end.
    public Action<LTDescr> onStartDescr, onUpdateDescr;

    float delay;
    bool started, orientToPath, destroyOnComplete;
    LeanTweenType ease = LeanTweenType.linear;
    AnimationCurve curve;
    int loopType, loopsLeft, direction = 1;  // loopType: 0 once, 1 clamp, 2 ping-pong; loopsLeft -1 = forever
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;
    Action<float> onUpdateFloat;

    public LTDescr(int id, GameObject go, TweenAction type, Vector3 to, float time)
    {
        uniqueId = id; this.type = type; target = go; hasTarget = (object)go != null;
        if (hasTarget) trans = go.transform;
        this.to = to; this.time = time;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; curve = null; return this; }
    public LTDescr setEase(AnimationCurve easeCurve) { curve = easeCurve; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setLoopClamp() { loopType = 1; if (loopsLeft == 0) loopsLeft = -1; return this; }
    public LTDescr setLoopPingPong() { loopType = 2; if (loopsLeft == 0) loopsLeft = -1; return this; }
    public LTDescr setLoopCount(int loopCount) { loopsLeft = loopCount; if (loopType == 0) loopType = 1; return this; }
    public LTDescr setRepeat(int repeat) { return setLoopCount(repeat); }
    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }
    // Kept for the call; a straight move has no path to face along, so it does not rotate.
    public LTDescr setOrientToPath(bool doesOrient) { orientToPath = doesOrient; return this; }

    // Advances by dt; true when the tween has finished (end value applied).
    public bool step(float dt)
    {
        if (paused) return false;
        passed += dt;
        if (!started)
        {
            if (passed < delay) return false;
            passed -= delay; started = true;
            readFrom();
            if (onStartDescr != null) onStartDescr(this);
        }
        if (type == TweenAction.DELAYED_CALL) return passed >= time;
        float t = time > 0 ? Mathf.Clamp01(passed / time) : 1f;
        apply(direction > 0 ? t : 1f - t);
        if (passed < time) return false;
        if (loopType != 0 && loopsLeft != 0 && (loopsLeft < 0 || --loopsLeft > 0))
        {
            passed = time > 0 ? passed - time : 0f;
            if (loopType == 2) direction = -direction;
            return false;
        }
        return true;
    }

    public void finish()
    {
        if (onComplete != null) onComplete();
        if (onCompleteObject != null) onCompleteObject(onCompleteParam);
        if (destroyOnComplete && hasTarget && target != null) UnityEngine.Object.Destroy(target);
    }

    void readFrom()
    {
        switch (type)
        {
            case TweenAction.MOVE: from = trans.position; break;
            case TweenAction.MOVE_LOCAL: from = trans.localPosition; break;
            case TweenAction.MOVE_LOCAL_X: from = new Vector3(trans.localPosition.x, 0, 0); break;
            case TweenAction.SCALE: from = trans.localScale; break;
            case TweenAction.ALPHA:
                Renderer r = target.GetComponent<Renderer>();
                from = new Vector3(r != null ? r.material.color.a : 1f, 0, 0); break;
        }
    }

    void apply(float t)
    {
        ratio = curve != null ? curve.Evaluate(t) : Ease(ease, t);
        current = from + (to - from) * ratio;
        if (onUpdateDescr != null) onUpdateDescr(this);
        else switch (type)
        {
            case TweenAction.MOVE: trans.position = current; break;
            case TweenAction.MOVE_LOCAL: trans.localPosition = current; break;
            case TweenAction.MOVE_LOCAL_X: Vector3 p = trans.localPosition; p.x = current.x; trans.localPosition = p; break;
            case TweenAction.SCALE: trans.localScale = current; break;
            case TweenAction.ALPHA:
                Renderer r = target.GetComponent<Renderer>();
                if (r != null) { Color c = r.material.color; c.a = current.x; r.material.color = c; }
                break;
        }
        if (onUpdateFloat != null) onUpdateFloat(type == TweenAction.VALUE || type == TweenAction.ALPHA || type == TweenAction.MOVE_LOCAL_X ? current.x : ratio);
    }

    // Eased ratio for t in 0..1; unknown types are linear.
    public static float Ease(LeanTweenType e, float t)
    {
        switch (e)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16 * Mathf.Pow(t, 5) : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
            case LeanTweenType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
            case LeanTweenType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
            case LeanTweenType.easeInBounce: return 1 - Bounce(1 - t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeShake: return t >= 1 ? 0f : Mathf.Sin(2 * Mathf.PI * t);  // out, back past the start, home
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d; return n * t * t + 0.984375f;
    }
}
