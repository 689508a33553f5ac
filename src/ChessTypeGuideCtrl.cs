/*
 * Shows a vertical list of chess-type buttons for one board position and tracks which one is
 * chosen. RefreshAll destroys the old buttons. It then makes one button from the chess_type_btn
 * prefab for each supply entry at that position. OnChoose records the clicked button's index and
 * highlights only that button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChessTypeGuideCtrl : MonoBehaviour {
	public GameObject model;
	public Vector2 currentChoosePos;
	public List<ChessTypeGuide> guideList = new List<ChessTypeGuide>();
	public int index;
	
	public void RefreshAll(List<SupplyChess> posList, Vector2 pos)
	{
		if(null == model)
		{
			model = (GameObject)Resources.Load("chess_type_btn");
		}
		ClearAll();
		index = 0;
		currentChoosePos = pos;
		for(int i = 0; i < posList.Count; i++)
		{
			if(posList[i].position == pos)
			{
				GameObject go =  Object.Instantiate(model) as GameObject;
				ChessTypeGuide ctrl = go.GetComponent<ChessTypeGuide>();
				// guideList.Count before the Add becomes the button's index, so each index matches
				// its position in guideList.
				ctrl.Init(this, guideList.Count, (ChessType)(posList[i].type));
				go.transform.parent = this.transform;
				// Buttons stack 45 units apart: the third one (count 2) sits at y = -5 - 90 = -95.
				go.transform.localPosition = new Vector3(10, -5 + -45 * guideList.Count, 0);
				go.transform.localScale = Vector3.one;
				
				guideList.Add(ctrl);
			}
		}
		guideList[0].ShowChoose(true);
	}
	
	public void ClearAll()
	{
		for(int i = 0; i < guideList.Count; i++)
		{
			Object.Destroy(guideList[i].gameObject);
		}
		guideList.Clear();
	}
	
	public void OnChoose(tk2dUIItem uiItem)
	{
		ChessTypeGuide currentChoose = uiItem.gameObject.GetComponent<ChessTypeGuide>();
		index = currentChoose.index;
		for(int i = 0; i < guideList.Count; i++)
		{
			if(i != index)
			{
				guideList[i].ShowChoose(false);
			}
			else
			{
				guideList[i].ShowChoose(true);
			}
		}
	}
}
