/*
 * Holds three animation curves set in the Inspector, and exposes through the static Instance
 * property the last instance whose Awake has run; until then Instance is null.
 */
using UnityEngine;

public class AnimCurveHelper : MonoBehaviour
{
	private static AnimCurveHelper _instance;
	public AnimationCurve animCurve1;  //150z的物体缩放到20像素（DOTween封装）
	public AnimationCurve animCurve2;  //20像素的物体缩放到150z（DOTween封装）
	public AnimationCurve animCurve3;  //以20像素为半径左右抖动（DOTween封装）

	public static AnimCurveHelper Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}
}
