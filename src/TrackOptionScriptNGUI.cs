/*
 * Runs the track gallery in immediate-mode GUI. Start picks the iPhone art when the screen is 480
 * wide and the iPad art otherwise, lays out the arrows and restores the saved track. The two Draw
 * methods then show the current image fading in with a buy or select button, or one of two popups.
 * Lock state lives in PlayerPrefs keys "isTrack" plus the one-based track number plus "Locked": 1
 * is locked, 2 is bought, and a missing key reads 0. SelectTrack either opens a popup or saves
 * SelectedTrack and loads BackgroundOptionsScene; buying takes the price from the float balance
 * "VartualAmount" and swaps in the unlocked art.
 */
using UnityEngine;

[System.Serializable]
public class TrackOptionScriptNGUI : MonoBehaviour {
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	/// <summary>
	/// Extra gap lifted off the bottom of the layout: 50 at widths 480, 960 and 1136, else 90.
	/// </summary>
	private float addHeight;
	public BaseGUIScriptNGUI baseGUIScript;
	
	public Texture2D[] gallery_iPhone;
	public Texture2D[] gallery_iPhoneUnlock;
	public Texture2D[] gallery_iPadUnlock;
	public Texture2D[] gallery_iPad;
	
	public Texture2D Track_iPad;
	public Texture2D Track_iPhone;
	private Texture2D Track;
	/// <summary>
	/// Device arrays chosen in Start; bought entries of gallery are swapped for art from
	/// gallery_Unlock, which is read one index behind the gallery.
	/// </summary>
	private Texture2D[] gallery;
	private Texture2D[] gallery_Unlock;
	
	/// <summary>
	/// Zero-based; the lock keys use selectedIndex + 1.
	/// </summary>
	public int selectedIndex=0;
	public bool isLoading= true;
	
	public Texture2D previous_iPad;
	public Texture2D previous_iPhone;
	
	public Texture2D next_iPad;
	public Texture2D next_iPhone;
	
	/// <summary>
	/// Opacity of the current image: Update adds 0.1 a frame, so it reaches full in about ten
	/// frames after each arrow press sets it back to 0.
	/// </summary>
	private float alpha = 0;
	
	public Texture2D bg_iPad;
	public Texture2D bg_iPhone;
	private Rect windowRect = new Rect(0, 0, Screen.width, Screen.height);
	
	
	public bool isBuyTrackClicked = false;
	
	private Texture2D popupTexture;
	public Texture2D popupTexture_iPhone;
	public Texture2D popupTexture_iPad;
	/// <summary>
	/// Shrinks the iPad layout: 1.25 at widths 960 and 1136, else 1.
	/// </summary>
	private float sizeFactor = 1;
	private string font_iPad = "PopUp_Ipad";
    private string font_iPhone = "PopUp_Iphone";
    private string font_heading;
  
	private Texture2D btnOk;
	private Texture2D btnBuyNow;
	private Texture2D btnCancel;
	
	private Texture2D bg;
	private Texture2D Previous;
	
	public Texture2D btnOk_iPad;
	public Texture2D btnBuyNow_iPad;
	public Texture2D btnCancel_iPad;
	
	public Texture2D btnOk_iPhone;
	public Texture2D btnBuyNow_iPhone;
	public Texture2D btnCancel_iPhone;
	
	public GUISkin Skin;
	
	
	/// <summary>
	/// Price list read at selectedIndex - 1, so amount[0] is the price of the second track.
	/// </summary>
	public int[] amount;
	public bool isBuySuccessful=false;
	public bool isOutOfCoin = false;
	
	
	public Texture2D selectedTexture;
	public Color colPreviousGUIColor;
	
	public int RightArrowX;
	public int LeftArrowX;
	public UICenterOnChild trackGrid;
	
	
	
