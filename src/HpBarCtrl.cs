/*
 * Drives a tk2d progress bar used as a health bar. Values tween over 0.3 s, and the bar is placed
 * and sized for the two boss sizes. Visibility is done by fading the alpha of every child sprite,
 * and ShowHpBar shows the bar for two seconds before fading it out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HpBarCtrl : MonoBehaviour
{
    private tk2dUIProgressBar progressBar;
	private MeshRenderer[] renderList;

    void Awake()
    {
        progressBar = GetComponent<tk2dUIProgressBar>();
		renderList = GetComponentsInChildren<MeshRenderer>();
		// Every child MeshRenderer needs a tk2dBaseSprite, since Show and Hide read one from each.
		Hide(true);
    }

    public void SetValue(ChessType chessType, float current, float max)
    {
        RefreshPosAndScale(chessType);
		float from = progressBar.Value;
		// The fill is a fraction; current 30 of max 120 tweens to 0.25.
		float to = current/max;
		
		if (from == to)
		{
			return;
		}
		
		// At zero health the bar fades out once the tween ends.
		if (current <= 0)
		{
			LeanTween.value(gameObject, UpdateValue, from, to, 0.3f).setOnComplete( 
				() => { Hide();}
			);
		}
		else
		{
			LeanTween.value(gameObject, UpdateValue, from, to, 0.3f);
		}
    }

    public int GetValue(int max)
    {
        // The product is truncated, so 0.33 of max 10 gives 3.
        return (int)(progressBar.Value * max);
    }

    public void SetConstantValue(ChessType chessType, float num)
    {
        RefreshPosAndScale(chessType);
        UpdateValue(num);
    }

    private void UpdateValue(float num)
    {
        progressBar.Value = num;
    }

    public void Show(bool immediate = false)
    {
		for (int i = 0, n = renderList.Length; i < n; i++)
		{
			tk2dBaseSprite sprite = renderList[i].GetComponent<tk2dBaseSprite>();
			float from = sprite.color.a;
			
			// Stopping running tweens first keeps an earlier fade from overriding this one.
			LeanTween.cancel(renderList[i].gameObject);
			if (immediate)
			{
				// The immediate path also resets the colour to white, not just the alpha.
				sprite.color = new Color(1f, 1f, 1f, 1f);
			}	
			else
			{
				LeanTween.alpha(renderList[i].gameObject, 1f, 0.1f).setSprite();
			}
		}
    }

    public void Hide(bool immediate = false)
    {
		for (int i = 0, n = renderList.Length; i < n; i++)
		{
			tk2dBaseSprite sprite = renderList[i].GetComponent<tk2dBaseSprite>();
			float from = sprite.color.a;
			
			LeanTween.cancel(renderList[i].gameObject);
			if (immediate)
			{
				sprite.color = new Color(1f, 1f, 1f, 0f);
			}	
			else
			{
				LeanTween.alpha(renderList[i].gameObject, 0f, 0.1f).setSprite();
			}
		}
    }

    public void ShowHpBar()
    {
        // Restarting by name means another call within two seconds extends the display instead of
        // adding a second hide.
        StopCoroutine("ShowHpBarIE");
        StartCoroutine("ShowHpBarIE");
    }

    IEnumerator ShowHpBarIE()
    {
        Show();
        
        yield return new WaitForSeconds(2f);
        Hide();
    }

    public void HideImmediate()
    {
        StopCoroutine("ShowHpBarIE");
        Hide(true);
    }

    public void Reset(ChessType type)
    {
        RefreshPosAndScale(type);
        if (type == ChessType.MIDDLE_BOSS || type == ChessType.BIG_BOSS || type == ChessType.SMALL_BOSS)
        {
            // Only bosses refill to full here, and other types keep their value and position.
            progressBar.Value = 1f;
        }
    }

    private void RefreshPosAndScale(ChessType chessType)
    {
        if (chessType == ChessType.MIDDLE_BOSS || chessType == ChessType.SMALL_BOSS)
        {
            transform.localPosition = new Vector3(-107f, 160, 0);
            SetLength(0.75f);
        }
        else if (chessType == ChessType.BIG_BOSS)
        {
            transform.localPosition = new Vector3(-130f, 233, 0);
            SetLength(1f);
        }
    }

    /// <summary>
    /// Only the x scale changes, so the bar gets shorter but not thinner.
    /// </summary>
    private void SetLength(float num)
    {
        transform.localScale = new Vector3(num, 1f, 1f);
    }
}
