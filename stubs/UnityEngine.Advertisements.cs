// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: a shown ad is only logged. Every placement
// is ready and every ad is watched to the end, unless a test sets Ready or Result.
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
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: " + placementId);
            options.resultCallback(Result);
        }
    }
}
