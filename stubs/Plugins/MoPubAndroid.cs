// Stand-in for the MoPub banner ad plug-in (MoPubAndroid): an ad service is not rebuilt; it logs
// what it is asked and keeps the banner's state for the host to show.
using UnityEngine;

public static class MoPubAndroid
{
    /// <summary>The banner's ad unit, or null when there is none.</summary>
    public static string Banner { get; private set; }
    public static bool BannerHidden { get; private set; }

    public static void createBanner(string adUnitId, MoPubAdPlacement placement)
    {
        Banner = adUnitId;
        BannerHidden = false;
        Debug.Log($"MoPub: banner {adUnitId} created at {placement}");
    }

    public static void hideBanner(bool hide)
    {
        BannerHidden = hide;
        Debug.Log($"MoPub: banner {(hide ? "hidden" : "shown")}");
    }

    public static void destroyBanner()
    {
        Banner = null;
        Debug.Log("MoPub: banner destroyed");
    }
}
