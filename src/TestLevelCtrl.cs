/*
 * Marks selection only by hiding the normal sprite; isSelected and label are not touched here.
 */
using UnityEngine;

public class TestLevelCtrl : MonoBehaviour {
	public tk2dSprite normal;
	
	public tk2dSprite isSelected;
	
	public tk2dTextMesh label;
	
	public void Selected()
	{
		normal.gameObject.SetActive(false);
	}
	
	public void UnSelected()
	{
		normal.gameObject.SetActive(true);
	}
}
