using System;
using UnityEngine;

/// <summary>
/// Ticks every second to regenerate stamina and notify onHpChange when hp differed from the last
/// tick.
/// </summary>
public class HpView : UIBaseView
{
    private PlayerVO playerVO;

    public UILabel timeLabel;
    public UILabel hpLabel;

    public Action onHpChange;

    private int lastHp;

    private int timeCount = 600;

    void Awake()
    {
        CallLaterRepeat("AddTime", 0f, 1f, true, false);

        playerVO = SingletonO<UserModel>.instance.playerVO;

        lastHp = playerVO.hp;
    }

    public override void Show()
    {
        base.Show();
    }

    void AddTime()
    {
        if(playerVO.hp != lastHp) {
            if (onHpChange != null) {
                onHpChange();
            }
        }
        lastHp = playerVO.hp;

        // Stamina is kept in seconds (UserModel): one more second each tick, up to Config.maxHp points.
        SingletonO<UserModel>.instance.AddHpTimeCount(1);


    }

    /// <summary>
    /// Shows the time left until the next point, e.g. secPerHp 600 and count 75 give 525 seconds,
    /// "08:45".
    /// </summary>
    string GetTime(int count)
    {
        count = Config.secPerHp - count;
        string m;
        string s = string.Empty;
        int minute = count / 60;
        int second = count % 60;
        if (minute < 10) {
            m = "0" + minute.ToString();
        } else {
            m = minute.ToString();
        }
        if (second < 10) {
            s = "0" + second.ToString();
        } else {
            s = second.ToString();
        }
        return m + ":" + s;
    }

}
