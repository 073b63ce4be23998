// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements); no ad network here, a shown video is reported through EngineHost.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ms_isInitialized = false;
        static bool ms_ready = true;
        static ShowResult ms_result = ShowResult.Finished;

        // The stand-in runs on every platform.
        public static bool isSupported { get { return true; } }

        // A video ends before Show returns.
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode)
        {
            ms_isInitialized = true;
        }

        // A video is ready once the SDK is initialized, unless a test said otherwise.
        public static bool IsReady()
        {
            return ms_isInitialized && ms_ready;
        }

        // The caller asks IsReady first and passes a result callback.
        public static void Show(string zoneId, ShowOptions options)
        {
            EngineHost.Print("ad", "rewarded video shown (unity): " + ms_result.ToString().ToLowerInvariant());
            options.resultCallback(ms_result);
        }

        // For tests only: make Unity Ads not ready (so the AdColony fallback runs) or ready again.
        public static void SetReadyForTest(bool ready)
        {
            ms_ready = ready;
        }

        // For tests only: how the next videos end (Finished by default, Skipped to watch a skip).
        public static void SetResultForTest(ShowResult result)
        {
            ms_result = result;
        }
    }
}
