/*
 * Advances a 2D Toolkit sprite animation by tk2dUITime.deltaTime, which stays independent of
 * Time.timeScale.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
	public override void LateUpdate() { UpdateAnimation(tk2dUITime.deltaTime); }
}
