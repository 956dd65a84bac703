// Stand-in for the Applifier Impact video ad plug-in (ApplifierImpactMobile): an ad service is not
// rebuilt; it always has a campaign, and showing a video runs the set delegates in order
// (open, started, completed without skipping, close).
using UnityEngine;

public static class ApplifierImpactMobile
{
    public delegate void Handler();
    public delegate void VideoCompleted(string rewardItemKey, bool skipped);
    static Handler campaignsAvailable, close, open, campaignsFetchFailed, videoStarted;
    static VideoCompleted videoCompleted;

    public static void setCampaignsAvailableDelegate(Handler d) => campaignsAvailable = d;
    public static void setCloseDelegate(Handler d) => close = d;
    public static void setOpenDelegate(Handler d) => open = d;
    public static void setCampaignsFetchFailedDelegate(Handler d) => campaignsFetchFailed = d;
    public static void setVideoStartedDelegate(Handler d) => videoStarted = d;
    public static void setVideoCompletedDelegate(VideoCompleted d) => videoCompleted = d;
    public static bool canShowImpact() => true;
    public static bool canShowCampaigns() => true;

    public static void showImpact(string zoneId, string rewardItemKey)
    {
        Debug.Log($"Applifier: video {zoneId} shown for {rewardItemKey}");
        open?.Invoke();
        videoStarted?.Invoke();
        videoCompleted?.Invoke(rewardItemKey, false);
        close?.Invoke();
    }
}
