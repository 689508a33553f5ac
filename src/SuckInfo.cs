/*
 * Records one suck action around a chess. For each given direction it looks up the adjacent board
 * chess and stores the direction, its energy and the chess in three parallel lists. Building it
 * raises moveCount on the centre and on each neighbour, and can mark neighbours empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuckInfo
{
		public Chess chess;
		public List<ChessDirection> moveDirList;
		public int centerEnergy;
		public List<int> dirEnergyList;
		public List<ChessDirection> suckDirList;

	/// <summary>
	/// 被吸走的棋子
	/// </summary>
	public List<Chess> suckChessList;


		public SuckInfo(){

		}

		public SuckInfo (Chess chess, List<ChessDirection> dirsList)
		{	
			this.chess = chess;
			chess.moveCount++;
			moveDirList=new List<ChessDirection>();
			suckDirList = new List<ChessDirection> ();
			suckChessList=new List<Chess>();
			dirEnergyList = new List<int> ();
			centerEnergy = chess.energy;
			

			for (int i = 0; i < dirsList.Count; i++) {
				Vector2 pos = ChessBoard.Instance.GetDirChess (chess.position, dirsList [i], 1);
				Chess tmpChess = ChessBoard.Instance.GetChess (pos);
				//如果是空的，则可以移动，否则不移动
				if (!tmpChess.IfCanSuck () && tmpChess.IfCanMove ()) {
					tmpChess.isEmpty=true;
					moveDirList.Add (dirsList [i]);
				} 

				tmpChess.moveCount++;
				dirEnergyList.Add (tmpChess.energy);
				suckDirList.Add (dirsList [i]);
				suckChessList.Add(tmpChess);
			}
		}

		public override string ToString ()
		{
			string str= "position:"+chess.position+" moveDirList: ";
			for (int i=0;i<moveDirList.Count;i++){
				str+=moveDirList [i] +" ";
			}
			str+=" suckDirList: ";
			for(int j=0;j<suckDirList.Count;j++){
				str+=suckDirList [j] +" ";
			}
			return str;
		}

		/// <summary>
		/// The new lists are separate from the source, but they hold the same Chess objects, and
		/// copying leaves moveCount unchanged.
		/// </summary>
		public SuckInfo Copy ()
		{
			SuckInfo tmpSuckInfo = new SuckInfo ();
			tmpSuckInfo.centerEnergy = centerEnergy;
			tmpSuckInfo.chess = chess;
			tmpSuckInfo.moveDirList = new List<ChessDirection> ();
			tmpSuckInfo.suckDirList = new List<ChessDirection> ();
			tmpSuckInfo.suckChessList = new List<Chess> ();
			tmpSuckInfo.dirEnergyList = new List<int> ();
			for (int i = 0; i < suckDirList.Count; i++) {
				tmpSuckInfo.suckDirList.Add (suckDirList [i]);
				tmpSuckInfo.dirEnergyList.Add (dirEnergyList [i]);
				tmpSuckInfo.suckChessList.Add (suckChessList [i]);
			}
			for (int i = 0; i < moveDirList.Count; i++) {
				tmpSuckInfo.moveDirList.Add (moveDirList [i]);
				
			}
			return tmpSuckInfo;
		}

}
