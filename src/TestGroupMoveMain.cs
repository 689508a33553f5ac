/*
 * Fills a 21-column by 18-row board with 378 copies of objModel, each with a TestChessController
 * holding its cell position. An on-screen button calls MoveUp on every piece at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestGroupMoveMain : MonoBehaviour {
	public GameObject objModel;
	
	public List<TestChessController> chessList;
	
	void Awake()
	{
		chessList = new List<TestChessController>();
		for(int i = 0; i<21; i++)
		{
			for(int j = 0; j<18; j++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(objModel);
				go.transform.parent = this.transform;
				// i % 2 passes the column's parity to cellyToPosY along with the row.
				go.transform.localPosition = new Vector3(BoardPosHelper.cellxToPosX(i), BoardPosHelper.cellyToPosY(j, i%2), 0);
				
				TestChessController ctrl = go.AddComponent<TestChessController>();
				ctrl.InitPos(go.transform.localPosition);
				// Pieces are added column by column, so cell (i, j) sits at index i * 18 + j; for
				// example, (2, 3) is 39.
				chessList.Add(ctrl);
			}
		}
	}
	
	void ResetAllChessPosition()
	{
		for(int i = 0; i<7; i++)
		{
			for(int j = 0; j<6; j++)
			{
				chessList[i+j*7].transform.localPosition = new Vector3(BoardPosHelper.cellxToPosX(i), BoardPosHelper.cellyToPosY(j, i%2), 0);
			}
		}
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(5,5,45,20), "btn"))
		{
			OnTap();	
		}
	}
	
	void OnTap()
	{
		
		for(int i=0; i < chessList.Count; i++)
		{
			
			chessList[i].MoveUp();
		}
	}
}
