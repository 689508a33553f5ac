/*
 * Static helpers that act on every ParticleSystem beneath a game object: play it, move it and then
 * play it, stop it, or set the render queue or sorting order on each renderer. PlayOnceEffect
 * creates an effect by name under a parent through Instance.InitByLP. It resets that effect's
 * scale, sets the render queue on each particle system, plays it and destroys the object after
 * removeTime seconds through a LeanTween delayed call.
 */
using System.Collections.Generic;
using UnityEngine;

public class PSUtil
{
    private Dictionary<string, List<GameObject>> dicPS = new Dictionary<string, List<GameObject>>();

    public static void PlayConstantEffect(GameObject obj)
    {
        // GetComponentsInChildren includes the object itself and, by default, only active
        // children, so inactive child systems are skipped.
        List<ParticleSystem> list = new List<ParticleSystem>(obj.GetComponentsInChildren<ParticleSystem>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Play();
        }
    }

    public static void PlayRandomPlaceEffect(GameObject obj, Vector3 pos)
    {
        // Position is set in world space before playing, so the particles start at pos.
        obj.transform.position = pos;
        List<ParticleSystem> list = new List<ParticleSystem>(obj.GetComponentsInChildren<ParticleSystem>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Play();
        }
    }

    public static void StopPlay(GameObject obj)
    {
        List<ParticleSystem> list = new List<ParticleSystem>(obj.GetComponentsInChildren<ParticleSystem>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Stop();
        }
    }
    /// <summary>
    /// 播放一次便销毁的特效
    /// </summary>
    public static void PlayOnceEffect(string name, Transform parent, Vector3 pos, float removeTime, int renderQueue = 3000)
    {

        GameObject poolObj = Instance.InitByLP(name, name, parent, pos);
        poolObj.transform.localScale = Vector3.one;
        List<ParticleSystem> list = new List<ParticleSystem>(poolObj.GetComponentsInChildren<ParticleSystem>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].renderer.material.renderQueue = renderQueue;
            list[i].Play();
        }

        // The object is destroyed after removeTime seconds whether or not its particles have
        // finished.
        LeanTween.delayedCall(removeTime, () => { GameObject.Destroy(poolObj); });
    }

    /// <summary>
    /// 设置特效的RenderQueue
    /// </summary>
    /// <param name="go"></param>
    /// <param name="renderQueue"></param>
    public static void SetRenderQueue(GameObject go, int renderQueue)
    {
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();
        // An object with no particle systems returns at once and nothing changes.
        if (pss == null || pss.Length == 0) return;

        foreach (ParticleSystem ps in pss)
        {
            ps.renderer.material.renderQueue = renderQueue;
        }
    }
    /// <summary>
    /// 设置特效的SortingOrder
    /// </summary>
    /// <param name="go"></param>
    /// <param name="sortingOrder"></param>
    public static void SetSortingOrder(GameObject go, int sortingOrder)
    {
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();
        if (pss == null || pss.Length == 0) return;

        foreach (ParticleSystem ps in pss)
        {
            // Changes only the renderer's sorting order and leaves materials alone, unlike
            // SetRenderQueue.
            ps.renderer.sortingOrder = sortingOrder;
        }
    }
}
