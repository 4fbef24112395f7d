// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad is shown. Ready once initialized;
// Show reports its result to the callback at once: Finished (watched to the end) unless a test sets
// Advertisement.result to another one.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady() => initialized;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + (placementId ?? "default"));
            showOptions?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            initialized = false;
            result = ShowResult.Finished;
        }
    }
}
