/*
 * Runs a Unity NGUI screen where the player picks a track and a location, buys locked tracks with
 * coins kept in PlayerPrefs, and swaps locked and location images for the current language. Start
 * reads each track's lock flag and routes each track tile's click to TrackBuy or TrackSelect, and
 * DragFinished does the same for whichever tile is centred. TrackBuy or TrackBuyButton stores the
 * chosen index in clickedTrackIndex and opens the confirm pop-up. TrackBuyPopUpBuy then reads that
 * index to charge coins and unlock the track. A lock flag of 1 means locked, and any other value,
 * including a missing key that reads as 0, means unlocked.
 */
using UnityEngine;

public class TrackAndLocationSelection : MonoBehaviour 
{	
	/// <summary>
	/// Prices by zero-based track index, which is also the track tile's child position in trackGrid
	/// and its object name.
	/// </summary>
	public int[] arrayTrackPrices;
	public string[] arrayLocationNames;

	/// <summary>
	/// Parallel to arrayTrackPrices: each index has an unlocked and a locked image, and alpha shows
	/// one and hides the other.
	/// </summary>
	public UITexture[] textutreTracks;
	public UITexture[] textutreTracksLocked;
	public UITexture[] textutreLocations;

	public UICenterOnChild trackGrid;
	public UICenterOnChild locationGrid;

	public UIButton buttonTrackBuy;
	public UIButton buttonTrackSelect;

	public UILabel labelCoins;
	public UILabel labelBuyPopUp;

	public UIPanel panelCommon;

	public UIPanel panelTrack;
	public UIPanel panelCentreBuyPopUp;
	public UIPanel panelInapp;

	public UIDraggablePanel panelDragCentre;

	string selectedCarColorName;
	int currentTrackIndex;
	/// <summary>
	/// Set by TrackBuy or TrackBuyButton and read later by TrackBuyPopUpBuy, so a buy must be
	/// opened before it is confirmed.
	/// </summary>
	int clickedTrackIndex;
	int currentLocationIndex;

	Localization loc;

	/// <summary>
	/// Each subscription is undone in OnDisable, so re-enabling the object does not attach the
	/// handlers twice.
	/// </summary>
	void OnEnable()
	{
		panelDragCentre.onDragFinished += DragFinished;
		CarSelection.SelectedCarColorListner += SelectedCarColor;
		LanguageSelection.onLanguageChangeEvent += TrackLockedImagesLocalization;
		LanguageSelection.onLanguageChangeEvent += LocationImagesLocalization;
	}

	void TrackLockedImagesLocalization ()
	{
		// Starts at 1, so the locked image at index 0 keeps whatever texture it was given;
		// resource names are one-based, e.g. i = 1 loads "track 2 LOCKED".
		for (int i = 1; i < textutreTracksLocked.Length; i++) {
			if(loc.currentLanguage == "Chinese")
				textutreTracksLocked[i].mainTexture = Resources.Load("TracksLockedImages/track " + (i + 1) + " LOCKED_Chinese") as Texture;
			else
				textutreTracksLocked[i].mainTexture = Resources.Load("TracksLockedImages/track " + (i + 1) + " LOCKED") as Texture;
				
		}
	}

	void LocationImagesLocalization ()
	{
		for (int i = 0; i < textutreLocations.Length; i++) {
			if(loc.currentLanguage == "Chinese")
				textutreLocations[i].mainTexture = Resources.Load("Select loaction/location " + (i + 1) + "_Chinese") as Texture;
			else
				textutreLocations[i].mainTexture = Resources.Load("Select loaction/location " + (i + 1)) as Texture;
		}
	}

	void Start ()
	{
		// loc must be assigned before the two localization calls below, because both read
		// loc.currentLanguage.
		loc = Localization.instance;

		TrackLockedImagesLocalization();
		LocationImagesLocalization();

		panelTrack.gameObject.SetActive(true);	// Dont remove this
		panelTrack.gameObject.SetActive(false);

		// The n0 format rounds to whole coins with group separators, e.g. 12345.6 shows as
		// "$12,346" under an English culture.
		labelCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());

