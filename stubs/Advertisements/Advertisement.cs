// Stand-in for the rewarded-video SDK (UnityEngine.Advertisements): no ad is shown. A video is ready once
// the SDK is initialized; Show prints and reports Finished (a test may make it report Skipped).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static ShowResult s_Result = ShowResult.Finished;
        private static bool s_Initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            Console.WriteLine("Advertisement.Initialize " + gameId + " " + testMode);
            s_Initialized = true;
        }

        public static bool IsReady()
        {
            return s_Initialized;
        }

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("Advertisement.Show " + s_Result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(s_Result);
            }
        }
    }
}
