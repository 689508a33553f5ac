/*
 * Holds item and gold-pack tables by id, and isClickUse is true only for ids 2 and 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemModel
{
	public Dictionary<int, StaticItemVO> staticItemData;

	public Dictionary<int, StaticGoldItemVO> staticGoldItemData;

	public static bool isClickUse(int id){
		return id == 2 || id == 4;
	}
}
