using UnityEngine;
using System;

/// <summary>
/// Time-mode HUD; shows the remaining time. A time piece's time is added at once: ShowTimeEffect
/// calls onComplete straight away.
/// </summary>
public class TimeHUD : BaseHUD
{
    public UILabel lbRemainTime;

    public override void Reset(StaticLevelVO levelVO)
    {
    }

    public override void SetRemainTime(int num)
    { 
        lbRemainTime.text = num.ToString();
    }

    public void ShowTimeEffect(Vector3 fromPos, int addTime, Action<int> onComplete = null)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        if (onComplete != null)
        {
            onComplete(addTime);
        }
    }
}
