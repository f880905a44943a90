// Stand-in for Unity Ads (UnityEngine.Advertisements): a video plays to its end at once and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum PlacementState
    {
        Ready,
        NotAvailable,
        Disabled,
        Waiting,
        NoFill
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    /// <summary>Options of one show.</summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Every placement is NotAvailable before Initialize and Ready after it.</summary>
    public static class Advertisement
    {
        private static ShowResult? nextResult;
        private static PlacementState? forcedState;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Advertisement.Initialize " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return forcedState ?? (isInitialized ? PlacementState.Ready : PlacementState.NotAvailable);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult ?? ShowResult.Finished;
            nextResult = null;
            Debug.Log("Advertisement.Show " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }

        /// <summary>Stand-in switch for tests: the result of the next Show.</summary>
        public static void SetNextShowResult(ShowResult result)
        {
            nextResult = result;
        }

        /// <summary>Stand-in switch for tests: the state every placement reports (null: as above).</summary>
        public static void SetPlacementState(PlacementState? state)
        {
            forcedState = state;
        }
    }
}
