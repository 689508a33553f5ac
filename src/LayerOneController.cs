/*
 * Shows whether a game guide is selected and its index, with -1 meaning none.
 */
using UnityEngine;

public class LayerOneController : FLEventDispatcherMono {

	private tk2dTextMesh ifHasGameGuideTM;
	private tk2dTextMesh idTM;

	void Awake()
	{
		ifHasGameGuideTM = transform.FindChild("ifHasGameGuideTM").GetComponent<tk2dTextMesh>();
		idTM = transform.FindChild("IdTM").GetComponent<tk2dTextMesh>();
	}

	public void RefreshIfHasGameGuide(bool enable,int id)
	{
		ifHasGameGuideTM.text = "if has game guide: " + enable;
		idTM.text = "id: " + id;
	}
	
}
