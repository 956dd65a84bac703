/*
 * Runs the car showroom. Left and right step through the cars with wraparound, showing one model
 * with its localized name, specs and price sprites. A per-car lock preference decides whether
 * select and nitro buttons or a buy button appear. Buying a car or nitro goes through one shared
 * confirmation pop-up, whose buy and cancel handlers read isBuyCarClicked and isBuyNitroClicked to
 * tell the two cases apart. Coins live in the PlayerPrefs float "VartualAmount", and lock flags,
 * nitro count, chosen car and colour live in PlayerPrefs ints. Selecting a car raises a static
 * event with its real name and colour name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSelection : MonoBehaviour {

	public UIPanel panelCentreBuyPopUp;
	public UISprite[] spriteSelectedColors;

	public UIPanel panelCommon,panelCar;
	public UIPanel panelInapp;
	/// <summary>
	/// arrayCarsGameObjects, arrayCarColorsGameObjects, arrayCarNames, arrayCarRealNames and
	/// arrayCarPrices are parallel arrays indexed by currentCarIndex, so each must be at least as
	/// long as arrayCarNames, which sets the wraparound.
	/// </summary>
	public GameObject[] arrayCarsGameObjects;
	public GameObject[] arrayCarColorsGameObjects;
	public UISprite spriteCarName;
	public UISprite spriteCarPrice;
	public UISprite spriteCarSpecs;
	public UISprite spriteLock;
	public UITexture textureCars;
	/// <summary>
	/// arrayCarColors and spriteSelectedColors are indexed by currentCarColor, the colour number
	/// parsed in CarColor.
	/// </summary>
	public string[] arrayCarColors;
	public string[] arrayCarNames;
	public string[] arrayCarRealNames;
	public int[] arrayCarPrices;
	public UIButton buttonCarBuy;
	public UIButton buttonCarBuyNitro;
	public UIButton buttonCarSelect;
	public UILabel labelCoins,labelBuyPopUp;

	private int currentCarIndex =0;
	private int currentCarColor = 0;
	private  string nitroCount;
	private bool isCarLocked;
	private bool isBuyNitroClicked;
	private bool isBuyCarClicked;

	UIHomeScreen homeScreen;
	string carNameSelected,carColorNameSelected;

	Dictionary<string,string> CarSelectedDictionary = new Dictionary<string, string>();

	Localization loc; 

	public delegate void SelectedCarColorDelegate(string name, string color);
	public static event SelectedCarColorDelegate SelectedCarColorListner;

	void OnEnable()
	{
	}	


	void Start () {
		loc = Localization.instance;
		// Needs a scene object named "UIGameObject" carrying UIHomeScreen; if Find returns null,
		// the GetComponent call throws a NullReferenceException.
		homeScreen = GameObject.Find("UIGameObject").GetComponent<UIHomeScreen>();

		foreach(UISprite spriteSelectedColor in spriteSelectedColors)
		{
			spriteSelectedColor.alpha = 0.0f;
		}
		foreach(GameObject go in arrayCarsGameObjects)
		{
			go.SetActive(false);
		}
		
		currentCarColor = 0;

		// Start always shows car 0 in colour 0, after hiding every car and clearing every colour
		// highlight above.
		arrayCarsGameObjects[0].SetActive(true);
		arrayCarColorsGameObjects[currentCarIndex].GetComponent<CarTextureScript>().SetColor(currentCarColor);
		spriteLock.alpha = 0.0f;
		// The texture path is the car name, a slash, then the car name followed by the colour
		// name, so for name N and colour C it loads "N/NC" from Resources.
		textureCars.mainTexture = Resources.Load(arrayCarNames[currentCarIndex]+"/"+arrayCarNames[currentCarIndex]+arrayCarColors[currentCarColor]) as Texture; 
		
		// Chinese uses sprite names with a "_Chinese" suffix; every other language uses the plain
		// names.
		if(loc.currentLanguage=="Chinese")
		{
			spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name_Chinese";
			spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs_Chinese";
			spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price_Chinese";
		}
		else
		{
			spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name";
			spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs";
			spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price";
		}

		spriteSelectedColors[currentCarColor].alpha = 1.0f;

		// Coins
		labelCoins.text = "$" + string.Format("{0:n0}",GetVartualCurrencyAmount());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CarBuy()
	{
		FlurryAndChartBoost.LogFlurry("Click Car"+currentCarIndex+" Buy");
		homeScreen.PlayButtonClickClip();

			panelCentreBuyPopUp.gameObject.SetActive(true);
			
			// Here the balance only picks the pop-up wording; CarBuyPopUpBuy checks the balance
			// again before it takes any coins.
			if(GetVartualCurrencyAmount()-arrayCarPrices[currentCarIndex]>=0)
			{
				if(loc.currentLanguage=="Chinese")
				{
					labelBuyPopUp.text = "你想买这个车\n价值 "+arrayCarPrices[currentCarIndex]+" 硬币? ";
				}
				else
				{
					labelBuyPopUp.text = "Do you want to buy this car\nworth "+arrayCarPrices[currentCarIndex]+" coins? ";
				}
			}
			else
			{
				if(loc.currentLanguage=="Chinese")
				{
					labelBuyPopUp.text = "您没有足够的硬币。\n你想购买金币?";
				}
				else
				{
					labelBuyPopUp.text = "You do not have enough coins.\nDo you want to buy coins?";
				}
			}
			
			isBuyNitroClicked = false;
			// These flags tell the shared pop-up's buy and cancel handlers that it was opened for
			// a car.
			isBuyCarClicked = true;


	}

	void CarBuyNitro()
	{
		FlurryAndChartBoost.LogFlurry("Click Nitro Buy");
		  homeScreen.PlayButtonClickClip();

		panelCentreBuyPopUp.gameObject.SetActive(true);

			// Nitro has a fixed price of 500 coins, the same amount that CarBuyPopUpBuy checks and
			// deducts.
			if(GetVartualCurrencyAmount()-500>=0)
			{
				// GetPreference stores 1 when "NitroCount" is missing, so on first use the text
				// shows 1, not "no".
				nitroCount = GetPreference("NitroCount").ToString();
				if(nitroCount=="0")
				{
					nitroCount = "no";
				}
				if(loc.currentLanguage=="Chinese")
				{
					labelBuyPopUp.text = "您目前有 "+nitroCount+" 额外的硝基（次）。\n 你想买硝基500金币?";
				}
				else
				{
					labelBuyPopUp.text = "You currently have "+nitroCount+" extra Nitro(s). \n Do you want to buy Nitro for 500 coins?";
				}
			}
			else
			{
				if(loc.currentLanguage=="Chinese")
				{
					labelBuyPopUp.text = "您没有足够的硬币。\n你想购买金币？";
				}
				else
				{
					labelBuyPopUp.text = "You do not have enough coins.\nDo you want to buy coins?";

				}
			}
			isBuyNitroClicked = true;
			isBuyCarClicked = false;
	
	}

	void CarBuyPopUpCancel()
	{
		// Only the analytics event differs by pop-up type; in both cases the click sound plays and
		// the pop-up closes.
		if(isBuyNitroClicked == true) 
		{
			FlurryAndChartBoost.LogFlurry("Click Nitro Buy Cancel");
		}
		else if(isBuyCarClicked == true)
	     {
			FlurryAndChartBoost.LogFlurry("Click Car Buy Cancel");
		}
		homeScreen.PlayButtonClickClip();
		panelCentreBuyPopUp.gameObject.SetActive(false);
	}

	void CarBuyPopUpBuy()
	{
		homeScreen.PlayButtonClickClip();
		if(isBuyNitroClicked == true)
		{
			if(GetVartualCurrencyAmount()-500>=0)
			{
				FlurryAndChartBoost.LogFlurry("Nitro Bought");

				DeductVartualCurrencyAmount(500);
				// The count goes up by one from its stored value; a missing key is first set to 1,
				// so the first purchase stores 2.
				SetPreference("NitroCount",GetPreference ("NitroCount")+1);
				panelCentreBuyPopUp.gameObject.SetActive(false);
				labelCoins.text = "$" + string.Format("{0:n0}",GetVartualCurrencyAmount());
			}
			else
			{
				
				// When the balance is short, the pop-up and car panel close and the in-app
				// purchase panel opens, with current and previous panels recorded in
				// UIHomeScreen's static fields.
				FlurryAndChartBoost.LogFlurry("InApps");
				panelCentreBuyPopUp.gameObject.SetActive(false);
				panelCar.gameObject.SetActive(false);
				panelInapp.gameObject.SetActive(true);
				panelCommon.gameObject.SetActive(true);
				
				UIHomeScreen.panelCurrent = panelInapp;
				UIHomeScreen.panelPrevious = panelCar;
			}
		}
		else if(isBuyCarClicked == true)
		{
			if(GetVartualCurrencyAmount()-arrayCarPrices[currentCarIndex]>=0)
			{
				FlurryAndChartBoost.LogFlurry("Car "+currentCarIndex+"Bought");
					
				DeductVartualCurrencyAmount(arrayCarPrices[currentCarIndex]);
				// Lock keys use the 1-based car number, so index 2 writes "isCar3Locked". Only the
				// value 1, which is also the default for a missing key, counts as locked, so
				// storing 2 marks the car as owned.
				SetPreference("isCar"+(currentCarIndex+1)+"Locked",2);
				panelCentreBuyPopUp.gameObject.SetActive(false);
				labelCoins.text = "$" + string.Format("{0:n0}",GetVartualCurrencyAmount());
				// The value 2 was just stored, so this branch runs and swaps the buy button for
				// the select and nitro buttons.
				if(GetPreference("isCar"+(currentCarIndex+1)+"Locked")!=1)
				{
					// Unlock the Car
					buttonCarBuy.gameObject.SetActive(false);
					buttonCarSelect.gameObject.SetActive(true);
					buttonCarBuyNitro.gameObject.SetActive(true);
					spriteCarPrice.alpha = 0.0f;
					spriteLock.alpha = 0.0f;
				}
			}
			else
			{
				FlurryAndChartBoost.LogFlurry("InApps");
				panelCentreBuyPopUp.gameObject.SetActive(false);
				panelCar.gameObject.SetActive(false);
				panelInapp.gameObject.SetActive(true);
				panelCommon.gameObject.SetActive(true);
				
				UIHomeScreen.panelCurrent = panelInapp;
				UIHomeScreen.panelPrevious = panelCar;
			}	
		}
		

	}

	void CarColor()
	{
			// The colour number is the part of the tapped collider's name before the first '-', so
			// a name like "3-..." selects colour 3. int.Parse throws if that part is not a number.
			string goName = UICamera.lastHit.collider.gameObject.name;
			string[] splitString = goName.Split('-');
		// The old swatch highlight is cleared before currentCarColor changes, so only one swatch
		// stays lit.
		spriteSelectedColors[currentCarColor].alpha = 0.0f;
			currentCarColor = int.Parse(splitString[0]);
		spriteSelectedColors[currentCarColor].alpha = 1.0f;
		if (GetPreference ("isCar" + (currentCarIndex + 1).ToString () + "Locked") != 1) {
		}
		// Cars at indices 1, 2 and 7 carry CarTextureScriptCopy instead of CarTextureScript;
		// CarLeft and CarRight repeat the same index test, so all three must change together.
		if (currentCarIndex == 2 || currentCarIndex == 1 || currentCarIndex == 7) {
			arrayCarColorsGameObjects [currentCarIndex].GetComponent<CarTextureScriptCopy> ().SetColor (currentCarColor);
		} else {
			arrayCarColorsGameObjects [currentCarIndex].GetComponent<CarTextureScript> ().SetColor (currentCarColor);
		}
	}

	/// <summary>
	/// Hides the current car and steps back one, going from index 0 to the last index. It then
	/// shows the new car with the colour already chosen, so the colour carries over between cars,
	/// and refreshes its sprites and buy or select state.
	/// </summary>
	void CarLeft()
	{
			arrayCarsGameObjects[currentCarIndex].SetActive(false);
	
		if (currentCarIndex >0)
		{
			
			currentCarIndex--;
		}
		else
		{
			currentCarIndex = arrayCarNames.Length-1;
		}
			
			arrayCarsGameObjects[currentCarIndex].SetActive(true);
		
		if(currentCarIndex==2 || currentCarIndex==1 || currentCarIndex==7)
		{
			arrayCarColorsGameObjects[currentCarIndex].GetComponent<CarTextureScriptCopy>().SetColor(currentCarColor);
		}
		else
		{
			arrayCarColorsGameObjects[currentCarIndex].GetComponent<CarTextureScript>().SetColor(currentCarColor);
		}
			
			
			if(loc.currentLanguage=="Chinese")
			{
				spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name_Chinese";
				spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs_Chinese";
			}
			else
			{
				spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name";
				spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs";
			}
		// Any stored value other than 1 means owned, and the price sprite and lock icon are
		// hidden.
		if(GetPreference("isCar"+(currentCarIndex+1).ToString()+"Locked")!=1)
		{
			buttonCarBuy.gameObject.SetActive(false);
			buttonCarSelect.gameObject.SetActive(true);
			buttonCarBuyNitro.gameObject.SetActive(true);
			spriteCarPrice.alpha = 0.0f;
			spriteLock.alpha = 0.0f;
		}
		else
		{
			// For a locked car, the price sprite is reloaded in the current language because the
			// name and specs code above does not set it.
			spriteCarPrice.alpha = 1.0f;
			if(loc.currentLanguage=="Chinese")
			{
				spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price_Chinese";
			}
			else
			{
				spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price";
			}
			
			buttonCarSelect.gameObject.SetActive(false);
			buttonCarBuy.gameObject.SetActive(true);
			buttonCarBuyNitro.gameObject.SetActive(false);
			spriteLock.alpha = 1.0f;
		}

	}

	/// <summary>
	/// Mirror of CarLeft, going forward; with eight names, index 7 wraps to 0.
	/// </summary>
	void CarRight()
	{
			arrayCarsGameObjects[currentCarIndex].SetActive(false);
		if(currentCarIndex+1<arrayCarNames.Length)
		{
			currentCarIndex++;
		}
		else
		{
			currentCarIndex = 0;
		}
			
			arrayCarsGameObjects[currentCarIndex].SetActive(true);
		
		if(currentCarIndex==2 || currentCarIndex==1 || currentCarIndex==7)
		{
			arrayCarColorsGameObjects[currentCarIndex].GetComponent<CarTextureScriptCopy>().SetColor(currentCarColor);
		}
		else
		{
			arrayCarColorsGameObjects[currentCarIndex].GetComponent<CarTextureScript>().SetColor(currentCarColor);
		}
			
			if(loc.currentLanguage=="Chinese")
			{
				spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name_Chinese";
				spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs_Chinese";
			}
			else
			{
				spriteCarName.spriteName = arrayCarNames[currentCarIndex]+"name";
				spriteCarSpecs.spriteName = arrayCarNames[currentCarIndex]+"specs";
			}
		if(GetPreference("isCar"+(currentCarIndex+1).ToString()+"Locked")!=1)
		{
			buttonCarBuy.gameObject.SetActive(false);
			buttonCarSelect.gameObject.SetActive(true);
			buttonCarBuyNitro.gameObject.SetActive(true);
			spriteCarPrice.alpha = 0.0f;
			spriteLock.alpha = 0.0f;
		}
		else
		{
			spriteCarPrice.alpha = 1.0f;
			if(loc.currentLanguage=="Chinese")
			{
				spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price_Chinese";
			}
			else
			{
				spriteCarPrice.spriteName = arrayCarNames[currentCarIndex]+"price";
			}
			
			buttonCarSelect.gameObject.SetActive(false);
			buttonCarBuy.gameObject.SetActive(true);
			buttonCarBuyNitro.gameObject.SetActive(false);
			spriteLock.alpha = 1.0f;
		}
	}

	void CarSelect()
	{
		// The event carries the car's real name and colour name, while the saved preferences hold
		// the indices.
		carNameSelected = arrayCarRealNames[currentCarIndex];
		carColorNameSelected = arrayCarColors[currentCarColor];

		SetPreference ("SelectedCar",currentCarIndex);
		SetPreference ("Color", currentCarColor);
		Debug.Log ("daaaf" + currentCarColor);

		// The static event is checked for null because raising it with no subscribers would throw.
		if (SelectedCarColorListner != null) {		
			SelectedCarColorListner(carNameSelected,carColorNameSelected);		
		}
	}
	
	private float GetVartualCurrencyAmount()
	{
		if(!PlayerPrefs.HasKey("VartualAmount"))
		{
			PlayerPrefs.SetFloat("VartualAmount", 0.0f);
		}
		
		return PlayerPrefs.GetFloat("VartualAmount");
	}

	/// <summary>
	/// The balance is truncated to an int after the subtraction: 1250.75 minus 500 stores 750. If
	/// the result would be below zero, it returns false and stores nothing.
	/// </summary>
	private bool DeductVartualCurrencyAmount(int amount)
	{
		amount = (int)(GetVartualCurrencyAmount() - amount);
		if(amount < 0) return false;

		PlayerPrefs.SetFloat("VartualAmount", amount);
		return true;
	}

	/// <summary>
	/// Reads the "Color" int and stores 1 first if the key is missing.
	/// </summary>
	private int GetPreference()
	{
		if(!PlayerPrefs.HasKey("Color"))
		{
			SetPreference(1);
		}
		
		return PlayerPrefs.GetInt("Color");
	}

	/// <summary>
	/// A missing key is first stored as 1, which for the "isCarNLocked" keys means locked.
	/// </summary>
	private int GetPreference(string key)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 1);
		}
		
		return PlayerPrefs.GetInt(key);
	}

	private void SetPreference(int v)
	{
		PlayerPrefs.SetInt("Color", v);
	}

	private void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
}
