/*
 * Keeps a list of units spawned from prefabs under tranGridContainer, where an optional UIGrid
 * lays them out. AddUnit gives each unit its list position as index, and Active highlights one
 * unit by index. Clear destroys the children and empties the list, so numbering restarts at 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIGridContainer : UIBaseView {
	
	//位置及大小规则通过UIGrid来控制
	public Transform tranGridContainer;
	protected List<UIGridUnit> listGridUnits = new List<UIGridUnit>();
	
	public UIGridUnit AddUnit(string prefabName)
	{
		GameObject go =  Instance.Init(prefabName, "Unit", tranGridContainer);
		UIGridUnit unit = go.GetComponent<UIGridUnit>();
		
		listGridUnits.Add(unit);
		
		unit.index = listGridUnits.Count - 1;
		
		// repositionNow asks the UIGrid to lay out again, and resetting an enclosing UIScrollView
		// puts the view back at its start after the content grew.
		if( (tranGridContainer).GetComponent<UIGrid>() != null)
		{
			(tranGridContainer).GetComponent<UIGrid>( ).repositionNow = true;
		}
		
		if(NGUITools.FindInParents<UIScrollView>(tranGridContainer) != null)
		{
			NGUITools.FindInParents<UIScrollView>(tranGridContainer).ResetPosition();
		}
		
		return unit;
	}
	
	public int IndexOf(UIGridUnit unit)
	{
		return listGridUnits.IndexOf(unit);
	}

    public UIGridUnit GetUnit(int index)
    {
        return listGridUnits[index];
    }

    public void UpdateContainer()
    {
        
        for(int i = 0; i < listGridUnits.Count; i++)
        {
            listGridUnits[i].UpdateUnit();
        }
    }
    public void Clear()
    {
        tranGridContainer.DestroyAllChildren();
        listGridUnits.Clear();
    }
    /// <summary>
    /// 推荐在子类实现此方法，实现不同需求
    /// </summary>
    /// <param name="index"></param>
	public virtual void Active(int index)
    {
        // An index outside the list deactivates every unit.
        for (int i = 0; i < listGridUnits.Count; i++)
        {
            if (i == index)
            {
                listGridUnits[i].Active(true);
            }
            else
            {
                listGridUnits[i].Active(false);
            }

        }
    }
}
