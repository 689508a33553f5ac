/*
 * Drives a tk2d toggle group: SetSelect picks an option by index, and EnableSelect turns the
 * active BoxColliders here and below on or off to allow or block clicks.
 */
using UnityEngine;

public class EditOrGameRBC : MonoBehaviour {
	
	tk2dUIToggleButtonGroup radioGroup;
	
	void Awake()
	{
		radioGroup = gameObject.GetComponent<tk2dUIToggleButtonGroup>();
	}
	
	public void SetSelect(int index)
	{
		radioGroup.SelectedIndex = index;
	}
	
	public void EnableSelect(bool enable)
	{
		BoxCollider[] bcs = gameObject.GetComponentsInChildren<BoxCollider>();
		for(int i = 0; i < bcs.Length; i++)
		{
			bcs[i].enabled = enable;
		}
	}
}
