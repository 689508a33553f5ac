/*
 * Persists across scene loads; on Start it forces a garbage collection and starts loading
 * MenuScene asynchronously, and Update clears loading once progress reaches 0.99.
 */
using UnityEngine;

public class SceneChange : MonoBehaviour {
	private bool loading = false;
	private AsyncOperation AO;
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		gotoMenuScene();
	}
	public void gotoMenuScene(){
		System.GC.Collect();
		AO = Application.LoadLevelAsync("MenuScene");
		loading = true;
	}
	void Update () {
		if(loading){
			if(AO!=null && AO.progress>= 0.99f){
				loading = false;
			}
		}
	}
}
