/*
 * Sells coin packs and ad removal through Google Play billing and reports results on UI widgets.
 * Awake initializes billing and queries the product inventory. Button handlers record the pending
 * purchase in selectedPurchase and selectedPack before requesting it. The billing callbacks,
 * subscribed in OnEnable and removed in OnDisable, read that state to credit coins or remove ads.
 * The coin balance and the ad-removal flag persist in PlayerPrefs, and Start reads both to set up
 * the coin label and the ad-removal controls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// purchase script
public enum FlurryAdPlacement
{
    BannerTop = 0x01,
    BannerBottom = 0x00,
    FullScreen = 0x02
}
public enum MoPubAdPlacement
{
    /// <summary>
    /// Later members count up from 0, so BottomRight is 6.
    /// </summary>
    TopLeft = 0x00,
    TopCenter,
    TopRight,
    Centered,
    BottomLeft,
    BottomCenter,
    BottomRight
}
public class PurchaseScript : MonoBehaviour
{
    public delegate void RemoveAdsDelegate();

    /// <summary>
    /// RemoveAds raises this after saving the ad-removal flag; it is static, so listeners need no
    /// reference to this component.
    /// </summary>
    public static event RemoveAdsDelegate RemoveAdsListner;

    private bool isWaiting = false, isLoading = false, showMessageWindow = false;
    public GUISkin Skin;
    private string loadingStyle = "Loading";
    /// <summary>
    /// Set to "COINS" or "ADS" before each request; the result handlers treat anything other than
    /// "COINS" as ad removal.
    /// </summary>
    string selectedPurchase;
    /// <summary>
    /// selectedPack holds the coin count of the pending pack, which is added to the balance on
    /// success.
    /// </summary>
    private int addHeight = 0, selectedPack = 0;
    private string message = string.Empty;
    /// <summary>
    /// Coin amounts granted by each pack, passed to OnPurchaseButtonClick as the pack size.
    /// </summary>
    private int BRONZE = 4000, SILVER = 8000, GOLD = 12000;
    private bool showRemoveAdButton = true;
    public UISprite spriteAdRemoval;
    public UIButton buttonAdRemoval;
    public UILabel labelCoins;
    public UILabel labelWait;
    public UITexture textureConnectingAppStore;
    public UITexture textureMessageAppStore;

    private string AndroidInAppKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    void Awake()
    {
        string[] productIds = { "com.tallevio.bronzepack", "com.tallevio.silverpack", "com.tallevio.goldpack", "com.tallevio.removeads"};

        // Billing is initialized with the license key before the inventory query is made.
        GoogleIAB.init(AndroidInAppKey);
        GoogleIAB.queryInventory(productIds);
    }

    void OnEnable()
    {
		// The static billing events are handled only while this component is enabled; OnDisable
		// removes the same handlers.
		GoogleIABEventListener.StopLoadingListner += StopLoadingListner;
        GoogleIABEventListener.PurchaseCancelListner += PurchaseCancelListner;
    }
    void OnDisable()
    {
		GoogleIABEventListener.StopLoadingListner -= StopLoadingListner;
        GoogleIABEventListener.PurchaseCancelListner -= PurchaseCancelListner;
    }

    /// <summary>
    /// A cancelled purchase hides the connecting overlay without showing a result message.
    /// </summary>
    void PurchaseCancelListner()
    {
		textureConnectingAppStore.gameObject.SetActive (false);
        isWaiting = false;
        showMessageWindow = false;
    }
    /// <summary>
    /// On success this credits coins or removes ads, depending on selectedPurchase, and logs the
    /// purchase type to Flurry; in every case the result message is shown. For example, GoldPack
    /// sets selectedPack to 12000, giving the message "12000 coins have been added" and the Flurry
    /// type "12000 Coins".
    /// </summary>
    void StopLoadingListner(string returnMessage, bool successFlag)
    {
		textureConnectingAppStore.gameObject.SetActive (false);
        message = returnMessage;
        isWaiting = false;
        if (successFlag)
        {
            Dictionary<string, string> diFlurry = new Dictionary<string, string>();
            
            if (selectedPurchase == "COINS")
            {
                message = selectedPack + " coins have been\nadded to your account.";
                AddCoinsInAccount();
                StartCoroutine(InAppResult(message));
                diFlurry.Add("Type", selectedPack + " Coins");
            }
            else
            {
                message = "In-App ads have been removed\nfrom the game.";
                StartCoroutine(InAppResult(message));
                diFlurry.Add("Type", "Ads");
                RemoveAds();
            }
            FlurryAndroid.logEvent("InApp Purchased", diFlurry, false);
        }
        StartCoroutine(InAppResult(message));
        showMessageWindow = true;
    }

    // Use this for initialization
    void Start()
    {
        // GetPreference writes 0 for a missing key, so on a first run the ad-removal controls are
        // shown.
        if (GetPreference("IsAdsRemoved") == 1)
        {
            showRemoveAdButton = false;
            spriteAdRemoval.gameObject.SetActive(false);
            buttonAdRemoval.gameObject.SetActive(false);
        }
        else
        {
            spriteAdRemoval.gameObject.SetActive(true);
            buttonAdRemoval.gameObject.SetActive(true);
        }
        // The "{0:n0}" format drops decimals and adds the current culture's group separators, so
        // 12000 becomes "12,000" in an English culture.
        labelCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());
		textureMessageAppStore.gameObject.SetActive (false);
		textureConnectingAppStore.gameObject.SetActive (false);
    }
    /// <summary>
    /// Each pack button passes its coin amount and product ID on to OnPurchaseButtonClick.
    /// </summary>
    void BronzePack()
    {
        OnPurchaseButtonClick(BRONZE, "com.tallevio.bronzepack.2");
    }
    void SilverPack()
    {
        OnPurchaseButtonClick(SILVER, "com.tallevio.silverpack.2");
    }
    void GoldPack()
    {
        OnPurchaseButtonClick(GOLD, "com.tallevio.goldpack.2");
    }
    void AdRemoval()
    {
        OnRemoveAdsButtonClick();
    }
    void RestorePurchases()
    {
        OnRestoreButtonClick();
    }
    void MoreGames()
    {
        Chartboost.CBBinding.showMoreApps();
    }
    void OnRestoreButtonClick()
    {


    }
    /// <summary>
    /// The pending purchase is marked as ad removal, so the result handler takes the branch that
    /// does not add coins.
    /// </summary>
    void OnRemoveAdsButtonClick()
    {
        labelWait.gameObject.SetActive(true);
        selectedPurchase = "ADS";
        GoogleIAB.purchaseProduct("com.tallevio.removeads.1");

    }
    void OnPurchaseButtonClick(int s, string productid)
    {
		textureConnectingAppStore.gameObject.SetActive (true);
        selectedPurchase = "COINS";
        // The pack size is recorded before the request because the result handler reads it to
        // credit coins.
        selectedPack = s;
        GoogleIAB.purchaseProduct(productid);
        GoogleIAB.consumeProduct(productid);
    }

    /// <summary>
    /// This public variant has the same outcome as StopLoadingListner plus debug logging, but it
    /// leaves the connecting overlay as it is.
    /// </summary>
    public void StopLoading(string returnMessage, bool successFlag)
    {
        Debug.Log("StopLoading Purchase Script");
        message = returnMessage;
        isWaiting = false;
        Debug.Log("successFlag = " + successFlag);
        Debug.Log("selectedPurchase = " + selectedPurchase);
        if (successFlag)
        {
            Debug.Log("In Flag");
            Dictionary<string, string> diFlurry = new Dictionary<string, string>();
            if (selectedPurchase == "COINS")
            {
                Debug.Log("In Selected Purchase");
                message = selectedPack + " coins have been\nadded to your account.";
                AddCoinsInAccount();
                StartCoroutine(InAppResult(message));
                diFlurry.Add("Type", selectedPack + " Coins");
            }
            else
            {
                message = "In-App ads have been removed\nfrom the game.";
                StartCoroutine(InAppResult(message));
                diFlurry.Add("Type", "Ads");
                RemoveAds();
            }
            FlurryAndroid.logEvent("InApp Purchased", diFlurry, false);
        }
        StartCoroutine(InAppResult(message));
        showMessageWindow = true;
    }

	/// <summary>
	/// Shows the message for 2.5 seconds of scaled game time, then hides it and restores the
	/// default wait text.
	/// </summary>
	IEnumerator InAppResult(string message)
	{
        labelWait.text = message;
		labelWait.gameObject.SetActive (true);
		textureMessageAppStore.gameObject.SetActive (true);
        yield return new WaitForSeconds(2.5f);
		textureMessageAppStore.gameObject.SetActive (false);
		labelWait.gameObject.SetActive (false);
        labelWait.text = "Please Wait ...";
	}
    /// <summary>
    /// Clears the waiting state and shows whichever message is currently stored.
    /// </summary>
    public void PurchaseCancelled()
    {
        isWaiting = false;
        showMessageWindow = false;
        StartCoroutine(InAppResult(message));
    }
    
    void RemoveAds()
    {
        // The flag is saved first so that Start hides the controls on later runs; they are then
        // hidden now and any listeners are notified.
        SetPreference("IsAdsRemoved", 1);
        showRemoveAdButton = false;
        spriteAdRemoval.gameObject.SetActive(false);
        buttonAdRemoval.gameObject.SetActive(false);
        if (RemoveAdsListner != null)
            RemoveAdsListner();
    }
    void AddCoinsInAccount()
    {
        // The balance is stored as a float; for example, a stored 4000 plus an 8000 pack saves
        // 12000, and the label then shows "$12,000".
        float inAppAmount = GetVartualCurrencyAmount() + (float)selectedPack;
        PlayerPrefs.SetFloat("VartualAmount", inAppAmount);
        labelCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());
    }
    float GetVartualCurrencyAmount()
    {
        // The key is created at 0 on first read, so later reads and additions start from zero.
        if (!PlayerPrefs.HasKey("VartualAmount"))
        {
            PlayerPrefs.SetFloat("VartualAmount", 0f);
        }
        return PlayerPrefs.GetFloat("VartualAmount");
    }

    int GetPreference(string key)
    {
        // A missing key is written as 0 before it is read, so callers get a stored value.
        if (!PlayerPrefs.HasKey(key))
        {
            SetPreference(key, 0);
        }
        return PlayerPrefs.GetInt(key);
    }
    void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
}
