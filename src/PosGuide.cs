/*
 * One position button: Init labels it with truncated cell coordinates, so (3, 5) shows "3-5", and
 * subscribes the controller's OnChoose to its click. ShowChoose colours it yellow or white.
 */
using UnityEngine;

public class PosGuide : MonoBehaviour {
	tk2dUIItem uiItem;
	tk2dTextMesh tm;
	
	public Vector2 pos;
	public int index;
	
	void Awake()
	{
		tm = gameObject.GetComponentInChildren<tk2dTextMesh>();
		uiItem = gameObject.GetComponentInChildren<tk2dUIItem>();
	}
	
	public void Init(PosGuideCtrl ctrl, Vector2 pos, int index)
	{
		this.pos = pos;
		this.index = index;
		tm.text = ""+(int)pos.x+"-"+(int)pos.y;
		uiItem.OnClickUIItem += ctrl.OnChoose;
	}
	
	public void ShowChoose(bool isChosse)
	{
		if(isChosse)
		{
			tm.color = Color.yellow;
		}
		else
		{
			tm.color = Color.white;
		}
		tm.Commit();
	}
	
}
