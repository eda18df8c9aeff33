// Stand-in for Unity Ads. There is no ad network here: no ad is ever ready, and Show shows nothing,
// unless a test's own call to Ready readies one with the result it is to give.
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
        static ShowResult? readied;

        public static bool isShowing => false;
        public static bool isReady(string zone) => readied != null;

        /// <summary>Not Unity's API: for a test's own call only.</summary>
        public static void Ready(ShowResult result) => readied = result;

        public static void Show(string zone, ShowOptions options)
        {
            if (readied is ShowResult result)
            {
                readied = null;
                options.resultCallback?.Invoke(result);
            }
        }
    }
}