		for (int i = 0; i < arrayTrackPrices.Length; i++) {
			// The key is one-based: index 0 reads "isTrack1Locked". Each UIButtonMessage then
			// calls TrackBuy or TrackSelect when its tile is clicked.
			if(GetPreference("isTrack" + (i + 1).ToString() + "Locked") == 1)
			{
				textutreTracks[i].alpha = 0;
				textutreTracksLocked[i].alpha = 1;
				
				trackGrid.gameObject.transform.GetChild(i).gameObject.GetComponent<UIButtonMessage>().functionName = "TrackBuy";
			}
			else
			{
				textutreTracks[i].alpha = 1;
				textutreTracksLocked[i].alpha = 0;
			
				trackGrid.gameObject.transform.GetChild(i).gameObject.GetComponent<UIButtonMessage>().functionName = "TrackSelect";
			}
		}

	}

	void OnDisable()
	{
		panelDragCentre.onDragFinished -= DragFinished;
		CarSelection.SelectedCarColorListner -= SelectedCarColor;
		LanguageSelection.onLanguageChangeEvent -= TrackLockedImagesLocalization;
		LanguageSelection.onLanguageChangeEvent -= LocationImagesLocalization;
	}

	void SelectedCarColor (string carName, string carColor) 
	{
	}


	void DragFinished () 
	{
		// Tile names must parse as integers; a non-numeric name makes int.Parse throw.
		currentTrackIndex = int.Parse(trackGrid.centeredObject.name);

			trackGrid.gameObject.transform.GetChild(currentTrackIndex).gameObject.GetComponent<UIButtonMessage>().functionName = "";

		// Shows only the Buy or the Select button for the centred track, and routes that tile's
		// click to match.
		if(GetPreference("isTrack" + (currentTrackIndex + 1).ToString() + "Locked") == 1)
			{
				buttonTrackSelect.gameObject.SetActive (false);
				buttonTrackBuy.gameObject.SetActive (true);

				trackGrid.gameObject.transform.GetChild(currentTrackIndex).gameObject.GetComponent<UIButtonMessage>().functionName = "TrackBuy";
			}
			else
			{
				buttonTrackBuy.gameObject.SetActive (false);
				buttonTrackSelect.gameObject.SetActive (true);

				trackGrid.gameObject.transform.GetChild(currentTrackIndex).gameObject.GetComponent<UIButtonMessage>().functionName = "TrackSelect";
			}
	}

	void Update ()
	{
	}

	void TrackBuy ()
	{
		FlurryAndChartBoost.LogFlurry("Click Track buy");

				panelCentreBuyPopUp.gameObject.SetActive (true);

				// Uses the tile that was actually tapped. TrackBuyButton instead uses the centred
				// tile.
				clickedTrackIndex = int.Parse(UICamera.lastHit.collider.gameObject.name);

				Debug.Log ("clickedTrackIndex = " + clickedTrackIndex);

		// Checks affordability without spending, e.g. 500 coins against a price of 800 gives -300
		// and shows the buy-coins message.
		if(GetVartualCurrencyAmount() - arrayTrackPrices[clickedTrackIndex] >= 0)
		{
				if(loc.currentLanguage == "Chinese")
					labelBuyPopUp.text = "你想买这个轨道\n价值 " + arrayTrackPrices[clickedTrackIndex] + " 硬币? ";
				else
					labelBuyPopUp.text = "Do you want to buy this Track\nworth " + arrayTrackPrices[clickedTrackIndex] + " coins? ";
		}
		else
		{
			if(loc.currentLanguage == "Chinese")
				labelBuyPopUp.text = "您没有足够的硬币。\n你想购买金币?";
			else
				labelBuyPopUp.text = "You do not have enough coins.\nDo you want to buy coins?";
		}
	}


	void TrackBuyButton ()
	{
		FlurryAndChartBoost.LogFlurry("Click Track buy");

		panelCentreBuyPopUp.gameObject.SetActive (true);
		
		clickedTrackIndex = int.Parse(trackGrid.centeredObject.name);

		Debug.Log ("clickedTrackIndex = " + clickedTrackIndex);
		
		if(GetVartualCurrencyAmount() - arrayTrackPrices[clickedTrackIndex] >= 0)
		{
			if(loc.currentLanguage == "Chinese")
				labelBuyPopUp.text = "你想买这个轨道\n价值 " + arrayTrackPrices[clickedTrackIndex] + " 硬币? ";
			else
				labelBuyPopUp.text = "Do you want to buy this Track\nworth " + arrayTrackPrices[clickedTrackIndex] + " coins? ";
		}
		else
		{
			if(loc.currentLanguage == "Chinese")
				labelBuyPopUp.text = "您没有足够的硬币。\n你想购买金币?";
			else
				labelBuyPopUp.text = "You do not have enough coins.\nDo you want to buy coins?";
		}
	}


	void TrackSelect ()
	{
		// currentTrackIndex follows the centred tile, while the saved choice is the tapped tile;
		// both are zero-based.
		currentTrackIndex = int.Parse(trackGrid.centeredObject.name);
				
		clickedTrackIndex = int.Parse (UICamera.lastHit.collider.gameObject.name);

				Debug.Log ("clickedTrackIndex " + clickedTrackIndex );

				SetPreference ("SelectedTrack", clickedTrackIndex);
	}


	void TrackSelectButton ()
	{
		clickedTrackIndex = int.Parse(trackGrid.centeredObject.name);
		Debug.Log ("clickedTrackIndex " + clickedTrackIndex );

		SetPreference ("SelectedTrack", clickedTrackIndex);
	}

	void LocationSelect ()
	{
		currentLocationIndex = int.Parse(locationGrid.centeredObject.name);

		Debug.Log ("Location = " + currentLocationIndex);

		// Saves the tapped location; LocationSelectButton saves the centred one instead.
		SetPreference ("SelectedBackground", int.Parse(UICamera.lastHit.collider.gameObject.name));
	}

	void LocationSelectButton ()
	{
		currentLocationIndex = int.Parse(locationGrid.centeredObject.name);

		SetPreference ("SelectedBackground", currentLocationIndex);
	}



	void TrackBuyPopUpCancel ()
	{
		FlurryAndChartBoost.LogFlurry("Click Track Buy Cancel");

		panelCentreBuyPopUp.gameObject.SetActive (false);
	}


	void TrackBuyPopUpBuy ()
	{
		// Rechecks the balance at confirm time, because coins may have changed since the pop-up
		// opened.
		if(GetVartualCurrencyAmount() - arrayTrackPrices[clickedTrackIndex] >= 0)
		{

			FlurryAndChartBoost.LogFlurry("Track " + (clickedTrackIndex + 1) + "Bought");

			DeductVartualCurrencyAmount(arrayTrackPrices[clickedTrackIndex]);

			// Writing 2 rather than 0 still counts as unlocked, since only 1 means locked.
			SetPreference("isTrack" + (clickedTrackIndex + 1).ToString() + "Locked", 2);
			panelCentreBuyPopUp.gameObject.SetActive (false);

			labelCoins.text = "$" + string.Format("{0:n0}", GetVartualCurrencyAmount());

			if(GetPreference("isTrack" + (clickedTrackIndex + 1).ToString() + "Locked") != 1)
			{
				textutreTracks[clickedTrackIndex].alpha = 1;
				textutreTracksLocked[clickedTrackIndex].alpha = 0;

				trackGrid.gameObject.transform.GetChild(clickedTrackIndex).gameObject.GetComponent<UIButtonMessage>().functionName = "TrackSelect";
			}

			// The centred track may differ from the tapped one, so the Buy and Select buttons are
			// refreshed from the centred track's own flag.
			currentTrackIndex = int.Parse(trackGrid.centeredObject.name);

			if(GetPreference("isTrack" + (currentTrackIndex + 1).ToString() + "Locked") != 1)
			{
				buttonTrackBuy.gameObject.SetActive (false);
				buttonTrackSelect.gameObject.SetActive (true);
			}

		}
		else
		{
			FlurryAndChartBoost.LogFlurry("InApps");

			panelCentreBuyPopUp.gameObject.SetActive (false);		
			panelTrack.gameObject.SetActive(false);	
			panelInapp.gameObject.SetActive(true);	
			panelCommon.gameObject.SetActive(true);

			// Records the in-app panel as current and panelTrack as previous, so UIHomeScreen
			// knows where the player came from.
			UIHomeScreen.panelCurrent = panelInapp;
			UIHomeScreen.panelPrevious = panelTrack;
		}
	}

	
	float GetVartualCurrencyAmount ()
	{
		// Seeds a missing balance with 0 so the first read returns 0 rather than depending on a
		// default.
		if (!PlayerPrefs.HasKey("VartualAmount")) {
			PlayerPrefs.SetFloat("VartualAmount", 0f);
		}
		return PlayerPrefs.GetFloat("VartualAmount");
	}

	bool DeductVartualCurrencyAmount (int amount)
	{
		// The int cast drops fractions, e.g. 1000.7 - 300 = 700.7 stores 700. A negative result
		// returns false and leaves the balance unchanged.
		amount = (int) (GetVartualCurrencyAmount() - amount);
		if (amount < 0) {
			return false;
		}
		PlayerPrefs.SetFloat ("VartualAmount", amount);
		return true;
	}

	int GetPreference (string key)
	{
		// A missing key is stored as 0 and returns 0, so a track with no saved flag counts as
		// unlocked.
		if (!PlayerPrefs.HasKey(key)) {
			SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}
	
	void SetPreference (string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}


}
