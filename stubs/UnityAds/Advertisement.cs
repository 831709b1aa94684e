// Stand-in for the Unity Ads video network: no video is played. Show reports its result at once:
// finished for a zone when the device is online, failed otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string zoneId, ShowOptions options)
        {
            bool online = Application.internetReachability != NetworkReachability.NotReachable;
            options.resultCallback(online && !string.IsNullOrEmpty(zoneId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
