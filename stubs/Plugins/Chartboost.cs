// Stand-in for the Chartboost interstitial ad plug-in (Chartboost.CBBinding): an ad service is not
// rebuilt; it logs what it is asked and shows nothing.
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void cacheInterstitial(string location) => Debug.Log($"Chartboost: interstitial cached for {location}");
        public static void showInterstitial(string location) => Debug.Log($"Chartboost: interstitial shown for {location}");
        public static void showMoreApps() => Debug.Log("Chartboost: more apps shown");
    }
}
