/*
 * Describes one line of board positions in one direction, with a parallel list of flags and a
 * count of the set flags. The constructor keeps the passed lists by reference and derives the
 * corner flag and the count from them. Copy rebuilds both lists so the copy can change without
 * touching its source.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个方向的一组棋子
/// </summary>
public class OneStraightGroup
{
	public Vector2 pos;//棋子的位置
	public int posIndex;//棋子在该方向上的第几位，从1开始
	public bool ifConner;//是否是斜角
	public int bigChessNum;//大外挂的数量
	public ChessDirection dir;//方向
	public ChessType suckType;//吸管的类型

	public List<Vector2> posList=new List<Vector2>();//在次方向上的棋子位置
	public List<bool> bigChessList=new List<bool>();//该方向上各棋子能否被吸走

	public OneStraightGroup (Vector2 tmpPos,ChessType tmpChessType,ChessDirection tmpDir,int tmpPosIndex,List<Vector2> tmpPosList,List<bool> tmpBigChessList)
	{
		suckType=tmpChessType;
		dir=tmpDir;
		pos=tmpPos;
		posIndex=tmpPosIndex;
		bigChessNum=0;

		posList=tmpPosList;
		bigChessList=tmpBigChessList;

		// With 5 positions, posIndex 0 or 4 sets ifConner, and 1 to 3 leave it false.
		ifConner=posList.Count-1==tmpPosIndex||tmpPosIndex==0;//只有第一个和最后一个位置坐标才是斜角

		// bigChessNum counts the true entries, so [true,false,true] gives 2.
		for(int i=0;i<bigChessList.Count;i++){
			if(bigChessList[i]){
				bigChessNum++;
			}
		}


	}

	/// <summary>
	/// 深度拷贝
	/// </summary>
	/// <returns>The copy.</returns>
	public OneStraightGroup Copy(){
		List<Vector2> tmpList=new List<Vector2>();
		List<bool> tmpBigList=new List<bool>();
		for(int i=0;i<posList.Count;i++){
			tmpList.Add(posList[i]);
		}
		for(int i=0;i<bigChessList.Count;i++){
			tmpBigList.Add(bigChessList[i]);
		}
		return new OneStraightGroup(pos,suckType,dir,posIndex,tmpList,tmpBigList);
	}

	public override string ToString ()
	{
		string tmpStr="TarType: "+suckType+"\nDir: "+dir+"\nPosList: ";
		for(int i=0;i<posList.Count;i++){
			tmpStr+=" "+posList[i];
		}

		tmpStr+="\nBigChessList: ";
		for(int i=0;i<bigChessList.Count;i++){
			tmpStr=tmpStr+" "+bigChessList[i];
		}

		tmpStr+="\n";

		return tmpStr;
	}
}
