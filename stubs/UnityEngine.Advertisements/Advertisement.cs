// Stand-in for Unity Ads (UnityEngine.Advertisements): every placement is ready once initialized, a shown video plays to its end and reports Finished on the next frame of the player loop.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Set by a test: no placement is ready.
        /// </summary>
        public static bool NoFill;

        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized && !NoFill;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Schedule(0, () => showOptions.resultCallback(ShowResult.Finished));
        }
    }
}
