/*
 * Holds guide data for levels as a tree. GameProcedure lists OneLevelProcedure entries, and each
 * level holds its board size, layout and first moves. Each OneMoveProcedure branches into the
 * moves that may follow it, and IsComplete and DeleteGameGuide walk that tree depth-first.
 * SupplyChess records a chess type at a board cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameProcedure {
	public List<OneLevelProcedure> gameProcedure;
	
	/// <summary>
	/// Returns the first entry whose level matches, or null when none does.
	/// </summary>
	public OneLevelProcedure GetLevelProcedure(int level)
	{
		for(int i = 0; i < gameProcedure.Count; i++)
		{
			if(gameProcedure[i].level == level)
				return gameProcedure[i];
		}
		
		return null;
	}
}

public class OneLevelProcedure {
	public int level;
	public int column;
	public int row;
	public List<List<int>> layout;
	public int guideIndex;
	public bool ifBomb;
	public List<OneMoveProcedure> firstStep;
	
	public void ShowContent()
	{
		Debug.Log("OneLevelProcedure " + column + " " + row + " " + ifBomb);
		for(int i = 0; i < firstStep.Count; i++)
		{
			OneMoveProcedure mp = firstStep[i];
			mp.ShowContent();
		}
	}
}

public class OneMoveProcedure {
	public int step;
	public MoveInfo move;
	public List<List<SupplyChess>> supplyRun;
	public bool isComplete;
	public List<OneMoveProcedure> nextStep;
	public int guideIndex;
	
	public OneMoveProcedure()
	{
		
	}
	
	public OneMoveProcedure(int step, bool isComplete, int guideIndex, MoveInfo move ,List<List<SupplyChess>> supplyRun = null, List<OneMoveProcedure> nextStep = null)
	{
		this.step = step;
		this.isComplete = isComplete;
		this.move = move;
		this.guideIndex = guideIndex;
		// Missing lists become empty ones, so IsComplete, ShowContent and ToString can walk them.
		if(null == supplyRun)
		{
			this.supplyRun = new List<List<SupplyChess>>();
		}
		else
		{
			this.supplyRun = supplyRun;
		}
		
		if(null == nextStep)
		{
			this.nextStep = new List<OneMoveProcedure>();
		}
		else
		{
			this.nextStep = nextStep;
		}
	}
	
	/// <summary>
	/// Completion is computed bottom-up and cached in isComplete. An unflagged move becomes
	/// complete only if it has followers and all of them are complete, so an unflagged leaf is
	/// false. A flagged leaf stays true, and a flagged move with followers loses its flag if any
	/// follower is incomplete. The loops never stop early, so every follower gets re-evaluated.
	/// </summary>
	public bool IsComplete()
	{
		if(!isComplete)
		{
			isComplete = true;
			for(int i = 0; i < nextStep.Count; i++)
			{
				if(!nextStep[i].IsComplete())
				{
					isComplete = false;
				}
			}
			
			if(nextStep.Count == 0)
			{
				isComplete = false;
			}
		}
		else
		{
			if(nextStep.Count > 0)
			{
				for(int i = 0; i < nextStep.Count; i++)
				{
					if(!nextStep[i].IsComplete())
					{
						isComplete = false;
					}
				}
			}
		}
		return isComplete;
	}
	
	public string ToString()
	{
		return ""+move.fromPos+" "+move.toPos+" "+supplyRun.Count+" "+nextStep.Count+" "+isComplete+" "+step;
	}
	
	public void ShowContent()
	{
		Debug.Log(ToString());
		for(int i = 0; i < nextStep.Count; i++)
		{
			nextStep[i].ShowContent();
		}
	}
	
	public void DeleteGameGuide() 
	{
		// -1 marks a move with no guide to delete.
		if(guideIndex != -1)
		{
			GameProcedureEditorMain.Instance.DeleteOneGameGuide(guideIndex);
		}
		for(int i = 0; i < nextStep.Count; i++)
		{
			nextStep[i].DeleteGameGuide();
		}
		
	}
}

public class SupplyChess {
	public Vector2 position;
	public int type;
	
	public SupplyChess()
	{
		
	}
	
	public SupplyChess(Vector2 position, int type)
	{
		this.position = position;
		this.type = type;
	}
	
	public SupplyChess Copy()
	{
		SupplyChess res = new SupplyChess();
		res.position = position;
		res.type = type;
		return res;
	}
}
