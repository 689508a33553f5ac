/*
 * Shows a short-lived tip text through a single UITip instance created on first use.
 */
using UnityEngine;

public static class GUIUtil
{
    private static GameObject _guiText;
    private static GameObject _guiPopup;

	public static void ShowText (string text, float time = 2, float size = 1)
	{
		// Created once under the object tagged "Tips"; size only counts on this first call.
		if (_guiText == null) {
			_guiText = Instance.Init ("UITip", "tip", GameObject.FindGameObjectWithTag ("Tips").transform);
			_guiText.transform.localPosition = new Vector3 (0, -528, 0);
			_guiText.transform.localScale = Vector3.one * size;
		}
		_guiText.GetComponent<UITips> ().displayText (text, time);
	}

    private static GameObject _gameGuideTip;
		
	public static void HideAllTip ()
	{
	}
	
}
