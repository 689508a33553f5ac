/*
 * Shows an on-screen frame rate, and only in the Windows editor. Each frame adds
 * timeScale/deltaTime to a sum; when updateInterval runs out, the mean is printed with two
 * decimals, red under 30 and green otherwise, and the counters restart.
 */
using UnityEngine;

public class FpsTextFieldShow : MonoBehaviour {

	public float fps = 0f;
	public string format;
	float accum = 0;
	int frames = 0;
	float timeleft= 0;
	public float updateInterval = 0.5f;
	
	public tk2dTextMesh textFps = null;
	
	void Awake()
	{
		Application.targetFrameRate = 60;
		
		timeleft = updateInterval;  
			if(Application.platform != RuntimePlatform.WindowsEditor)
				gameObject.SetActive(false);
	}
	
	void Update()
					{	
		// A paused frame (timeScale 0) has no rate to add.
		if (Time.deltaTime == 0) return;
		timeleft -= Time.deltaTime;  
		// At timeScale 1 and 60 frames per second over 0.5 s, 30 frames add 60 each: 1800 / 30 =
		// 60.
		accum += Time.timeScale/Time.deltaTime;  
		++frames;  
	              
		if( timeleft <= 0.0 )  
		{  
			fps = accum/frames;  
			format = System.String.Format("{0:F2}",fps);
			
			if(fps<30){
				textFps.color = new Color(1.0f,0.0f,0.0f,1.0f);
			}else{
				textFps.color = new Color(0.0f,1.0f,0.0f,1.0f);
			}

			textFps.text = format;
			textFps.Commit();
			timeleft = updateInterval;
			accum = 0.0f;  
			frames = 0;  
	    }
	}
	
}
