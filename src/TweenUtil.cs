using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenUtil
{

    /// <summary>
    /// 根据已有的数值继续渐变
    /// </summary>
    /// <param name="isOverride">是否覆盖上次这么做的东西</param>
    public static void TweenSmoothContinue(string name, GameObject obj, bool isOverride, float from, float to, float time, Action<float> onUpdate = null, Action onComplete = null)
    {
        if (dicTweenIds.ContainsKey(name))
        {
            if (isOverride)
            {
                // Cancels only the earlier tween stored under this name. Without isOverride, that
                // tween keeps running and also writes the stored value.
                LeanTween.cancel(obj, dicTweenIds[name]);
            }

            dicTweenIds[name] = LeanTween
                 .value(obj, delegate (float tmpValue)
                 {
                     dicTmpValue[name] = tmpValue;
                     if (onUpdate != null)
                         onUpdate(tmpValue);
                 }, dicTmpValue[name], to, time).setOnComplete(onComplete).uniqueId;
        }
        else
        {
            // from is stored right away so a second call made before the first update still has a
            // start value. A tween left running after Delete may have stored the name again.
            dicTmpValue[name] = from;
            dicTweenIds.Add(name, LeanTween
                .value(obj, delegate (float tmpValue)
                {
                    dicTmpValue[name] = tmpValue;
                    if (onUpdate != null)
                        onUpdate(tmpValue);
                }, from, to, time).setOnComplete(onComplete).uniqueId);
        }

    }

    /// <summary>
    ///  删除数值渐变字典
    /// </summary>
    /// <param name="name"></param>
    public static void Delete(string name)
    {
        // The name is dropped only when both maps hold it. A tween that is still running is not
        // cancelled.
        if (dicTweenIds.ContainsKey(name) && dicTmpValue.ContainsKey(name))
        {
            dicTweenIds.Remove(name);
            dicTmpValue.Remove(name);
        }
    }

    /// <summary>
    /// 飞行精灵
    /// </summary>
    /// <param name="spriteName"></param>
    /// <param name="tranParent"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="onComplete"></param>
    /// <param name="time"></param>
    /// <param name="delay"></param>
    public static void FlySprite(string spriteName, Transform tranParent, Vector3 from, Vector3 to, Action onComplete = null, float time = 0.5f, float delay = 0f)
    {
        GameObject obj = Instance.Init(PrefabConfig.FlySprite, "FlySprite", tranParent);
        UISprite sp = obj.GetComponent<UISprite>();
        sp.spriteName = spriteName;
        sp.transform.position = from;

        // The delay comes before the flight, and the sprite turns to face its direction of travel.
        LeanTween.move(sp.gameObject, to, time).setOrientToPath(true).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            // onComplete runs before the sprite is destroyed, so it can still read it.
            if (onComplete != null) onComplete();
            GameObject.Destroy(sp.gameObject);
        });
    }

    /// <summary>
    ///  数学渐变
    /// </summary>
    /// <param name="label"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    public static void LabelTweenSmoothlyOnce(UILabel label, int from, int to, float time = 0.5f)
    {
        // The float is cut to an int for display. For example, 9.7 shows as 9.
        LeanTween.value(label.gameObject, delegate (float tmpValue) { label.text = ((int)tmpValue).ToString(); }, from, to, time);
    }
    /// <summary>
    /// These maps are static and shared by every caller, so each name should belong to one value.
    /// </summary>
    private static Dictionary<string, int> dicTweenIds = new Dictionary<string, int>();// LeanTween.value 返回的uniqueID，在cancel时使用
    private static Dictionary<string, float> dicTmpValue = new Dictionary<string, float>();//tween变化值
}
