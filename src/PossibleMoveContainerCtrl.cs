/*
 * Rebuilds a vertical list with one button per candidate move, using the one_move_procedure_btn
 * prefab loaded on first use. Old buttons are destroyed first, and each new button sits 45 units
 * below the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class PossibleMoveContainerCtrl : MonoBehaviour {
	public GameObject model;
	
	public List<PossibleMoveEditorCtrl> guideList = new List<PossibleMoveEditorCtrl>();
	
	public void RefreshAll(List<OneMoveProcedure> moveList)
	{
		if(null == model)
		{
			model = (GameObject)Resources.Load("one_move_procedure_btn");
		}
		ClearAll();
		for(int i = 0; i < moveList.Count; i++)
		{
			GameObject go =  Object.Instantiate(model) as GameObject;
			PossibleMoveEditorCtrl ctrl = go.GetComponent<PossibleMoveEditorCtrl>();
			// Init calls IsComplete, which may update completion flags throughout that move's
			// tree.
			ctrl.Init(moveList[i]);
			go.transform.parent = this.transform;
			go.transform.localPosition = new Vector3(10, -5 + -45 * guideList.Count, 0);
			go.transform.localScale = Vector3.one;
			guideList.Add(ctrl);
		}
	}
	
	public void ClearAll()
	{
		for(int i = 0; i < guideList.Count; i++)
		{
			Object.Destroy(guideList[i].gameObject);
		}
		guideList.Clear();
	}
}
