/*
 * Lists each distinct supply position as a button. When one is chosen, it fills the shared
 * ChessTypeGuideCtrl with the chess types at that position. RefreshAll rebuilds the list and
 * empties the type list. OnChoose highlights the clicked button and passes the stored posList and
 * its position on.
 */
using UnityEngine;

using System.Collections.Generic;

public class PosGuideCtrl : MonoBehaviour {
	public GameObject model;
	private static ChessTypeGuideCtrl chessTypeCtrl; 
	
	private List<SupplyChess> posList;
	public List<PosGuide> guideList = new List<PosGuide>();
	public List<Vector2> containList = new List<Vector2>();
	
	public void RefreshAll(List<SupplyChess> posList)
	{ 
		// The type controller is static, so it is found by tag, and the prefab loaded, only on the
		// first refresh of any instance.
		if(null == chessTypeCtrl)
		{
			chessTypeCtrl = GameObject.FindGameObjectWithTag(GameGuideEditorTag.EDITOR_CHESS_TYPE_CONTAINER).GetComponent<ChessTypeGuideCtrl>();
			model = (GameObject)Resources.Load("position_btn");
		}
		ClearAll();
		chessTypeCtrl.ClearAll();
		this.posList = posList;
		for(int i = 0; i < posList.Count; i++)
		{
			// containList removes duplicates: positions A, B, A give two buttons, with indices 0
			// and 1, at y -5 and -50.
			if(!containList.Contains(posList[i].position))
			{
				GameObject go =  Object.Instantiate(model) as GameObject;
				PosGuide ctrl = go.GetComponent<PosGuide>();
				ctrl.Init(this, posList[i].position, guideList.Count);
				go.transform.parent = this.transform;
				go.transform.localPosition = new Vector3(10, -5 + -45 * containList.Count, 0);
				go.transform.localScale = Vector3.one;
				guideList.Add(ctrl);
				containList.Add(posList[i].position);
				
			}
			
		}
	}
	
	public void ClearAll()
	{
		for(int i = 0; i < guideList.Count; i++)
		{
			Object.Destroy(guideList[i].gameObject);
		}
		guideList.Clear();
		containList.Clear();
	}
	
	public void OnChoose(tk2dUIItem uiItem)
	{
		PosGuide currentChoose = uiItem.gameObject.GetComponent<PosGuide>();
		for(int i = 0; i < guideList.Count; i++)
		{
			if(i != currentChoose.index)
			{
				guideList[i].ShowChoose(false);
			}
			else
			{
				guideList[i].ShowChoose(true);
			}
		}
		Vector2 pos = currentChoose.pos;
		chessTypeCtrl.RefreshAll(posList, pos);
	}
}
