// Stand-in for the Umeng analytics SDK (own code, written from the game's calls): it only records the calls.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> Events = new List<string>();  // one entry a call: "Name arg arg"
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        protected static void Record(string name, params object[] args)
        {
            lock (Events) Events.Add(args.Length == 0 ? name : name + " " + string.Join(" ", args));
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey; ChannelId = channelId;
            Record("StartWithAppKeyAndChannelId", appKey, channelId);
        }
        public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value); }
        public static void onResume(string appKey, string channelId) { Record("onResume", appKey, channelId); }
        public static void onPause() { Record("onPause"); }
        public static void onKillProcess() { Record("onKillProcess"); }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level) { Record("StartLevel", level); }
    }
}
