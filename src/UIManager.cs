/*
 * Keeps one view per concrete type: Awake registers each entry of views under its runtime type,
 * and GetUIComponent looks it up by T. A second view of the same type makes Dictionary.Add throw;
 * a T that was never registered, or that is only a base type of a stored view, makes the lookup
 * throw. ShowUI instantiates the UIRoot resource.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIManager : UIBaseView
{
    public UIBaseView[] views;
    private Dictionary<Type, UIBaseView> mListUIs = new Dictionary<Type, UIBaseView>();
	
	
	void Awake()
    {
        foreach (var tmpView in views)
        {
            AddUIComponent(tmpView);
        }
	}

    public void ShowUI()
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UIRoot"));
        go.name = "UIRoot";
    }

    public void HideUI()
    {

    }
	
	public T GetUIComponent<T>() where T: UIBaseView
    {
        print(typeof(T));
        return (T)mListUIs[typeof(T)];
    }

    public void RemoveUIComponent(UIBaseView component)
    {
        mListUIs.Remove(component.GetType());
    }

    public void AddUIComponent(UIBaseView component)
    {  
		mListUIs.Add(component.GetType(),component);
    }
}
