using UnityEngine;
using System;

/// <summary>
/// Time-mode HUD; reset and remaining time are not handled.
/// </summary>
public class TimeHUD : BaseHUD
{
    public override void Reset(StaticLevelVO levelVO)
    {
    }

    public override void SetRemainTime(int num)
    { 
        
    }

    public void ShowTimeEffect(Vector3 fromPos, int addTime, Action<int> onComplete = null)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }
}
