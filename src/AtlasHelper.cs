/*
 * Loads the main NGUI atlas from Resources and points its replacement at the HD atlas when
 * DisplayMetrics.ScreenSize exceeds 4.9 or when running in the macOS editor, and at the SD atlas
 * otherwise. ClearAtlas removes that replacement, except in the macOS editor, and needs SetAtlas
 * to have run first.
 */
using UnityEngine;

public class AtlasHelper
{
	public static UIAtlas mainAtlas;

	/// <summary>
	/// 判断当前游戏加载什么样的Atlas(所以在游戏过程中不能切换Atlas)
	/// </summary>
	public static void SetAtlas()
	{
		mainAtlas = (Resources.Load("Main") as GameObject).GetComponent<UIAtlas>();

		if (DisplayMetrics.ScreenSize > 4.9f || Application.platform == RuntimePlatform.OSXEditor)
		{
			mainAtlas.replacement = (Resources.Load("HD") as GameObject).GetComponent<UIAtlas>();
		}
		else
		{
			mainAtlas.replacement = (Resources.Load("SD") as GameObject).GetComponent<UIAtlas>();
		}
	}

	public static void ClearAtlas()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;

		mainAtlas.replacement = null;
	}
}
