/*
 * Reports the app lifecycle to Umeng analytics: it resumes a session on start and on unpause,
 * pauses it when the app is paused, and ends the process session on quit.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {
    void Awake() {
        // Keeps this object alive across scene loads, so the pause and quit reports continue.
        DontDestroyOnLoad(this.transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    /// <summary>
    /// The engine passes whether the application is now paused.
    /// </summary>
    void OnApplicationPause(bool isPause) {
        if (isPause) {
            Umeng.Analytics.onPause();
        }else{
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
    }

    void OnApplicationQuit() {
        Umeng.Analytics.onKillProcess();
    }
}
