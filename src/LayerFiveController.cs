/*
 * Displays the touchable-block count and the close-mode radio group for the selected guide. Its
 * show button is forwarded to the main editor's board picker.
 */
using UnityEngine;

public class LayerFiveController : MonoBehaviour {
	
	private tk2dTextMesh touchableBlockCountTM;

	void Awake () {
		radioBtnGroup = transform.FindChild ("ClickOrStepRGB").GetComponent<tk2dUIToggleButtonGroup> ();
		touchableBlockCountTM = transform.FindChild ("TouchableBlockCountTM").GetComponent<tk2dTextMesh> ();

	}

	tk2dUIToggleButtonGroup radioBtnGroup;
	public void RefreshRadioBtnSelected(bool isClickToClose) 
	{
		if (isClickToClose) {
			// Index 0 stands for click-to-close and index 1 for closing on the next step.
			radioBtnGroup.SelectedIndex = 0;
		} else {
			radioBtnGroup.SelectedIndex = 1;
		}
	}

	public void RefreshTouchableBlockCount(int count)
	{
		touchableBlockCountTM.text = "touchable block count: " + count;
	}

	public void EmptyTouchableBlockCount()
	{
		touchableBlockCountTM.text = "touchable block count:";
	}

	public void ShowBtnClicked(tk2dUIItem btn)
	{
		tk2dTextMesh btnTM = btn.GetComponentInChildren<tk2dTextMesh>();
		// The parent's name picks the list. The label reads "Hide" while the picker is open for
		// this list and "show" once it is closed.
		string tempListName =  btn.transform.parent.name;

		if (tempListName == "TouchableBlockCountTM") {
			if(GameProcedureEditorMain.Instance.ShowBtnClicked(tempListName))
			{
				btnTM.text = "Hide";
			} else {
				btnTM.text = "show";
			}
		} 
	}
}
