using UnityEngine;

public static class tk2dUITime
{
	private static double lastRealTime = 0;
	private static float _deltaTime = 1.0f / 60.0f;
			
	public static float deltaTime { get { return _deltaTime; } }
			
	public static void Init() 
	{
		lastRealTime = Time.realtimeSinceStartup;
		// Starts from Unity's largest allowed step until the first Update measures a real one.
		_deltaTime = Time.maximumDeltaTime;
	}

	/// <summary>
	/// Calculates delta time independent of the Unity Time.timeScale
	/// Should be called once per frame, at the beginning of the frame
	/// Can use this as all UI tk2dUITime.deltaTime in all gestures and widgets
	/// </summary>
	public static void Update()
	{
		float rt = Time.realtimeSinceStartup;
	
		if (Time.timeScale < 0.001f)
		{
			// Unfortunately, gestures rely on dt, which is invalid if realtimeSinceStartup isn't being updated
			// This is an approximation, not exact value
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(rt - lastRealTime));
		}
		else {
	    	// Dividing by timeScale restores real time, e.g. 0.008 s at scale 0.5 gives 0.016 s.
	    	_deltaTime = Time.deltaTime / Time.timeScale;	
		}
		
		// Always stored, so the paused branch measures only the latest frame.
		lastRealTime = rt;
	}	
}
