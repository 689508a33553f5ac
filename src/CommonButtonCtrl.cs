/*
 * Gathers the child CommonButtons once and forwards any click to onClick with the clicked button's
 * array index. The indexer and Count read the array that Init fills.
 */
using UnityEngine;
using System;

public class CommonButtonCtrl : MonoBehaviour
{
	protected CommonButton[] mBtns;
	
	public Action<object> onClick;
	
	private bool mIsInited;
	
	public void Init()
	{
		if( mIsInited )
		{
			return;
		}
		
		mBtns = GetComponentsInChildren<CommonButton>();
		
		for(int i = 0; i < mBtns.Length; i++)
		{
			// The index i is boxed as the param, so onClick receives 2 for the third button.
			mBtns[i].AddClickListener(ClickCallBack, i);
		}
		
		
		mIsInited = true;
	}
	
	public CommonButton this[int index]
	{
		get
		{
			return mBtns[index];
		}
	}
	
	public virtual void ClickCallBack(object obj)
	{
		if( onClick != null)
		{
			onClick(obj);
		}
	}
	
	public int Count
	{
		get
		{
			return mBtns.Length;
		}
	}

    public bool isInited
    {
        get
        {
            return mIsInited;
        }
    }
}
