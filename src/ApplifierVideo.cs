/*
 * Lets the player watch an ApplifierImpactMobile video ad in exchange for coins. Awake registers
 * this component's handlers for the SDK's ad events. Start, and later the campaigns-available
 * callback, control whether the home and in-app video-ad buttons are shown. VideoAds requests an
 * ad for zoneId and itemKey. When a video finishes unskipped with the matching reward key, 800
 * coins are added to the "VartualAmount" PlayerPrefs float, both coin labels are refreshed and the
 * buttons are hidden.
 */
using UnityEngine;

public class ApplifierVideo : MonoBehaviour {

	// Show Video Ad Coins
	private int videoAdPrize = 800;
	public UILabel labelInAppCoins;
	public UILabel labelCarCoins;
	public UIImageButton buttonVideoAdsHome;
	public UIImageButton buttonVideoAdsInApp;
	private bool VideoAdButton;

	// Applifire Video Ad
	private string zoneId="YOUR_ZONE_ID";
	private string itemKey="main_menu";
	private bool _campaignsAvailable;

	/// <summary>
	/// Handlers are registered in Awake, before any Start runs, so no SDK event raised from then on
	/// is missed.
	/// </summary>
	void Awake()
	{
		// Applifire Video Ad	
		ApplifierImpactMobile.setCampaignsAvailableDelegate(ApplifierImpactCampaignsAvailable);
		ApplifierImpactMobile.setCloseDelegate(ApplifierImpactClose);
		ApplifierImpactMobile.setOpenDelegate(ApplifierImpactOpen);
		ApplifierImpactMobile.setCampaignsFetchFailedDelegate(ApplifierImpactCampaignsFetchFailed);
		ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
		ApplifierImpactMobile.setVideoStartedDelegate(ApplifierImpactVideoStarted);
	}

	// Use this for initialization
	void Start () {

		// Video Ad
		if(ApplifierImpactMobile.canShowImpact()&&ApplifierImpactMobile.canShowCampaigns())
		{
			buttonVideoAdsHome.gameObject.SetActive(true);
			buttonVideoAdsInApp.gameObject.SetActive(true);
		}
		else
		{
			buttonVideoAdsHome.gameObject.SetActive(false);
			buttonVideoAdsInApp.gameObject.SetActive(false);
		}
	}

	// Applifire Impact Ad
	public void ApplifierImpactCampaignsAvailable()
	{
		Debug.Log("IMPACT: CAMPAIGNS READY!");
		_campaignsAvailable=true;
		buttonVideoAdsHome.gameObject.SetActive(true);
		buttonVideoAdsInApp.gameObject.SetActive(true);
	}

	public void ApplifierImpactCampaignsFetchFailed()
	{
		Debug.Log("IMPACT: CAMPAIGNS FETCH FAILED!");
	}

	public void ApplifierImpactOpen()
	{
		Debug.Log("IMPACT: OPEN!");
	}
	
	public void ApplifierImpactClose()
	{
		Debug.Log("IMPACT: CLOSE!");
	}
	
	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped)
	{
		Debug.Log("IMPACT: VIDEO COMPLETE : "+rewardItemKey+ " - "+skipped);

		// The reward is given only when the key matches itemKey and the video was not skipped; a
		// skipped video or another key gets only the log line.
		if(rewardItemKey == itemKey && !skipped)
		{
			VideoAdButton = true;
			AddCoinsInAccount();
			// "{0:n0}" groups thousands and drops decimals, so a balance of 1234.0 shows as
			// "$1,234" (the separator depends on the current culture).
			labelInAppCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());
			labelCarCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());
			buttonVideoAdsHome.gameObject.SetActive(false);
			buttonVideoAdsInApp.gameObject.SetActive(false);
		}
	}

	public void ApplifierImpactVideoStarted()
	{
		Debug.Log("IMPACT: VIDEO STARTED!");
	}

	/// <summary>
	/// Reads the stored balance, adds videoAdPrize, and writes the sum back, so 400 coins become
	/// 1200.
	/// </summary>
	private void AddCoinsInAccount()
	{
		float fCurrentVartualAmount = GetVartualCurrencyAmount();
		float fNewVartualAmount = fCurrentVartualAmount+videoAdPrize;
		
		PlayerPrefs.SetFloat("VartualAmount", fNewVartualAmount);
	}
	
	/// <summary>
	/// A missing key is first stored as 0, so every caller gets a number and the key exists from
	/// then on.
	/// </summary>
	private float GetVartualCurrencyAmount()
	{
		if(!PlayerPrefs.HasKey("VartualAmount"))
		{
			PlayerPrefs.SetFloat("VartualAmount", 0.0f);
		}
		
		return PlayerPrefs.GetFloat("VartualAmount");
	}
	
	private void VideoAds()
	{
			ApplifierImpactMobile.showImpact(zoneId, itemKey);
			Debug.Log("VideoAds");
	}
}
