using UnityEngine;
using System.Collections.Generic;

public static class ChessDirectionHelper
{
	/// <summary>The direction n steps clockwise from dir (n may be negative), e.g. 3 gives the opposite.</summary>
	public static ChessDirection GetNearbyDirection(ChessDirection dir, int n)
	{
		return (ChessDirection)((((int)dir + n) % 6 + 6) % 6);
	}

	/// <summary>The directions clockwise from l to r, both included (ChessBoard.GetFanShapedPosList).</summary>
	public static List<ChessDirection> GetRangeDirections(ChessDirection l, ChessDirection r)
	{
		List<ChessDirection> result = new List<ChessDirection>();
		result.Add(l);
		for (ChessDirection dir = l; dir != r; )
		{
			dir = GetNearbyDirection(dir, 1);
			result.Add(dir);
		}
		return result;
	}
}
