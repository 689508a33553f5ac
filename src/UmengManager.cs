using UnityEngine;

public class UmengManager : MonoBehaviour {
    bool isPause = true;

    void Awake() {
        DontDestroyOnLoad(this.transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    /// <summary>
    /// Calls alternate: the first reports a pause, the next a resume, and so on, since Awake
    /// already reported a resume.
    /// </summary>
    void OnApplicationPause() {
        if (isPause) {
            Umeng.Analytics.onPause();
        }else{
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }

        isPause = !isPause;
    }

    void OnApplicationQuit() {
        Umeng.Analytics.onKillProcess();
    }
}
