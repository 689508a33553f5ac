/// <summary>
/// Common button.
/// 需要UI脚本自己声明具体参数作为回掉参数
/// 如果不需要复写click回调和button的初始化，则无额外添加
/// </summary>


using System;
using UnityEngine;

public class CommonButton : MonoBehaviour
{
	/// <summary>
	/// The AddClickListener overloads keep at most one callback of each kind by clearing the field
	/// before adding.
	/// </summary>
	protected Action<object> actionWithParam;
	protected Action actionWithoutParam;
	protected object _param;
	protected bool mIsEnabled = true;
	
	/// <summary>
	/// 回调参数
	/// </summary>
	/// <value>
	/// The param.
	/// </value>
	public object param
	{
		get
		{
			return _param;
		}
		set
		{
			_param = value;
		}
	}
	/// <summary>
	/// 是否可点击
	/// </summary>
	public bool isEnable
	{
		get
		{
			return mIsEnabled;
		}
		set
		{
			mIsEnabled = value;
		}
	}
	
	/// <summary>
	/// 响应点击回调
	/// </summary>
	private void OnClick()
	{
		// A disabled button swallows the click, so neither callback runs.
		if( !mIsEnabled )
		{
			return;
		}
		// When both kinds are set, the parameterised callback runs first, then the parameterless
		// one.
		if(actionWithParam != null)
		{
			actionWithParam(_param);
		}
		if(actionWithoutParam != null)
		{
			actionWithoutParam();
		}
	}

    /// <summary>
    /// 添加Action
    /// </summary>
    public void AddClickListener(Action callBack)
    {
		if(callBack == null)
		{
			return;
		}
		
		// Clearing first makes this a replace rather than an add, so a second call discards the
		// earlier callback.
		if( actionWithoutParam != null )
		{
			actionWithoutParam = null;
		}
		
		actionWithoutParam += callBack;
    }

    /// <summary>
    /// 添加Action(param不想用到时，请使用另一个重载AddClickListener(Action)
    /// </summary>
    public void AddClickListener(Action<object> callBack, object param)
    {
		if(callBack == null)
		{
			return;
			
		}
		
		if(actionWithParam != null)
		{
			actionWithParam = null;
		}
		// The param is stored alongside the callback and overwrites any earlier value; OnClick
		// passes it back.
		_param = param;
		
		actionWithParam += callBack;
	}
    

    /// <summary>
    /// 移除Action(param不想用到时，请使用另一个重载RemoveClickListener(Action))
    /// </summary>
    public void RemoveClickListener(Action<object> callBack)
    {
		if(callBack == null || actionWithParam == null)
			return;
		
		// Only a callback found in the invocation list is removed, and an unknown one leaves the
		// field unchanged. Delegate equality matches the same target and method.
		foreach(Action<object>  ac in actionWithParam.GetInvocationList())
		{
			if( ac == callBack)
			{
				actionWithParam -= callBack;
				return;
			}
		}
		return;
	}

    /// <summary>
    /// 移除Action
    /// </summary>
    public void RemoveClickListener(Action callBack)
    {
		if(callBack == null || actionWithoutParam == null)
			return;
		
		foreach(Action  ac in actionWithoutParam.GetInvocationList())
		{
			if( ac == callBack)
			{
				actionWithoutParam -= callBack;
				return;
			}
		}
		return;
	}
}
