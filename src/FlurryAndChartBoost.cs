/*
 * Static helpers that pass analytics events, with or without a string dictionary of parameters, to
 * FlurryAndroid, and interstitial requests to Chartboost's CBBinding.
 */
using System.Collections.Generic;
using Chartboost;

public static class FlurryAndChartBoost
{
	public static void LogFlurry(string eventName)
	{
		FlurryAndroid.logEvent (eventName, false);
	}


	public static void LogFlurry(string eventName, Dictionary<string,string> dict)
	{
		FlurryAndroid.logEvent (eventName, dict, false);
	}


	
	public static void showInterstitialChartBoost(string location)
	{
		CBBinding.showInterstitial (location);
	}

}
