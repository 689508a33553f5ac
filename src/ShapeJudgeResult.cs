/*
 * Collects the line groups found for one shape match and says whether given positions lie on any
 * of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShapeJudgeResult
{
	public Vector2 center;
	public BombType type;
	public int bigChessNum;

	public List<OneStraightGroup> resultList=new List<OneStraightGroup>();
	public bool ifUse;

	public ShapeJudgeResult ()
	{
	}

	  
	/// <summary>
	/// The two points may lie in different groups. Each only needs to appear somewhere, and every
	/// group is scanned with no early exit.
	/// </summary>
	public bool ContainTwoPoint(Vector2 pos1,Vector2 pos2){
		bool ifContain1=false;
		bool ifContain2=false;

		for(int i=0;i<resultList.Count;i++){
			if(resultList[i].posList.Contains(pos1)){
				ifContain1=true;
			}
			if(resultList[i].posList.Contains(pos2)){
				ifContain2=true;
			}
		}

		return ifContain1&&ifContain2;
	}
	public bool  ContainOnePoint(Vector2 pos){
		for(int i=0;i<resultList.Count;i++){
			if(resultList[i].posList.Contains(pos)){
				return true;
			}
		}
		return false;
	}


}
