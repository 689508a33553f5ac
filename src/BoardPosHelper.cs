/*
 * Extension methods convert between board cells and positions. Columns are BOARD_WIDTH apart
 * starting at OFFSET_X, rows are BOARD_HEIGHT apart, and every odd column sits an extra
 * HEIGHT_OFFSET higher.
 */
using UnityEngine;

public static class BoardPosHelper
{
	public const float BOARD_WIDTH = 159f;
	public const float BOARD_HEIGHT = 182f;
	public const int OFFSET_X = 132;
	public const int OFFSET_Y = 91;

	public const float HEIGHT_OFFSET = 91f ;

	public static Vector2 posToCellXY(this Vector3 pos)
	{
		Vector2 cell = new Vector2 ();
	    cell.x = (int)((pos.x - OFFSET_X) / BOARD_WIDTH);
	    cell.y = (int)((pos.y - HEIGHT_OFFSET - cell.x % 2 * HEIGHT_OFFSET) / BOARD_HEIGHT);
	    return cell;
	}

	public static float cellxToPosX(this int cellx)
	{
		return cellx * BOARD_WIDTH + OFFSET_X;
	}

	public static float cellyToPosY(this int celly,int isOdd)
	{
		return celly * BOARD_HEIGHT + HEIGHT_OFFSET * isOdd + HEIGHT_OFFSET;
	}

	//4.8*3.55 map 3500,5900
	public static Vector3 cellXYToPos(this Vector2 pos, float z = 0)
	{
		int posX = (int)(pos.x * BOARD_WIDTH) + OFFSET_X;
		// For example, cell (1, 2) gives x = 159 + 132 = 291 and y = 2 * 182 + 91 + 91 = 546.
		// Mathf.Abs makes negative odd columns get the same shift.
		int posY = (int)(pos.y * BOARD_HEIGHT + HEIGHT_OFFSET + Mathf.Abs((int)pos.x % 2) * HEIGHT_OFFSET);

		return new Vector3(posX, posY, z);
	}
}
