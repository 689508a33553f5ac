/*
 * Holds the per-player HUD pieces that every mode-specific HUD shares: one blood bar controller
 * and one guide tip per player, plus a "thinking" indicator. Player numbers are routed the same
 * way throughout: 1 goes to the first set and any other value goes to the second. Subclasses
 * override the virtual reset and counter setters, which do nothing here, so a mode that doesn't
 * override one simply shows nothing for it. GameHUDView activates one of these per mode and
 * forwards its calls to it.
 */
using UnityEngine;

public class BaseHUD : MonoBehaviour
{
    public BloodCtrl ctrl1;
    public BloodCtrl ctrl2;

    public GameGuideTipView guide1;
    public GameGuideTipView guide2;

    public GameObject goThink;

    public bool isPlayingGuide
    {
        get
        {
            // Reports true while either player's guide tip is still playing.
            return guide1.isPlaying || guide2.isPlaying;
        }
    }

    public virtual void Awake()
    {
    }

    public virtual void Reset(StaticLevelVO levelVO)
    {
        if (levelVO != null)
        {
            // The head label shows the level plus one, so level 4 displays "5". With no level data
            // the head is left unchanged, but the tween names below are still assigned.
            ctrl2.SetHead((levelVO.level + 1).ToString());
        }

        ctrl2.tweenName = "Tween2";
        ctrl1.tweenName = "Tween1";
    }

    public virtual void UpdateHp(int player, int hp, int loseHp)
    {

        // Only 1 selects the first bar; 0, 2 or any other value updates the second bar.
        if (player == 1)
        {
            ctrl1.UpdateBlood(hp, loseHp);
        }
        else
        {
            ctrl2.UpdateBlood(hp, loseHp);
        }
    }

    public void LoseTotalHp(int player, int loseHp)
    {
        if (player == 1)
        {
            ctrl1.ShowTotalLoseHp(loseHp);
        }
        else
        {
            ctrl2.ShowTotalLoseHp(loseHp);
        }
    }

    public virtual void InitHp(int player1hp, int player2hp)
    {
        ctrl1.InitBlood(player1hp);
        ctrl2.InitBlood(player2hp);
    }

    public virtual void SetTurn(int player)
    {
        if (player == 1)
        {
            // Exactly one bar is active at a time; the bar for the side whose turn it is gets
            // activated.
            ctrl1.Active(true);
            ctrl2.Active(false);

            #region black20150904
            //单人游戏思考
            if (Config.mode == GameMode.LevelMode)
            {
                // In level mode the thinking indicator is hidden on player 1's turn and shown on
                // player 2's turn. Other modes leave it as it is.
                goThink.SetActive(false);
            }
            #endregion
        }
        else
        {
            ctrl1.Active(false);
            ctrl2.Active(true);

            #region black20150904
            //单人游戏思考    
            if (Config.mode == GameMode.LevelMode)
            { 
                goThink.SetActive(true);
                // The indicator's child label is reset to a placeholder of dots each time player
                // 2's turn starts.
                goThink.GetComponentInChildren<UILabel>().text = "......";
            }              
            #endregion

        }
    }

    public void ShowGuide(int player, string text)
    {
        // The thinking indicator is hidden before a guide tip appears, so the two are never
        // visible together.
        goThink.SetActive(false);
        if (player == 1)
        {
            guide1.ShowGuide(text);
        }
        else
        {
            guide2.ShowGuide(text);
        }
    }

    public void HideGuide()
    {
        // Both tips are hidden regardless of which player's tip was shown.
        guide1.Hide();
        guide2.Hide();
    }

    public virtual void SetScore(int num) { }
    public virtual void SetRemainMove(int num) { }
    public virtual void SetRemainTime(int num) { }
    public virtual void SetPossibleMove(int num) { }
    public virtual void SetItem() { }

    public virtual void SetTarget(string text) { }
}
