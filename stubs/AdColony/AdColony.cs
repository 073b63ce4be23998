// Stand-in for the AdColony SDK; no ad network here, a shown video is reported through EngineHost.
using System.Collections.Generic;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_shown);

    // Called after a video ends; true when it was shown.
    public static VideoFinishedDelegate OnVideoFinished;

    static readonly List<string> ms_zones = new List<string>();
    static bool ms_available = true;

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        ms_zones.Clear();
        ms_zones.AddRange(zoneIds);
    }

    // A configured zone has a video, unless a test said otherwise.
    public static bool IsVideoAvailable(string zoneId)
    {
        return ms_available && ms_zones.Contains(zoneId);
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (false == IsVideoAvailable(zoneId))
            return false;

        UnityEngine.EngineHost.Print("ad", "rewarded video shown (adcolony): finished");
        if (null != OnVideoFinished)
            OnVideoFinished(true);
        return true;
    }

    // For tests only: make the zones have no video (or have one again).
    public static void SetVideoAvailableForTest(bool available)
    {
        ms_available = available;
    }
}
