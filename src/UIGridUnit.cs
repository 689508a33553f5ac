/*
 * Base for grid entries: the container sets index, and InitUnit finds the nearest UIGridContainer
 * on this object or a parent. Subclasses override Active and UpdateUnit, which do nothing here.
 */
using UnityEngine;

public class UIGridUnit : MonoBehaviour {
	
	protected bool isActived = false;
	
	[HideInInspector]
	public int index;
	
	protected UIGridContainer gridContainer;
	
	public virtual void Active(bool isActive) {
	}
	
	public virtual void InitUnit() {
		gridContainer = NGUITools.FindInParents<UIGridContainer>(transform);
	}
	
	public virtual void UpdateUnit()
	{
		
	}
}
