/*
 * Facade for the in-game HUD, reachable through the static uInstance, which Awake sets to the most
 * recently awoken instance. ResetHUD deactivates every child HUD and then activates the one whose
 * array index equals the current game mode's numeric value, making it current. Most other methods
 * forward to that current HUD or to the item controller. Almost every public method returns early
 * in editor mode, so nothing is forwarded there and selectedItemId reports -1. Outside editor
 * mode, ResetHUD must run before the forwarding calls, because currentHud stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameHUDView : UIBaseView
{
    //指引玩家怎样入门的手指的位置
    public Transform[] FingerPoints;

    /// <summary>
    /// Assigned in Awake; holds whichever instance woke last.
    /// </summary>
    static GameHUDView _instance;
    public static GameHUDView uInstance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Indexed by (int)Config.mode, so each slot must hold the HUD for the mode with that value.
    /// For example, the slot at (int)GameMode.TimeMode must be a TimeHUD, because ShowTimeEffect
    /// casts it.
    /// </summary>
    public BaseHUD[] childHUDs;
    BaseHUD currentHud;
    public ItemCtrl itemCtrl;
    void Awake()
    {
        _instance = this;
    }

    public GameObject goActiveTask;
    public GameObject goUnActiveTask;

    public Transform tranEffectContainer;

    bool isFinished = true;

    public void EnableStop(bool enable)
    {
    }

    public void ResetHUD(StaticLevelVO vo = null)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结

        for (int i = 0; i < childHUDs.Length; i++)
        {
            // Every child is switched off first, so only the one chosen below stays visible.
            childHUDs[i].gameObject.SetActive(false);
        }

        // If Config.mode converts to 2, childHUDs[2] becomes current. The array needs an entry at
        // that index or this throws.
        currentHud = childHUDs[(int)Config.mode];
        currentHud.gameObject.SetActive(true);
        currentHud.Reset(vo);
        // The item bar is reinitialized on every reset, alongside the HUD's own Reset.
        itemCtrl.InitItems();
    }

    public void ResetElements()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void InitHp(int player1hp, int player2hp)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.InitHp(player1hp, player2hp);
    }
    public void UpdateHp(int player, int hp, int loseHp)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.UpdateHp(player, hp, loseHp);
    }

    public void LoseHp(Vector3 pos, int player, int loseHp, int currentHp)
    {
        // This method has no editor-mode check and reads currentHud, so it relies on ResetHUD
        // having run. The hit particle is spawned at the converted position inside the effect
        // container.
        Vector3 v = PosHelper.TK2D_TO_NGUI(pos);

        GameObject go = Instance.InitByWP("PHit", "Hit_Particle", tranEffectContainer, v);

        Vector3 toPos = Vector3.zero;

        if (player == 1)
        {
            toPos = currentHud.ctrl1.spHead.transform.position;
        }
        else
        {
            toPos = currentHud.ctrl2.spHead.transform.position;
        }


        // The particle flies to the hit player's head icon over 0.5 s. Only on arrival is the bar
        // updated and the particle destroyed, so the shown HP changes half a second after the hit.
        // That update still passes through UpdateHp's editor-mode check.
        LeanTween.move(go, toPos, 0.5f).setOnComplete(() =>
        {
            UpdateHp(player, currentHp, loseHp);
            Destroy(go);
        });
    }

    public void LoseTotalHp(int player, int loseHp)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.LoseTotalHp(player, loseHp);
    }

    public void SetTurn(int player)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.SetTurn(player);
    }

    public void ShowGuide(int player, string text)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.ShowGuide(player, text);
    }
    public void HideGuide()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.HideGuide();
    }
    public bool IsPlayingGuide()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return false;
        }
        //代码结
        if (Config.mode == GameMode.BattleMode)
        {
            return false;
        }
        return currentHud.isPlayingGuide;
    }

    public void ShowTarget(string text)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void HideTarget()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void SetTask(Condition condition, Dictionary<int, int> dic)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结

    }

    public void UpdateTask(int value, int type)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void ActiveTaskMarkButton(bool isActive)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }



    public void UpdateGold(Vector3 pos, int num)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void ClearGold()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void SetScore(int num)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void UpdateItem(int itemId, int currentNum)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        itemCtrl.UpdateItem(itemId, currentNum);
    }

    public void ClearSelectedItem()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        itemCtrl.ClearSelected();
    }

    public int selectedItemId
    {
        get
        {
            //非编辑模式代码
            if (Config.mode == GameMode.EditorMode)
            {
                // In editor mode -1 is returned without consulting itemCtrl.
                return -1;
            }
            //代码结
            return itemCtrl.selectedItemId;
        }
    }

    public void SetPossibleMove(int num)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.SetPossibleMove(num);
    }

    public void SetRemainMove(int num)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.SetRemainMove(num);
    }

    public void SetRemainTime(int sec)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        currentHud.SetRemainTime(sec);
    }



    public void ShowMoneyInfo(Vector3 pos)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结

    }

    public void ShowBonusTime()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void ShowCombo(int comb)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void HideComb()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    public void ShowTip(string text, Color color)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        GUIUtil.ShowText(text);
    }

    public void HideTip()
    {

        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }
    //   fromPos - 粒子从哪个位置飞出
    public void ShowReachTarget(Condition condition, Vector3 fromPos, int type = -1,int num=1 , int count = 1)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {                    
            return;
        }
        //代码结
    }


    //添加愤怒计数
    public void ShowAngerEffect(Vector3 fromPos, int count)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }

    List<GameObject> mGoAngers = new List<GameObject>();
    int mAngerIndex;

    public void ClearAnger()
    {

    }




    //ps:飞出的特效
    public void ShowTimeEffect(Vector3 fromPos, int addTime, Action<int> onComplete = null)
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
        ((TimeHUD)childHUDs[(int)GameMode.TimeMode]).ShowTimeEffect(fromPos, addTime, onComplete);
    }

    public Vector3 GetFingerPointPos(int id, bool ifBackCamera = true)
    {
        return Vector3.zero;
    }
    public void ShowGameTaskTip()
    {
        //非编辑模式代码
        if (Config.mode == GameMode.EditorMode)
        {
            return;
        }
        //代码结
    }



}
