/*
 * On Start, starts analytics with an app key and channel, enables logging and reports a level
 * start.
 */
using UnityEngine;

    public class Example : MonoBehaviour
    {

        private void Start()
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
            Umeng.Analytics.SetLogEnabled(true);
            Umeng.GA.StartLevel("your level name");
        }
    }
