/*
 * Shows the first N children in order. Awake caches and hides them, and ShowChilds hides all, then
 * activates indices below num. With five children, ShowChilds(3) shows 0 to 2, and num of 0 or
 * less shows none.
 */
using UnityEngine;

public class UIOrderContainer : MonoBehaviour {
	protected Transform[] mChildren;
	protected int totalNum;
	protected virtual void Awake () {
		mChildren = GameObjectExtension.GetChilds(this.transform);
		foreach(var child in mChildren)
		{
			child.gameObject.SetActive(false);
		}
		totalNum = mChildren.Length;
	}
	
	public virtual void ShowChilds(int num)
	{
		HideAll();
		for(int i = 0; i < totalNum ; i++)
		{
			if(i < num)
			{
				mChildren[i].gameObject.SetActive(true);	
			}
		}
	}
	
	public void HideAll()
	{
		for(int i = 0; i < totalNum; i++)
		{
			mChildren[i].gameObject.SetActive(false);
		}
	}
}
