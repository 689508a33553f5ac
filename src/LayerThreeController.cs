/*
 * Displays the selected guide's content position and passes the typed value to the main editor
 * when confirmed.
 */
using UnityEngine;

public class LayerThreeController : MonoBehaviour {
	
	tk2dUITextInput contentPosTI;
	tk2dTextMesh contentPosTM;

	void Awake()
	{
		contentPosTM = transform.FindChild("ContentPosTM").GetComponent<tk2dTextMesh>();
		contentPosTI = transform.FindChild("ContentPosTI").GetComponent<tk2dUITextInput>();
	}

	public void RefreshContentPosIndex(int index)
	{
		// -1 means unset, which shows a blank label and also clears the input.
		if (index != -1) {
			contentPosTM.text = "content pos: " + index;
		} else {
			EmptyContentPosIndex();
		}
	}

	public void EmptyContentPosIndex()
	{
		contentPosTM.text = "content pos:";
		contentPosTI.Text = string.Empty;
	}
	
	public void OnLayerButtonClicked(tk2dUIItem item)
	{
		if (contentPosTI.Text != string.Empty && item.name == "ConfirmContentPosButton") {
			// Text that is not an integer is ignored.
			int num;
			// The input is cleared only when the value is accepted. With no guide selected, the
			// typed text stays in the box.
			if(int.TryParse(contentPosTI.Text, out num) && GameProcedureEditorMain.Instance.SetContentPosIndex(num))
			{
				RefreshContentPosIndex(num);
				contentPosTI.Text = string.Empty;
			}
		}
	}
}
