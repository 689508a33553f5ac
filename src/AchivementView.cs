/*
 * Exposes two achievement container transforms and a scroll-view transform; holds no logic.
 */
using UnityEngine;

public class AchivementView : UIBaseView {

	public Transform personAchiveContainer;
	public Transform netAchiveContainer;

	public Transform scrollView2B;
	
}
