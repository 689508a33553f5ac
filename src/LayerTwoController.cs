/*
 * Displays the selected guide's finger start cell, end cell and point index. It sends a typed
 * point index to the main editor and toggles the board picker for the From and To cells.
 */
using UnityEngine;

public class LayerTwoController : MonoBehaviour {
	private tk2dTextMesh fromTM;
	private tk2dTextMesh toTM;
	private tk2dTextMesh pointTM;
	private tk2dUITextInput pointTI;

	void Awake()
	{
		fromTM = transform.FindChild("From").GetComponent<tk2dTextMesh>();
		toTM = transform.FindChild("To").GetComponent<tk2dTextMesh>();
		pointTM = transform.FindChild("Point").GetComponent<tk2dTextMesh>();
		pointTI = transform.FindChild("PointIndexTI").GetComponent<tk2dUITextInput>();
	}

	public void RefreshFingerInfo(Vector2 fromPos,Vector2 toPos,int pointIndex)
	{
		// -Vector2.one and -1 mean "unset" and show as empty labels.
		if (fromPos != -Vector2.one) {
			fromTM.text = "from: " + fromPos;
		} else {
			fromTM.text = "from: ";
		}
		if (toPos != -Vector2.one) {
			toTM.text = "to: " + toPos;
		} else {
			toTM.text = "to: ";
		}
		if (pointIndex != -1) {
			pointTM.text = "point: " + pointIndex;
		} else {
			pointTM.text = "point: ";
		}
	}

	public void EmptyFingerInfo()
	{
		fromTM.text = "from: ";
		toTM.text = "to: ";
		pointTM.text = "point: ";
		// Unlike RefreshFingerInfo, this also clears the point input box.
		pointTI.Text = string.Empty;
	}
	
	public void OnLayerButtonClicked(tk2dUIItem item)
	{
		if (pointTI.Text != string.Empty && item.name == "ConfirmPointIndexButton") {
			int num;
			// Non-integer text is ignored. The label only changes when a guide is selected and
			// accepts the value.
			if(int.TryParse(pointTI.Text, out num) && GameProcedureEditorMain.Instance.SetFingerPointIndex(num))
			{
				pointTM.text = "point: " + num;
				pointTI.Text = string.Empty;
			}
		}
	}

	public void ShowBtnClicked(tk2dUIItem btn)
	{
		tk2dTextMesh btnTM = btn.GetComponentInChildren<tk2dTextMesh>();
		string tempListName =  btn.transform.parent.name;
		// The button's parent name, "From" or "To", says which cell list the picker edits.
		if (tempListName == "From"
		    || tempListName == "To") {
			if(GameProcedureEditorMain.Instance.ShowBtnClicked(tempListName))
			{
				btnTM.text = "Hide";
			} else {
				btnTM.text = "show";
			}
		} 
	}
}
