/*
 * A test piece that remembers its start position. MoveUp tweens it 900 units upward, and ResetPos,
 * hooked to OnMoveCompleteFunc, snaps it back there.
 */
using UnityEngine;

public class TestChessController : MotionBase
{
	public Vector3 orignalPos;
	
	public void InitPos(Vector3 pos)
	{
		orignalPos = pos;
		this.OnMoveCompleteFunc += ResetPos;
		
		
	}
	
	void ResetPos()
	{
		this.transform.localPosition = orignalPos;
	}
	
	public void MoveUp()
	{
		
		
		this.MoveLocal(orignalPos + new Vector3(0, 900, 0), 5, LeanTweenType.linear, null);
		this.OnMoveCompleteFunc += ResetPos;
	}
}
