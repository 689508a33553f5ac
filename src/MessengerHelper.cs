using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour {

	void Awake()
	{
		// Survives scene loads, so Messenger is cleaned up only when this object is disabled or
		// destroyed.
		DontDestroyOnLoad (gameObject);
	}	

    // Clean up possible the static instance.
    public void OnDisable() {
        Messenger.Cleanup();
    }
	
}
