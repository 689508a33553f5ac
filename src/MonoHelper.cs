/*
 * Provides one MonoHelper component that exposes device and platform info and fires updateSignal
 * once per frame, so code outside components can hook into Unity's Update loop. The instance is
 * whichever MonoHelper wakes first, or one created on demand under the scene object named "Root".
 */
using UnityEngine;

public class MonoHelper : BaseBehaviour {
    private static MonoHelper _instance;
    Signal _updateSignal = new Signal();

    public Signal updateSignal
    {
        get { return _updateSignal; }
    }

    public string DeviceName {
        get { return SystemInfo.deviceName; }
    }

    public string DeviceMem
    {
        get { return SystemInfo.systemMemorySize.ToString(); }
    }
    public string DeviceModel
    {
        get { return SystemInfo.deviceModel; }
    }
    public string DeviceGPU
    {
        get { return SystemInfo.graphicsDeviceName; }
    }

    public RuntimePlatform PlatForm { get { return Application.platform; } }

    /// <summary>
    /// Only Android and iPhone players map to "Android" and "ios"; every other platform, editors
    /// included, gives "others".
    /// </summary>
    public string PlatFormStr
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return "others";
            }
        }
    }

    public static MonoHelper instance {
        get {
            // Needs a GameObject named "Root" in the scene, since its transform is read without a
            // check.
            if (_instance == null) {
                GameObject go = new GameObject ("MonoHelper");
                go.transform.parent = GameObject.Find ("Root").transform;
                _instance = go.AddComponent<MonoHelper> ();
            }
            return _instance;
        }
    }

    /// <summary>
    /// A later MonoHelper does not replace an existing instance; only the first keeps the static
    /// reference.
    /// </summary>
    void Awake() {	
        if (_instance == null) {
            _instance = this;
        }
    }	

    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        _updateSignal.Emit();
	}
}
