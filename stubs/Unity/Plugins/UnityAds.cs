// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): an ad is always ready and is
// reported as watched to the end.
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
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad: " + placementId + " shown");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
