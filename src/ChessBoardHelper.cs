using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hex geometry on board cells (x = column, y = row, odd columns half a cell up, see BoardPosHelper).
/// A cell's height in half cells is h = 2y + (x odd ? 1 : 0); the direction steps agree with ChessBoard.GetChessDir.
/// </summary>
public static class ChessBoardHelper
{
	// Step of each ChessDirection (TOP, RIGTH_TOP, RIGHT_BOTTOM, BOTTOM, LEFT_BOTTOM, LEFT_TOP) in columns and half cells.
	static readonly int[] DX = { 0, 1, 1, 0, -1, -1 };
	static readonly int[] DH = { 2, 1, -1, -2, -1, 1 };

	static int Odd(int x)
	{
		return x & 1;
	}

	static int Height(Vector2 pos)
	{
		return (int)pos.y * 2 + Odd((int)pos.x);
	}

	public static Vector2 GetChessDirPos(Vector2 pos, ChessDirection dir, int dis)
	{
		int x = (int)pos.x + DX[(int)dir] * dis;
		int h = Height(pos) + DH[(int)dir] * dis;
		return new Vector2(x, (h - Odd(x)) / 2);
	}

	public static int GetTwoPointDistance(Vector2 a, Vector2 b)
	{
		int dx = System.Math.Abs((int)b.x - (int)a.x);
		int dh = System.Math.Abs(Height(b) - Height(a));
		return dx + System.Math.Max(0, (dh - dx) / 2);
	}

	/// <summary>The cells at exactly distance r, clockwise from the one straight above.</summary>
	public static List<Vector2> GetAround(Vector2 pos, int r)
	{
		List<Vector2> result = new List<Vector2>();
		if (r <= 0)
		{
			result.Add(pos);
			return result;
		}
		Vector2 cur = GetChessDirPos(pos, ChessDirection.TOP, r);
		for (int side = 0; side < 6; side++)
		{
			ChessDirection dir = (ChessDirection)((side + 2) % 6);
			for (int i = 0; i < r; i++)
			{
				result.Add(cur);
				cur = GetChessDirPos(cur, dir, 1);
			}
		}
		return result;
	}

	/// <summary>Direction from a to b (0..5) when b lies on one of a's six straight lines, else -1.</summary>
	public static int GetTwoPointDirection(Vector2 a, Vector2 b)
	{
		int dx = (int)b.x - (int)a.x;
		int dh = Height(b) - Height(a);
		for (int d = 0; d < 6; d++)
		{
			if (DH[d] * dh > 0 && DX[d] * dh == DH[d] * dx)
			{
				return d;
			}
		}
		return -1;
	}

	/// <summary>The cells strictly between a and b, walking from a along dir.</summary>
	public static List<Vector2> GetLinePosListByDir(Vector2 a, Vector2 b, ChessDirection dir)
	{
		List<Vector2> result = new List<Vector2>();
		int dis = GetTwoPointDistance(a, b);
		for (int i = 1; i < dis; i++)
		{
			result.Add(GetChessDirPos(a, dir, i));
		}
		return result;
	}
}
