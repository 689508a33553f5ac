/*
 * Shows a tip label whose tweens restart from the start on Play and reset on Stop; Init
 * instantiates the CommonTip prefab under a parent at a local position and sets its text.
 */
using UnityEngine;

public class CommonTip : UIBaseView {
	public UILabel label;
	public void Play(){
		gameObject.SetActive(true);
		gameObject.ResetAllTween();
		gameObject.PlayForwardAllTween();
	}
	
	public void Stop(){
		gameObject.ResetAllTween();
		gameObject.SetActive(false);
	}
	
	
	public static CommonTip Init(string text,Transform parent, Vector3 localPos){
		CommonTip com = Instance.InitByLP(PrefabConfig.CommonTip, "Tip",parent, localPos).GetComponent<CommonTip>();
		com.label.text = text;
		return com;
	}
}
