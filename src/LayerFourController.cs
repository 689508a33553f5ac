/*
 * Displays the show-block count for the selected guide and forwards its show/hide button to the
 * main editor's board picker, labelling it by the returned state.
 */
using UnityEngine;

public class LayerFourController : MonoBehaviour {
	
	tk2dTextMesh showBlockCountTM;
	void Awake()
	{
		showBlockCountTM = transform.FindChild ("ShowBlockCountTM").GetComponent<tk2dTextMesh> ();
	}

	public void RefreshShowBlockCount(int count)
	{
		showBlockCountTM.text = "show block count: " + count;
	}

	public void EmptyShowBlockCount()
	{
		showBlockCountTM.text = "show block count: ";
	}

	public void ShowBtnClicked(tk2dUIItem btn)
	{
		tk2dTextMesh btnTM = btn.GetComponentInChildren<tk2dTextMesh>();
		string parentName = btn.transform.parent.name;
		// Only a button under "ShowBlockCountTM" opens or closes the picker; any other button is
		// ignored.
		if(parentName == "ShowBlockCountTM")
		{
			if(GameProcedureEditorMain.Instance.ShowBtnClicked(parentName))
			{
				btnTM.text = "Hide";
			}else {
				btnTM.text = "show";
			}
		} 
	}

}
