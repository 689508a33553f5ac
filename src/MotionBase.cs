/*
 * Drives LeanTween moves and scales on this component's own game object and tracks whether a move
 * or a scale is running in two public flags. MoveLocal, MoveWorld and Scale set their flag and
 * start a tween. The tween eases by a LeanTweenType or by an AnimationCurve, sends each frame to
 * an overridable update hook and ends in OnMoveComplete or OnScaleComplete. Those completion
 * handlers clear the flag, invoke the matching event and then drop every subscriber, so listeners
 * must subscribe again for each tween. The looping moves leave IsTweenMove untouched.
 */
using UnityEngine;

public class MotionBase : FLEventDispatcherMono
{
    public delegate void TweenCompleteFunc();//声明一个回调函数
    public event TweenCompleteFunc OnMoveCompleteFunc;
    public event TweenCompleteFunc OnScaleCompleteFunc;
    /// <summary>
    /// 用来设置移动tween名称，要实现暂停恢复绑定mono组件
    /// </summary>
    protected string moveTweenName = null;
    /// <summary>
    /// 用来设置缩放tween名称，要实现暂停恢复绑定mono组件
    /// </summary>
    protected string scaleTweenName = null;

    public bool IsTweenMove = false;//表示是否正在移动
    public bool IsTweenScale = false;//表示是否正在缩放

    private LTDescr descr;

    /// <summary>
    /// Set from the local position at the start of each MoveLocal, MoveWorld or MoveRepeat call;
    /// -Vector3.one until the first move.
    /// </summary>
    private Vector3 fromPos = -Vector3.one;

    public void MoveLocal(Vector3 tar, float time, LeanTweenType easeType = LeanTweenType.linear, AnimationCurve animCurve = null)
    {
        IsTweenMove = true;


        fromPos = transform.localPosition;
        if (animCurve == null)
        {
            LeanTween.moveLocal(gameObject, tar, time).setEase(easeType).setOnComplete(OnMoveComplete).setOnUpdate(OnMoveUpdate);
        }
        else
        {
            // When a curve is given it shapes the easing and easeType is ignored.
            LeanTween.moveLocal(gameObject, tar, time).setEase(animCurve).setOnComplete(OnMoveComplete).setOnUpdate(OnMoveUpdate);
        }
    }

    public void MoveWorld(Vector3 tar, float time, LeanTweenType easeType = LeanTweenType.linear, AnimationCurve animCurve = null)
    {
        IsTweenMove = true;

        fromPos = transform.localPosition;
        if (animCurve == null)
        {
            LeanTween.move(gameObject, tar, time).setEase(easeType).setOnComplete(OnMoveComplete).setOnUpdate(OnMoveUpdate);
        }
        else
        {
            LeanTween.move(gameObject, tar, time).setEase(animCurve).setOnComplete(OnMoveComplete).setOnUpdate(OnMoveUpdate);
        }
    }

    public void MoveRepeat(Vector3 tar, float time, LeanTweenType easeType = LeanTweenType.linear)
    {
        fromPos = transform.localPosition;
        // Loops forever, jumping back to the start position each cycle, with no completion
        // callback; CancelAllTween, Pause or re-enabling the object are the shown ways to stop it.
        LeanTween.moveLocal(gameObject, tar, time).setEase(easeType).setLoopCount(-1).setLoopClamp();
    }

    public void Scale(Vector3 tar, float time, LeanTweenType easeType = LeanTweenType.linear, AnimationCurve animCurve = null)
    {
        IsTweenScale = true;
        if (animCurve == null)
        {
            LeanTween.scale(gameObject, tar, time).setEase(easeType).setOnComplete(OnScaleComplete).setOnUpdate(OnScaleUpdate);
        }
        else
        {
            LeanTween.scale(gameObject, tar, time).setEase(animCurve).setOnComplete(OnScaleComplete).setOnUpdate(OnScaleUpdate);
        }
    }

    /// <summary>
    /// 当Tween更新时
    /// </summary>
    /// <param name="num"></param>
    protected virtual void OnMoveUpdate(float num)
    {

    }

    /// <summary>
    /// 当Tween更新时
    /// </summary>
    /// <param name="num"></param>
    protected virtual void OnScaleUpdate(float num)
    {

    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="time"></param>
    /// <param name="tar"></param>
    public virtual void MoveBack(float time, Vector3 tar)
    {
        // Runs half of time out toward tar and half back by ping-pong over two loops, so the
        // object ends where it began; e.g. time 1 gives 0.5 s each way.
        LeanTween.moveLocal(gameObject, tar, time / 2).setLoopPingPong().setLoopCount(2);
    }

    public virtual void OnMoveComplete(object obj)
    {
        IsTweenMove = false;
        if (OnMoveCompleteFunc != null)
        {
            // Subscribers run first and are then all removed, so each subscription fires at most
            // once.
            OnMoveCompleteFunc();
            OnMoveCompleteFunc = null;
        }
    }

    public virtual void OnScaleComplete(object obj)
    {
        IsTweenScale = false;
        if (OnScaleCompleteFunc != null)
        {
            OnScaleCompleteFunc();
            OnScaleCompleteFunc = null;
        }
    }

    /// <summary>
    ///  清除动画回调函数
    /// </summary>
    public void ClearMoveFunc()
    {
        if (OnMoveCompleteFunc != null)
            OnMoveCompleteFunc = null;
    }

    /// <summary>
    ///  清除缩放回调函数
    /// </summary>
    public void ClearScaleFunc()
    {
        if (OnScaleCompleteFunc != null)
            OnScaleCompleteFunc = null;
    }

    public void CancelAllTween()
    {
        // Cancels every LeanTween on this object, including looping ones; IsTweenMove and
        // IsTweenScale are not reset here.
        LeanTween.cancel(gameObject);
    }

    protected virtual void OnEnable()
    {
        // Tweens left on the object from before it was disabled are cancelled on re-enable, and
        // their completion callbacks do not run, so the flags are cleared here.
        LeanTween.cancel(gameObject);
        IsTweenMove = false;
        IsTweenScale = false;
    }

    public void Pause()
    {
        // Pauses all tweens on this object at once; Resume continues them.
        LeanTween.pause(gameObject);
    }

    public void Resume()
    {
        LeanTween.resume(gameObject);
    }

    public void MoveLocalAndLoopClamp(Vector3 tar, float time)
    {
        // Keeps the descriptor so StopMoveLocalLoopAndClamp can later end this loop.
        descr = LeanTween.moveLocal(gameObject, tar, time).setLoopCount(-1).setLoopClamp();
    }

    public void StopMoveLocalLoopAndClamp()
    {
        // Needs MoveLocalAndLoopClamp to have run first so descr is set. Dropping the loop count
        // to one and attaching OnMoveComplete lets the loop end and report through the normal
        // move-completion path.
        descr.setLoopCount(1);
        descr.setOnComplete(OnMoveComplete);
    }
}
