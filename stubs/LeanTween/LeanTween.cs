// Stand-in for LeanTween's LeanTween class and enums (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only some of LeanTween's easing types and actions are declared. Tweens live in a growing list,
/// advanced once a frame by a hidden runner object, not in the real fixed-size array.
/// </summary>
public enum LeanTweenType { linear, easeInQuad, easeInOutQuad, easeInCubic, easeInOutQuint, easeInOutExpo, easeOutElastic, easeInBounce, easeOutBounce, easeShake }

public enum TweenAction { MOVE, MOVE_LOCAL, MOVE_LOCAL_X, SCALE, ALPHA, VALUE, DELAYED_CALL }

// Hidden driver: advances every tween once a frame by Time.deltaTime.
public class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.update(Time.deltaTime); }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;
    static int lastId;


    // The capacity is not limited here.
    public static void init(int maxSimultaneousTweens) { ensureRunner(); }

    static void ensureRunner()
    {
        if (runner != null) return;
        GameObject go = new GameObject("~LeanTween");
        UnityEngine.Object.DontDestroyOnLoad(go);
        runner = go.AddComponent<LeanTweenRunner>();
    }

    static LTDescr add(GameObject go, TweenAction type, Vector3 to, float time)
    {
        ensureRunner();
        // Ids here are a plain counter starting at 1; the real uniqueId also packs the tween's
        // slot index.
        LTDescr d = new LTDescr(++lastId, go, type, to, time);
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) { return add(go, TweenAction.MOVE, to, time); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return add(go, TweenAction.MOVE_LOCAL, to, time); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return add(go, TweenAction.MOVE_LOCAL_X, new Vector3(to, 0, 0), time); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { return add(go, TweenAction.SCALE, to, time); }
    public static LTDescr alpha(GameObject go, float to, float time) { return add(go, TweenAction.ALPHA, new Vector3(to, 0, 0), time); }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescr d = add(go, TweenAction.VALUE, new Vector3(to, 0, 0), time).setOnUpdate(callOnUpdate);
        d.from = new Vector3(from, 0, 0);
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return add(null, TweenAction.DELAYED_CALL, Vector3.zero, delayTime).setOnComplete(callback);
    }

    // Removes the tweens without firing their onComplete.
    public static void cancel(GameObject go)
    {
        if ((object)go == null) return;
        foreach (LTDescr d in tweens) if (ReferenceEquals(d.target, go)) d.removed = true;
        tweens.RemoveAll(d => d.removed);
    }

    public static void cancel(GameObject go, int uniqueId)
    {
        foreach (LTDescr d in tweens) if (d.uniqueId == uniqueId && ((object)go == null || ReferenceEquals(d.target, go))) d.removed = true;
        tweens.RemoveAll(d => d.removed);
    }

    public static void pause(GameObject go) { foreach (LTDescr d in tweens) if (ReferenceEquals(d.target, go)) d.paused = true; }
    public static void resume(GameObject go) { foreach (LTDescr d in tweens) if (ReferenceEquals(d.target, go)) d.paused = false; }

    // Advances all tweens by dt seconds; tweens added during this call start on the next one.
    public static void update(float dt)
    {
        LTDescr[] snap = tweens.ToArray();
        foreach (LTDescr d in snap)
        {
            if (d.removed) continue;
            if (d.hasTarget && d.target == null) { d.removed = true; continue; }
            bool done;
            try { done = d.step(dt); }
            catch (Exception e) { Debug.LogError(e.ToString()); d.removed = true; continue; }
            if (!done) continue;
            d.removed = true;
            tweens.Remove(d);
            try { d.finish(); } catch (Exception e) { Debug.LogError(e.ToString()); }
        }
        tweens.RemoveAll(d => d.removed);
    }
}
