using UnityEngine;

namespace QualatraWeb
{
    public static class KCNetwork
    {
        // Whether the device can reach the internet.
        public static bool KCOnline()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