	public void Start()
	{
		baseGUIScript = (BaseGUIScriptNGUI)GameObject.Find("UIGameObject").GetComponent("BaseGUIScriptNGUI");
		
		selectedIndex = 0;
		

		if (Screen.width == 480)
		{
			
			addHeight = 50;
			gallery = gallery_iPhone;
			
			
			btnOk = btnOk_iPhone;
			btnBuyNow = btnBuyNow_iPhone;
			btnCancel = btnCancel_iPhone;
			
			gallery_Unlock = gallery_iPhoneUnlock;
			
			popupTexture = popupTexture_iPhone;
			font_heading = font_iPhone;
			Track = Track_iPhone;
			
			bg = bg_iPhone;
			Previous = previous_iPhone;
		}
		
		else
		{
			
			if(Screen.width == 960 || Screen.width == 1136)
				addHeight=50;
			else 
				addHeight = 90;
			
			btnOk = btnOk_iPad;
			btnBuyNow = btnBuyNow_iPad;
			btnCancel = btnCancel_iPad;
			gallery = gallery_iPad;
			gallery_Unlock = gallery_iPadUnlock;
			
			
			popupTexture = popupTexture_iPad;
			font_heading = font_iPad;
			Track = Track_iPad;
			
			bg = bg_iPad;
			Previous = previous_iPad;
		}
		// Runs after the device arrays are picked, since it writes into gallery.
		UpdateGallery();
		
		if(Screen.width == 960 || Screen.width == 1136)
		{
			sizeFactor = 1.25f;
		}
		
		
		// Centres the left arrow in the margin beside the scaled background: at width 1136 with a
		// 1000-wide bg, sizeFactor 1.25 and an 80-wide arrow, the bg takes 800, the margin is 168
		// and LeftArrowX is (168 - 80) / 2 = 44; RightArrowX is 168 + 800 + 44 = 1012, leaving the
		// same 44-pixel gap at the right edge for an 80-wide next arrow.
		LeftArrowX = (int)(((Screen.width - bg.width/sizeFactor) / 2 - Previous.width)/2); 
		RightArrowX = (int)((Screen.width-bg.width/sizeFactor)/2 +  bg.width/sizeFactor + LeftArrowX);
		
		// Overrides the 0 set above with the saved track, itself 0 when no track was saved.
		selectedIndex = GetPreference("SelectedTrack");
		
	}
	
	public void SetLoading()
	{
		Debug.Log("Loading called");
		isLoading = false;
	}
	
	public void UpdateGallery()
	{
		// isLoading stays true for half a second.
		Invoke("SetLoading", 0.5f);
		print("m in");
		
		for (int i = 0; i < gallery.Length; i++)
		{
			// A bought track (2) shows its unlocked art.
			if(GetPreference("isTrack" + (i + 1) + "Locked") == 2)
			{
				gallery[i] = gallery_Unlock[i - 1];
			}
		}
		
		
		
	}
	
	// Update is called once per frame
	public void Update()
	{
		if(alpha < 1)
			alpha += 0.1f;
	}
	
