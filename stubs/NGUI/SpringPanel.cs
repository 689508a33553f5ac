// Stand-in for NGUI's SpringPanel (own code, written from the game's calls).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    // Springs go's local position toward pos; the larger the strength, the faster.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 cur = transform.localPosition;
        float k = 1f - Mathf.Exp(-strength * Time.deltaTime);
        Vector3 next = cur + (target - cur) * k;
        bool done = (target - next).magnitude < 0.01f;
        if (done) next = target;
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null) sv.MoveRelative(next - cur);
        else transform.localPosition = next;
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }
}
