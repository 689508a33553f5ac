/*
 * Floating hp and miss numbers. A host HpMpControl takes a child from the "BloodFly" pool or
 * instantiates one, stacks its depth above the newest shown child and tracks it in _flyings. Each
 * child resets its scale and alpha, writes its text, jumps to a random offset, moves, shakes and
 * scales its container, then fades after a delay. When the fade finishes, End removes the child
 * from its parent's list and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class HpMpControl : MonoBehaviour
{
    public UIWidget container;
    public UILabel label;

    private List<HpMpControl> _flyings;
    private bool _isCri;

    public List<HpMpControl> flyings
    {
        get { return _flyings; }
    }

    public int depth
    {
        get
        {
            return label.depth;
        }

        set
        {
            // The setter adds one, so reading back gives the assigned value plus one; each new
            // child therefore sits two label depths above the previous one.
            label.depth = value + 1;
        }
    }

    public void PlayHp(int change, bool isCri)
    {
        // A critical hit starts the container at scale 4 instead of 3, and Play then tweens it to
        // 2 instead of 1.5.
        Reset(isCri ? 4f : 3f);
        this._isCri = isCri;
        // Positive changes get an explicit plus sign; zero and negatives use plain ToString, which
        // carries its own minus.
        label.text = change > 0 ? "+" + change : change.ToString();

        // 闪动
        this.Play();
    }

    public void PlayMp(int change, bool isCri)
    {
        Reset(isCri ? 4f : 3f);
        this._isCri = isCri;
        label.text = change > 0 ? "+" + change : change.ToString();

        //闪动
        this.Play();
    }

    public void PlayMiss()
    {
        Reset(3f);
        label.text = "Miss";

        // 闪动
        this.Play();
    }

    public void SpawnMiss()
    {
        var ctrl = hpmp();
        // Miss text is drawn without the gradient, while hp numbers in SpawnHp turn it on.
        ctrl.label.applyGradient = false;
        ctrl.PlayMiss();
    }

    public void SpawnHp(int change, bool isCri = false)
    {
        var ctrl = hpmp();
        ctrl.label.applyGradient = true;
        ctrl.PlayHp(change, isCri);
    }

    public void SpawnMp(int change, bool isCri)
    {

    }

    // 获取渐变个体
    private HpMpControl hpmp()
    {
        if(_flyings == null)
        {
            _flyings = new List<HpMpControl>();
        }

        // The pool is tried first; only when it returns null is a new object instantiated under
        // this transform.
        GameObject gameObj = GameObjPool.instance.GetGameObj("BloodFly", true);
        if(gameObj == null)
        {
            gameObj = Instance.Init("BloodFly", "BloodFly", transform, null);
        }

        // A pooled object is re-parented here and its position and rotation are zeroed before
        // reuse.
        gameObj.transform.parent = transform;
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localEulerAngles = Vector3.zero;

        HpMpControl ctrl = gameObj.GetComponent<HpMpControl>();

        // The first number on screen gets depth 20, which is label depth 21; while others remain,
        // each new one goes above the newest.
        if(_flyings.Count > 0)
        {
            ctrl.depth = _flyings[_flyings.Count - 1].depth + 1;
        }
        else
        {
            ctrl.depth = 20;
        }

        _flyings.Add(ctrl);
        
        return ctrl;
    }

    // 渐变
    private void Play()
    {
        float timeRate = 0.2f;
        float holdTime = 0.3f;
        float appearTime = 0.2f;
        int repeatCount = 2;

        // The main move covers twice the random delta, up to 20 units per axis, in 0.2 s, while
        // the container shakes around the delta twice at 0.1 s each.
        float randomDeltaX = Random.Range(-10f, 10f);
        float randomDeltaY = Random.Range(-10f, 10f);
        Vector3 myPos = this.gameObject.transform.localPosition;
        myPos.x += Random.Range(-45f, 45f);
        myPos.y += Random.Range(-30f, 30f);
        this.gameObject.transform.localPosition = myPos;
        // The moves leave the number and its container alive: End pools them once the fade is done.
        LeanTween.moveLocal(this.gameObject, new Vector3(randomDeltaX * 2 + myPos.x, randomDeltaY * 2 +myPos.y), timeRate)
                    .setDestroyOnComplete(false);

        LeanTween.moveLocal(container.gameObject, new Vector3(randomDeltaX, randomDeltaY), timeRate / repeatCount)
            .setEase(LeanTweenType.easeShake)
            .setLoopClamp()
            .setRepeat(repeatCount)
            .setDestroyOnComplete(false);

        TweenScale tweenScale = TweenScale.Begin(container.gameObject, timeRate, Vector3.one * (_isCri ? 2 : 1.5f));
        TweenAlpha tweenAlpha = TweenAlpha.Begin(container.gameObject, holdTime, 0);
        tweenAlpha.SetOnFinished(End);
        // The fade waits 0.2 + 0.3 + 0.2 = 0.7 s and then runs for 0.3 s, so a number lasts about
        // 1 s before End.
        tweenAlpha.delay = timeRate + holdTime + appearTime;
    }

    //尾部
    private void End()
    {
        Transform parent = this.transform.parent;
        // End relies on the parent set in hpmp, dropping itself from that host's list before going
        // back to the pool.
        HpMpControl ctrl = parent.GetComponent<HpMpControl>();
        if (ctrl != null && ctrl._flyings != null)
            ctrl._flyings.Remove(this);
        GameObjPool.instance.AddToPool(this.gameObject, "BloodFly");
    }

    // 重设
    private void Reset(float v = 3)
    {
        // Pooled objects keep the previous run's scale, alpha and shake offset, so all of them are
        // undone here.
        gameObject.setLocalScale(1, 1);
        container.alpha = 1;
        container.gameObject.setLocalScale(v, v);
        container.gameObject.setLocalPosition(0,0,0);
    }
}
