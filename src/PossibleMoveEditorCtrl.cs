/*
 * Labels a move button as "(fromX,fromY),(toX,toY)" and turns it green when the move's IsComplete
 * returns true.
 */
using UnityEngine;

public class PossibleMoveEditorCtrl : MonoBehaviour {
	tk2dTextMesh tm;
	OneMoveProcedure moveProcedure;
	
	public void Init(OneMoveProcedure moveProcedure)
	{
		this.moveProcedure = moveProcedure;
		tm = gameObject.GetComponentInChildren<tk2dTextMesh>();
		tm.text = "("+moveProcedure.move.fromPos.x+","+moveProcedure.move.fromPos.y+"),("+moveProcedure.move.toPos.x+","+moveProcedure.move.toPos.y+")";
		if(moveProcedure.IsComplete())
		{
			SetComplete();
		}
	}
	
	public void SetComplete()
	{
		tm.color = Color.green;
	}
}