	public void TrackSelect()
	{
		// Only logs the name of the grid cell now centred.
		print(trackGrid.centeredObject.name);
	}
	
	
	public void DrawIPhoneGUI()
	{
		// The buy popup wins over the out-of-coin popup, and either one replaces the whole screen.
		if(isBuyTrackClicked == true)
		{
			windowRect = GUI.Window (1, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), id => BuyTrack(), popupTexture, string.Empty);			
		}
		else if(isOutOfCoin == true)
		{
			windowRect = GUI.Window (1, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), id => OutOfCoin(), popupTexture, string.Empty);			
		}
		else
		{
			if(GUI.Button(new Rect(10, Screen.height - back_iPhone.height - 7 - addHeight, back_iPhone.width, back_iPhone.height ),back_iPhone,string.Empty))
				ShowCarScene();
			
			if(GUI.Button(new Rect(LeftArrowX, (Screen.height - previous_iPhone.height) / 2, previous_iPhone.width, previous_iPhone.height),previous_iPhone,string.Empty))
				ShowPreviousImage();
			
			if(GUI.Button(new Rect(RightArrowX, (Screen.height - next_iPhone.height) / 2, next_iPhone.width, next_iPhone.height),next_iPhone,string.Empty))
				ShowNextImage();
			
			
			
			
			GUI.DrawTexture (new Rect((Screen.width - bg_iPhone.width) / 2, (Screen.height - bg_iPhone.height - addHeight) / 2, bg_iPhone.width, bg_iPhone.height), bg_iPhone);
			
			// An unlabelled button over the frame makes a tap on the picture select the track.
			if(GUI.Button(new Rect((Screen.width - bg_iPhone.width) / 2, (Screen.height - bg_iPhone.height - addHeight) / 2, bg_iPhone.width, bg_iPhone.height), "", string.Empty))
				SelectTrack();
			
			selectedTexture = gallery[selectedIndex];
			// The faded colour is not put back, so the buttons drawn after the image share its
			// alpha.
			colPreviousGUIColor = GUI.color;
			GUI.color = new Color(colPreviousGUIColor.r, colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
	  		
			
			GUI.DrawTexture (new Rect((Screen.width - selectedTexture.width) / 2, (Screen.height - selectedTexture.height - addHeight) / 2, selectedTexture.width, selectedTexture.height), selectedTexture);
			
			
			// Locked tracks get a Buy Now button, others the Track button; both go through
			// SelectTrack, which decides.
			if(GetPreference("isTrack" + (selectedIndex + 1) + "Locked") == 1)
			{
				if(GUI.Button(new Rect((Screen.width - btnBuyNow.width)/2 , (Screen.height - bg_iPhone.height - addHeight) / 2 + bg_iPhone.height + 10, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
					SelectTrack(); 
			}
			else if(GUI.Button(new Rect((Screen.width - Track.width)/2 , (Screen.height - bg_iPhone.height - addHeight) / 2 + bg_iPhone.height - 5, Track.width, Track.height), Track, string.Empty))
				SelectTrack();    
		}	
	}
	
	
	public void DrawIPadGUI()
	{
		if(isBuyTrackClicked == true)
		{
			windowRect = GUI.Window (1, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), id => BuyTrack(), popupTexture, string.Empty);			
		}
		
		else if(isOutOfCoin == true)
		{
			windowRect = GUI.Window (1, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), id => OutOfCoin(), popupTexture, string.Empty);			
		}
		
		else
		{
			if(GUI.Button(new Rect(20, Screen.height - back_iPad.height - 50 - addHeight, back_iPad.width, back_iPad.height ),back_iPad,string.Empty))
				ShowCarScene();
			
			
			
			if(GUI.Button(new Rect(LeftArrowX, (Screen.height - previous_iPad.height - addHeight) / 2, previous_iPad.width, previous_iPad.height),previous_iPad,string.Empty))
				ShowPreviousImage();
			
			if(GUI.Button(new Rect(RightArrowX, (Screen.height - next_iPad.height - addHeight) / 2, next_iPad.width, next_iPad.height),next_iPad,string.Empty))
				ShowNextImage();
			
			
			
			
			// The iPad frame is scaled by sizeFactor and inset 25 pixels a side: a 1000-wide bg at
			// factor 1.25 is drawn 750 wide.
			GUI.DrawTexture(new Rect((Screen.width - bg.width / sizeFactor) / 2+25, (Screen.height - bg.height / sizeFactor - addHeight) / 2+25, (bg.width / sizeFactor - 50), (bg.height / sizeFactor - 50)), bg);
			
			if(GUI.Button(new Rect((Screen.width - bg_iPad.width / sizeFactor) / 2+25, (Screen.height - bg_iPad.height / sizeFactor - addHeight) / 2 - 29+25, (bg_iPad.width / sizeFactor - 50), (bg_iPad.height / sizeFactor - 50)), "", string.Empty))
				SelectTrack();
			
			selectedTexture = gallery[selectedIndex];
			colPreviousGUIColor = GUI.color;
			GUI.color = new Color(colPreviousGUIColor.r, colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
			
			
			GUI.DrawTexture (new Rect((Screen.width - selectedTexture.width / sizeFactor) / 2+25, (Screen.height - selectedTexture.height / sizeFactor - addHeight) / 2+25, (selectedTexture.width / sizeFactor - 50), (selectedTexture.height / sizeFactor - 50)), selectedTexture);
			
			if(GetPreference("isTrack" + (selectedIndex + 1) + "Locked") == 1)
			{
				if(GUI.Button(new Rect((Screen.width - btnBuyNow.width)/2 , Screen.height - btnBuyNow.height - 50 - addHeight, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
					SelectTrack();
			}
			else if(GUI.Button(new Rect((Screen.width - Track.width)/2 , Screen.height - back_iPad.height - 50 - addHeight, Track.width, Track.height), Track, string.Empty))
				SelectTrack();	
		}
	}
	
	
	public void empty()
	{
		
	}
	
	
	
	/// <summary>
	/// A locked track compares the balance with its price: 300 coins against a price of 500 gives
	/// -200 and the out-of-coin popup, 600 coins the buy popup; a track not marked 1 is saved and
	/// the next scene loads.
	/// </summary>
	public void SelectTrack()
	{
		baseGUIScript.PlayButtonClickClip();
		if(GetPreference("isTrack" + (selectedIndex + 1) + "Locked") == 1)
		{
			print("isTrack" + (selectedIndex + 1) + "Locked");
			print(GetPreference("isTrack" + (selectedIndex + 1) + "Locked"));
			if((GetVartualCurrencyAmount() - amount[selectedIndex-1]) < 0)
				isOutOfCoin = true;
			else
				isBuyTrackClicked = true;
		}
		else
		{
			SaveInfoAndGotoNextScene();
		}	
	}
	
	
	public void OutOfCoin()
	{
		GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "You do not have enough coins.\nDo you want to buy coins?", font_heading);
		
		// Both popup buttons are laid out from btnOk's width with a 20-pixel gap, in the window's
		// own coordinates.
		if(GUI.Button(new Rect(((popupTexture.width - 2 * btnOk.width - 20) / 2), popupTexture.height - btnOk.height - 40, btnBuyNow.width, btnBuyNow.height),btnBuyNow,string.Empty))
		{
			isOutOfCoin = false;
			Application.LoadLevel("PurchaseScene");
		}
		
		if(GUI.Button( new Rect( (popupTexture.width - 2 * btnOk.width - 20) / 2 + btnOk.width + 20 ,popupTexture.height - btnCancel.height - 40, btnCancel.width , btnCancel.height ),btnCancel,string.Empty))
			isOutOfCoin= false; 
	}
	
	public void BuyTrack()
	{
		GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "Do you want to buy this Track\nworth " + amount[selectedIndex - 1] + " coins? ", font_heading);
		
		if(GUI.Button(new Rect(((popupTexture.width - 2 * btnOk.width - 20) / 2), popupTexture.height - btnOk.height - 40, btnBuyNow.width, btnBuyNow.height),btnBuyNow,string.Empty))
		{
			// On success the track unlocks; a failed deduction swaps this popup for the
			// out-of-coin one.
			isBuySuccessful = DeductVartualCurrencyAmount(amount[selectedIndex - 1]);
			
			print(selectedIndex - 1);
			
			if(isBuySuccessful)
				BuyTrackSuccessful();
			else
			{
				isBuyTrackClicked = false;
				isOutOfCoin = true;
			}
		}
		
		if(GUI.Button( new Rect( (popupTexture.width - 2 * btnOk.width - 20) / 2 + btnOk.width + 20 ,popupTexture.height - btnCancel.height - 40, btnCancel.width , btnCancel.height ),btnCancel,string.Empty))
			isBuyTrackClicked = false; 
	}
	
	
	
	public bool DeductVartualCurrencyAmount(int amount)
	{
		print(" Current amount " + GetVartualCurrencyAmount());
		print("amount " + this.amount);
		// The parameter is reused for the remaining balance, truncated to a whole number: 1200
		// coins and a price of 500 leave 700, which is saved; a price of 1500 gives -300 and
		// returns false with nothing saved.
		amount = (int)(GetVartualCurrencyAmount() - amount);
		
		if(amount < 0)
		{
			return false;
		}
		
		
		PlayerPrefs.SetFloat("VartualAmount", amount);
		print(" after update " + GetVartualCurrencyAmount());
		return true;
		
	}
	
	public float GetVartualCurrencyAmount()
	{
		// A missing balance is stored as 0 first.
		if(!PlayerPrefs.HasKey("VartualAmount"))	
			PlayerPrefs.SetFloat("VartualAmount", 0);
		
		return PlayerPrefs.GetFloat("VartualAmount"); 
	}
	
	 
	public void ResetAmount()
	{
		// Sets the balance to 200000 coins.
		PlayerPrefs.SetFloat("VartualAmount", 2e5f);
	}
	
	
	public void BuyTrackSuccessful()
	{
		// Stores 2 so UpdateGallery shows the unlocked art on later visits too.
		gallery[selectedIndex] = gallery_Unlock[selectedIndex - 1];
		SetPreference("isTrack" + (selectedIndex + 1) + "Locked", 2);
		isBuyTrackClicked = false;
	}
	
	
	public void SaveInfoAndGotoNextScene()
	{
		// The saved index is what Start restores next time.
		SetPreference("SelectedTrack",selectedIndex);
		ShowLoader();
		Application.LoadLevel("BackgroundOptionsScene");
	}
	
	
	public void ShowPreviousImage()
	{
		baseGUIScript.PlayButtonClickClip();
		alpha = 0;
		selectedIndex -- ;
		// Wraps from the first image to the last; ShowNextImage wraps the other way.
		if(selectedIndex < 0)
			selectedIndex = gallery.Length - 1;
	}
	
	public void ShowNextImage()
	{
		baseGUIScript.PlayButtonClickClip();
		alpha = 0;
		selectedIndex ++ ;
		if(selectedIndex > gallery.Length-1)
			selectedIndex = 0;
	}
	
	public void ShowCarScene()
	{
		baseGUIScript.PlayButtonClickClip();
		
		ShowLoader();
		Application.LoadLevel("CarOptionsScene");
	}
	
	public void ShowLoader()
	{
		// Relies on a LoadingScript on the main camera, which OptionScene adds.
		LoadingScript loaderScript =  (LoadingScript)Camera.main.GetComponent("LoadingScript");
		
		loaderScript.ShowLoader();
	}
	
	public int GetPreference(string key)
	{
		// A missing key is stored as 0, so a track with no lock entry counts as not locked.
		if(!PlayerPrefs.HasKey(key))	
			SetPreference(key, 0);
		return PlayerPrefs.GetInt(key);
	}
	
	public void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
}
