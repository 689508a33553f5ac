/*
 * Base for views shown and hidden by activating their GameObject. Show and Hide report the new
 * state through onShow. The tween variants play the object's UITweener forward or backward, hiding
 * only after the reverse tween's duration has passed.
 */
using System;
using UnityEngine;
using System.Collections;


public class UIBaseView : FLEventDispatcherMono
{
	public Action<bool> onShow;
	
	public static UIBaseView current = null;
	
	protected  bool isInited = false;
	
	#region static 

	/// <summary>
	/// Compares exact runtime types, so a subclass instance is not IsTypeof&lt;UIBaseView&gt;().
	/// </summary>
	public   bool IsTypeof<T>()
		{
			if (this.GetType() == typeof(T))
				return true;
			return false;
		}
	#endregion
	
	#region member
	
	public bool isShow
	{
		get
		{
			return NGUITools.GetActive(gameObject);
		}
	}
	
	
	public virtual void Awake()
	{
	}

	/// <summary>
	/// Unlike Show and Hide, Toggle does not raise onShow.
	/// </summary>
	public void Toggle ()
	{
		gameObject.SetActive(!gameObject.activeInHierarchy);
	}
	
	public virtual void Show() 
	{	
		// Skipping an already active view keeps onShow(true) from firing twice; Hide has no such
		// check and always fires onShow(false).
		if(gameObject.activeInHierarchy)
		{
			return;
		}
		
		gameObject.SetActive(true);
		
		if(onShow != null)
		{
			onShow(true);
		}
	}

	public virtual void Hide() 
	{
		gameObject.SetActive(false);
		
		if(onShow != null)
		{
			onShow(false);
		}
	}
	public virtual void TweenPlayForward()
	{
		Show();
		if(GetComponent<UITweener>() != null)
		{
			GetComponent<UITweener>().PlayForward();
		}
	}
	
    public virtual void TweenPlayReverse()
    {
        if (!isShow)
        {
            return;
        }
        if(GetComponent<UITweener>() != null)
        {   
            GetComponent<UITweener>().PlayReverse();
            StartCoroutine(HideAfterReverse());
        }
        else
        {
            Hide();
        }
    }
	
	
	public virtual void TweenReset()
	{
		if(GetComponent<UITweener>() != null)
		{
			GetComponent<UITweener>().ResetToBeginning();
		}
	}
	
    private IEnumerator HideAfterReverse()
    {
        yield return new WaitForSeconds(GetComponent<UITweener>().duration);
        Hide();
    }
	
	#endregion
}
