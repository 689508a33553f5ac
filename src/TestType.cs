/*
 * Only holds inspector references to a TypewriterEffect and a UILabel.
 */
using UnityEngine;

public class TestType : MonoBehaviour {
	public TypewriterEffect typeEffect;
	public UILabel label;
}
