/*
 * Animates a scene-change cover with every child tweener found in Awake: ShowCull shows the view
 * and plays them forward, and TweenPlayReverse plays them back and hides the view one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class ChangeSceneView : UIBaseView {

	private UITweener[] tweens;

	void Awake () {
		tweens = GetComponentsInChildren<UITweener>();
	}

	public void ShowCull(){
		Show();
		foreach (UITweener t in tweens) {
			t.PlayForward();
		}
	}
	
	public void TweenPlayReverse(){
		foreach (UITweener t in tweens) {
			t.PlayReverse();
		}
		StartCoroutine(WaitToHide());
	}
	
	IEnumerator WaitToHide(){
		yield return new WaitForSeconds(1);
		Hide();
	}
}
