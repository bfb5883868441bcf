// Stand-in for the Unity Ads asset 1.x (namespace UnityEngine.Advertisements): plain; Initialize makes it ready and Show finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause { get; set; }
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isSupported { get { return true; } }
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool isReady(string zoneId = null)
        {
            return isInitialized;
        }

        // The ad "plays" at once: the callback hears Finished.
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            UnityEngine.Debug.Log("Unity Ads: showing an ad" + (string.IsNullOrEmpty(zoneId) ? "" : " in zone " + zoneId));
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
