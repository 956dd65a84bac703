/*
 * Drives a racing game's home menu. It switches between garage, track, location, settings, sound,
 * help and in-app panels, keeps the settings controls in step with values stored in PlayerPrefs,
 * and sends screen-view analytics and interstitial or banner ads while ads are on. Start hides
 * every panel except the home panel, loads the stored settings into the toggle sprites and labels,
 * and plays a staggered intro tween. A double tap hides the home UI and lets drag gestures orbit
 * the main camera, with FixedUpdate applying and slowing the swipe speed; a second double tap
 * brings back the UI and the close camera. Button handlers share panelCurrent, panelPrevious and
 * two pending-analytics flags, so navigation methods must keep them in agreement.
 */
using UnityEngine;
using GooglePlayGames;
using System.Collections;
using System.Collections.Generic;



public class UIHomeScreen : MonoBehaviour
{
	/// <summary>
	/// Swipe speed, in degrees per step, at or below which OnDrag ignores the swipe and FixedUpdate
	/// stops orbiting.
	/// </summary>
	private float dxMinimum = 0.4f;
	/// <summary>
	/// Divisor that turns degrees into radians in FixedUpdate: angle * (PI / 180).
	/// </summary>
	private float PIConversion = 180;
	/// <summary>
	/// Amount the orbit speed dx moves toward zero on each FixedUpdate, which is what makes a swipe
	/// coast to a stop.
	/// </summary>
	private float speedSlowFactor = 0.07f;
	private GooglePlay GooglePlayScript;
	/// <summary>
	/// The orbit is an ellipse centred at x = 12, z = 0, with half-axes 9 along x and 8 along z. At
	/// angle 0 the camera sits at x = 21, z = 0, the same x and z as nearPositionCamera.
	/// </summary>
	private int centreDistance = 12;
	private float radiusForX = 9;
	private float radiusForZ = 8;
	private float leftRotationSpeed = 3;
	/// <summary>
	/// Chosen in Start when the screen is 5 inches wide or more; the phone unit below is used for
	/// narrower screens.
	/// </summary>
	private string _bannerAdUnitIdTablet = "YOUR_MOPUB_TABLET_AD_UNIT_ID";
	private string _bannerAdUnitIdPhone = "YOUR_MOPUB_PHONE_AD_UNIT_ID";
	private string stringAccelerationAccelerometer = "Tilt your device forward/backward to control acceleration";
	/// <summary>
	/// Automatic acceleration has no hint, so choosing it empties the acceleration label.
	/// </summary>
	private string stringAccelerationAutomatic = string.Empty;
	private string stringAccelerationPaddle = "Use on-screen right paddle to control acceleration";
	private string stringSteeringAccelerometer = "Tilt your device left/right to control steering";
	private string stringSteeringJoystick = "Use on-screen arrow buttons to control steering";
	private string stringAccelerationAccelerometerChinese = "倾斜你的设备向前/向后控制加速度";
	private string stringAccelerationPaddleChinese = "使用屏幕上的右桨控制加速度";
	private string stringSteeringAccelerometerChinese = "倾斜你的设备的左/右来控制转向";
	private string stringSteeringJoystickChinese = "使用屏幕上的箭头按钮来控制转向";
	/// <summary>
	/// Point the camera faces while orbiting and again after LerpMove returns it to the near view.
	/// </summary>
	private Vector3 cameraLookAtPosition = new Vector3(12f, 3, 0);
	/// <summary>
	/// Far and near camera poses that OnDoubleTap hands to LerpMove; the far pose belongs to the
	/// UI-hidden orbit view.
	/// </summary>
	private Vector3 farPositionCamera = new Vector3(21.85f, 7.64f, 0);
	private Vector3 nearPositionCamera = new Vector3(21f, 7, 0);
	private Vector3 farAngleCamera = new Vector3(15.30f,270,0);
	private Vector3 nearAngleCamera = new Vector3(23.96f,270,0);
	private float farFieldOfViewCamera = 60;
	private float nearFieldOfViewCamera = 55;
	/// <summary>
	/// Each dictionary is reused for every analytics event and cleared before it is filled, because
	/// Dictionary.Add throws on a key that is already present.
	/// </summary>
	private Dictionary<string,string> settingsDictionary = new Dictionary<string, string>();
	private Dictionary<string,string> soundDictionary = new Dictionary<string, string>();
	private string zoneId = "YOUR_ZONE_ID";
	private string itemKey = "main_menu";
	public AudioClip buttonClickAudioClip;
	private AudioSource buttonClickAudioSource;
	public UIPanel panelCar, panelCommon, panelHelp, panelHomeScreen, panelInapp,
					panelLocation, panelSettings, panelAccelerometerAcceleration, 
					panelJoystickAcceleration, panelSound, panelTrack;
	/// <summary>
	/// Static, so every instance shares them. panelCurrent is the panel the navigation methods hide
	/// next. panelPrevious is set only by PlusCar and PlusTrack, so Back can return from the in-app
	/// panel to the screen it was opened from.
	/// </summary>
	public static UIPanel panelCurrent, panelPrevious;
	public UIPanel panelTopBarHomeScreen, panelTopRightButtonsHomeScreen, panelLogo, panelLeftButtons;
	public UIButton buttonEffectsOff, buttonEffectsOn, buttonSoundOff, buttonSoundOn, 
				    buttonSteeringAccelerometer, buttonSteeringJoystick;
	public UIImageButton buttonSelectFromItunes, imageButtonSound, imageButtonSettings, imageButtonHelp;
	public UISlider sliderSensitivity;
	public UICenterOnChild locationGrid, trackGrid;
	public UILabel labelSteering, labelAccelaration, labelInAppCoins, labelCarCoins, labelTrackCoins;
	public UISprite spriteAccelerationAccelerometer2, spriteAccelerationAutomatic2, spriteAccelerationAccelerometer3,
					spriteAccelerationAutomatic3, spriteAccelerationPaddle3, spriteSteeringAccelerometer, spriteSteeringJoystick;

	public UITexture TextureCar;
	/// <summary>
	/// Steering sensitivity read from PlayerPrefs as a float; it defaults to 1.0 when the key is
	/// absent.
	/// </summary>
	private float sensitivityOffset;
	private string steeringSelected, accelarationSelected, soundSelected, effectsSelected;
	/// <summary>
	/// Set whenever a control or sound option is toggled, and cleared only when FlurrySettings or
	/// FlurrySound sends the matching event.
	/// </summary>
	private bool flurrySettingsChanged = false, flurrySoundChanged = false, showAds;
	
	//Home Screen New
	public UIButton buttonCarLeft, buttonCarRight;
	public UIPanel panelBottom, panelCentreColors, panelTopLeft, panelTopRight, panelLayer;
	public UISprite spriteTopBar, spriteLock, spriteTopName;
	public GameObject colliderCentre, colliderFullScreen;
	public DragGestureRecognizer dragRecognizer;
	
	/// <summary>
	/// Orbit angle in degrees. OnDrag adds swipe steps, FixedUpdate adds the slowing speed, and
	/// OnDoubleTap resets it to 0.
	/// </summary>
	private float angle;
	private float deltaX;
	/// <summary>
	/// Signed orbit speed in degrees per fixed step; FixedUpdate uses it as long as its size stays
	/// above dxMinimum.
	/// </summary>
	private float dx;
	private Camera mainCamera;
	/// <summary>
	/// True while the home UI is visible and the camera is in the near view. It starts true to
	/// match the state Start sets up.
	/// </summary>
	private bool tweened =true;
	/// <summary>
	/// Screen width in inches (pixels divided by dots per inch), used only to pick the banner size.
	/// </summary>
	private float screenSize;
	private Localization loc;

	/// <summary>
	/// Turns a drag's horizontal movement into orbit speed, and steps the angle by it once the
	/// speed is large enough. It only receives events while the far view is active, because
	/// OnDoubleTap attaches and detaches it.
	/// </summary>
	void OnDrag(DragGestureRecognizer source)
	{
		deltaX = source.MoveDelta.x;
		// Example: a move of 10 pixels gives 10 * 3 * 0.053 = 1.59; a move of 30 gives 4.77, which
		// is clamped to 3.5.
		dx = Mathf.Clamp(deltaX * leftRotationSpeed * 0.053f,-3.5f,3.5f);
		// Negated, so a drag to the right lowers the angle (1.59 becomes -1.59).
		dx *= -1f;
		if (Mathf.Abs(dx) > dxMinimum)
		{
			angle += dx;
		}
	}

	void OnEnable ()
	{
		// Both label refreshers follow language changes so the hint text is redrawn in the new
		// language, and RemoveAds runs when a purchase removes ads.
		LanguageSelection.onLanguageChangeEvent += SetControlState;
		LanguageSelection.onLanguageChangeEvent += SetAccelerationControlState;
		PurchaseScript.RemoveAdsListner += RemoveAds;
	}

	void OnDisable ()
	{
		LanguageSelection.onLanguageChangeEvent -= SetControlState;
		LanguageSelection.onLanguageChangeEvent -= SetAccelerationControlState;
		// Removing a handler that was never added leaves a C# event unchanged, so this is harmless
		// if the orbit view was never opened.
		dragRecognizer.OnDragMove -= OnDrag;
		PurchaseScript.RemoveAdsListner -= RemoveAds;
	}

	/// <summary>
	/// Flips between two states. From the near view it reverses every home tween, moves the camera
	/// to the far pose and turns on drag orbiting. From the far view it plays the tweens forward,
	/// moves the camera back to the near pose and turns orbiting off. Reset angle to 0 first.
	/// </summary>
	private void OnDoubleTap()
	{
		angle = 0;
		if(tweened){
			panelBottom.GetComponent<TweenPosition>().PlayReverse();
			panelCentreColors.GetComponent<TweenPosition>().PlayReverse();
			buttonCarLeft.GetComponent<TweenPosition>().PlayReverse();
			buttonCarRight.GetComponent<TweenPosition>().PlayReverse();
			spriteTopBar.GetComponent<TweenPosition>().PlayReverse();
			spriteTopName.GetComponent<TweenPosition>().PlayReverse();
			spriteLock.GetComponent<TweenPosition>().PlayReverse();
			panelTopLeft.GetComponent<TweenPosition>().PlayReverse();
			panelTopRight.GetComponent<TweenPosition>().PlayReverse();
			panelLayer.GetComponent<TweenAlpha>().PlayReverse();
			tweened = false;
			
			// Begins at the camera's current position and angles, but always from the near field
			// of view (55). The move to 60 then takes one second.
			StartCoroutine(LerpMove(mainCamera.transform.position, farPositionCamera, nearFieldOfViewCamera, farFieldOfViewCamera, mainCamera.transform.localEulerAngles, farAngleCamera, 1f));
			dragRecognizer.OnDragMove += OnDrag;
			// Swaps which collider object is active, so the two views get different tap and drag
			// targets.
			colliderFullScreen.gameObject.SetActive(false);
			colliderCentre.gameObject.SetActive(true);
			
		}else{
			
			panelBottom.GetComponent<TweenPosition>().PlayForward();
			panelCentreColors.GetComponent<TweenPosition>().PlayForward();
			buttonCarLeft.GetComponent<TweenPosition>().PlayForward();
			buttonCarRight.GetComponent<TweenPosition>().PlayForward();
			spriteTopBar.GetComponent<TweenPosition>().PlayForward();
			spriteTopName.GetComponent<TweenPosition>().PlayForward();
			spriteLock.GetComponent<TweenPosition>().PlayForward();
			panelTopLeft.GetComponent<TweenPosition>().PlayForward();
			panelTopRight.GetComponent<TweenPosition>().PlayForward();
			panelLayer.GetComponent<TweenAlpha>().PlayForward();
			tweened	= true;
			// Begins at the fixed far pose instead of reading the camera, so any orbit offset
			// snaps back to the far pose in the first frame.
			StartCoroutine(LerpMove(farPositionCamera, nearPositionCamera, farFieldOfViewCamera, nearFieldOfViewCamera, farAngleCamera, nearAngleCamera, 1f));
			
			// Only new drags are cut off; any speed left in dx still decays and moves the camera
			// in FixedUpdate.
			dragRecognizer.OnDragMove -= OnDrag;
			colliderCentre.gameObject.SetActive(false);
			colliderFullScreen.gameObject.SetActive(true);
			
		}
	}
	/// <summary>
	/// Interpolation of the main Camera to the specified position in seconds.
	/// </summary>
	private IEnumerator LerpMove(Vector3 startposition, Vector3 endposition, float startFieldOfView, float endFieldOfView,
		                         Vector3 startAngleCamera, Vector3 endAngleCamera, float time)
	{
		// Progress i grows by deltaTime / time each frame. With time = 1 at 60 fps, that takes
		// about 60 frames. The last step can pass 1, but Lerp clamps t, so the camera lands
		// exactly on the end values. Angles are blended one component at a time, for example x
		// goes from 23.96 to 15.30 while y stays at 270.
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainCamera.transform.localPosition = Vector3.Lerp (startposition, endposition, i);
			mainCamera.transform.localEulerAngles = Vector3.Lerp (startAngleCamera, endAngleCamera, i);
			mainCamera.fieldOfView = Mathf.Lerp (startFieldOfView, endFieldOfView, i);
			yield return null;
		}
		// Only after a return to the near view: the camera is re-aimed at the look-at point, which
		// overrides the blended angles.
		if (tweened){
			mainCamera.transform.LookAt(cameraLookAtPosition);
		}
	}

	/// <summary>
	/// Called through PurchaseScript.RemoveAdsListner. Clearing showAds stops every later
	/// interstitial call in this class, and the banner created in Start is destroyed.
	/// </summary>
	private void RemoveAds()
	{
		print("Ads Removed");
		showAds = false;
		MoPubAndroid.destroyBanner();
	}

	/// <summary>
	/// Does nothing if the target panel is already active. Otherwise it hides panelCurrent, makes
	/// sure the shared common panel is shown, and makes the target current. It needs panelCurrent
	/// to be non-null, which Start ensures.
	/// </summary>
	private void OpenPanel (UIPanel panel)
	{
		if (!panel.gameObject.activeSelf) {
			panelCurrent.gameObject.SetActive (false);
			if (!panelCommon.gameObject.activeSelf) {
				panelCommon.gameObject.SetActive (true);
			}
			panel.gameObject.SetActive (true);
			panelCurrent = panel;
		}
	}

	void Start ()
	{
		// Must be assigned before SetAccelerationControlState and SetControlState below, because
		// both read the current language through it.
		loc = Localization.instance;
		SetPreference ("MultiPlayer", 0);
		// Example: 1080 pixels at 432 dpi gives 2.5 inches, which gets the phone banner. If dpi is
		// 0, float division gives infinity and the tablet banner is chosen.
		screenSize = Screen.width / Screen.dpi;
		// A missing key is stored and read as 0, so ads are shown unless the removal flag is
		// exactly 1.
		if (GetPreference ("IsAdsRemoved") == 1) {
			showAds = false;
		} else {
			showAds = true;
		}
		mainCamera = Camera.main;
		mainCamera.fieldOfView = 60 ;
		GooglePlayScript = Camera.main.GetComponent<GooglePlay> (); 
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true; 
		GooglePlayGames.PlayGamesPlatform.Activate ();
		// The sign-in result is only logged; nothing else here depends on it.
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("Authenticate Player To GooglePlayGames Success: " + success);
			});
		if (showAds) {
			//Mope
			if (screenSize < 5.0f) {
				MoPubAndroid.createBanner (_bannerAdUnitIdPhone, MoPubAdPlacement.BottomCenter);
			} else {
				MoPubAndroid.createBanner (_bannerAdUnitIdTablet, MoPubAdPlacement.BottomCenter);
			}
			MoPubAndroid.hideBanner (false);
			FlurryAndChartBoost.showInterstitialChartBoost ("Home");
		}
		// Panels are hidden one by one and then home is made current, so OpenPanel and Back start
		// from a known state.
		panelCommon.gameObject.SetActive (false);
		panelCar.gameObject.SetActive (false);
		panelLocation.gameObject.SetActive (false);
		panelTrack.gameObject.SetActive (false);
		panelHelp.gameObject.SetActive (false);
		panelInapp.gameObject.SetActive (false);
		panelSettings.gameObject.SetActive (false);
		panelSound.gameObject.SetActive (false);
		panelHomeScreen.gameObject.SetActive (true);
		imageButtonSettings.gameObject.SetActive (false);
		imageButtonSound.gameObject.SetActive (false);
		panelCurrent = panelHomeScreen;
		SetAccelerationControlState ();
		SetControlState ();
		SetSoundState ();
		SetEffects ();
		// The second argument only picks the float overload; a missing key is stored as 1.0.
		sensitivityOffset = GetPreference ("SensitivityOffset", string.Empty);
		buttonClickAudioSource = gameObject.GetComponent<AudioSource>();
		buttonClickAudioSource.loop = false;
		panelPrevious = null;
		// A GameObject named AudioListener with an AudioSource must exist. Its sound is turned
		// back on here because every handler that loads the race scene turns it off.
		AudioSource soundSource = GameObject.Find ("AudioListener").GetComponent (typeof(AudioSource)) as AudioSource;
		soundSource.enabled = true;
		StartCoroutine (TweenObjects ());
	}
	
	void Update ()
	{}

	/// <summary>
	/// Moves the camera along the ellipse while the orbit speed is large enough. Example: angle 90
	/// gives x = 12 + 9 * cos(90°) = 12 and z = 8 * sin(90°) = 8, while y stays unchanged. Starting
	/// from the clamp limit of 3.5, the speed drops by 0.07 per step and falls to 0.4 or below
	/// after about 45 steps, which ends the orbit.
	/// </summary>
	void FixedUpdate()
	{
		if (Mathf.Abs(dx) > dxMinimum)
		{
			mainCamera.transform.LookAt(cameraLookAtPosition);
			mainCamera.transform.position = new Vector3(centreDistance  + radiusForX * Mathf.Cos(angle * (Mathf.PI/PIConversion)), 
			                                            mainCamera.transform.position.y, 
			                                            radiusForZ * Mathf.Sin(angle * (Mathf.PI/PIConversion)));
			// Subtracting sign times the factor shrinks the speed toward zero from either side,
			// for example -1.59 becomes -1.52.
			dx = dx - (Mathf.Sign(dx) * speedSlowFactor);
			angle += dx;
		}
	}

	/// <summary>
	/// Staggered intro: after 0.7 s the top bars slide in, after 0.4 s more the logo fades in, and
	/// after another 0.4 s the left buttons slide in. The Home screen view is logged when the first
	/// group starts.
	/// </summary>
	IEnumerator TweenObjects() {
		yield return new WaitForSeconds(0.7f);
		FlurryAndChartBoost.LogFlurry ("Home");
		panelTopBarHomeScreen.GetComponent<TweenPosition> ().PlayForward ();
		panelTopRightButtonsHomeScreen.GetComponent<TweenPosition> ().PlayForward ();
		yield return new WaitForSeconds(0.4f);
		panelLogo.GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds(0.4f);
		panelLeftButtons.GetComponent<TweenPosition> ().PlayForward ();
		yield return new WaitForSeconds(0.3f);
	}

	public void PlayButtonClickClip ()
	{
		// The Effect preference turns click sounds off when it is 0, which includes a missing key.
		if (GetPreference ("Effect") == 0) {
			return;
		}
		buttonClickAudioSource.clip = buttonClickAudioClip;
		buttonClickAudioSource.volume = 1;
		buttonClickAudioSource.Play ();
	}

	private void SetSoundState ()
	{
		// Only a stored 1 counts as on; any other value shows the off button.
		if (GetPreference ("Sound") == 1) {
			buttonSoundOn.gameObject.SetActive (true);
			buttonSoundOff.gameObject.SetActive (false);
		} else {
			buttonSoundOn.gameObject.SetActive (false);
			buttonSoundOff.gameObject.SetActive (true);
		}
	}

	private void SetEffects ()
	{
		if (GetPreference ("Effect") == 1) {
			buttonEffectsOff.gameObject.SetActive (false);
			buttonEffectsOn.gameObject.SetActive (true);
		} else {
			buttonEffectsOn.gameObject.SetActive (false);
			buttonEffectsOff.gameObject.SetActive (true);
		}
	}

	private void SetControlState ()
	{
		// Steering is shown as accelerometer only when Control is 1; any other value, including
		// the 0 written for a missing key, selects the joystick. The matching acceleration panel
		// is switched along with it.
		if (GetPreference ("Control") == 1) {
			spriteSteeringJoystick.GetComponent<UIPanel> ().alpha = 0;
			spriteSteeringAccelerometer.GetComponent<UIPanel> ().alpha = 1;
			panelJoystickAcceleration.gameObject.SetActive (false);
			panelAccelerometerAcceleration.gameObject.SetActive (true);
			if(loc.currentLanguage == "Chinese"){
				labelSteering.text = stringSteeringAccelerometerChinese;
			}else{
				labelSteering.text = stringSteeringAccelerometer;
			}
		} else {
			spriteSteeringAccelerometer.GetComponent<UIPanel> ().alpha = 0;
			spriteSteeringJoystick.GetComponent<UIPanel> ().alpha = 1;
			panelAccelerometerAcceleration.gameObject.SetActive (false);
			panelJoystickAcceleration.gameObject.SetActive (true);
			if(loc.currentLanguage == "Chinese"){
				labelSteering.text = stringSteeringJoystickChinese;
			}else{
				labelSteering.text = stringSteeringJoystick;
			}
		}
	}

	private void SetAccelerationControlState ()
	{
		//Pedal
		if (GetPreference ("MANUAL_ACCELERATION") == 0) {
			// MANUAL_ACCELERATION 0 selects the paddle option. 1 selects accelerometer, and any
			// other value selects automatic, which clears the label. A selection is shown by
			// setting the UIPanel alpha of the option sprites to 1 and the others to 0.
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 1;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 0;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationPaddleChinese;
			}else{
				labelAccelaration.text = stringAccelerationPaddle;
			}
		} else if (GetPreference ("MANUAL_ACCELERATION") == 1) {
			// The stored value is read a second time here; after the first read it is known to
			// exist.
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 1;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 1;
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 0;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationAccelerometerChinese;
			}else{
				labelAccelaration.text = stringAccelerationAccelerometer;
			}
		} else {
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 1;
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 1;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 0;
			labelAccelaration.text = stringAccelerationAutomatic;
		}
	}

	//Accelerometer 1
	private void AccelerationAccelerometer2 ()
	{
		// An alpha of 0 means this option is not selected yet, so tapping the option that is
		// already selected does nothing and sets no analytics flag. Only the on-screen state and
		// the flag change here; this method writes no preference.
		if (spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 1;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationAccelerometerChinese;
			}else{
				labelAccelaration.text = stringAccelerationAccelerometer;
			}
		}
	}
	//Automatic 1
	private void AccelerationAutomatic2 ()
	{
		// Same guard as the other options; the automatic choice clears the acceleration label.
		if (spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 1;
			labelAccelaration.text = stringAccelerationAutomatic;
		}
	}

	//Accelerometer 2
	private void AccelerationAccelerometer3 ()
	{
		// Three-way group: the accelerometer, automatic and paddle sprites are mutually exclusive,
		// so selecting one clears the other two.
		if (spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 1;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationAccelerometerChinese;
			}else{
				labelAccelaration.text = stringAccelerationAccelerometer;
			}
		}
	}
	//Automatic 2
	private void AccelerationAutomatic3 ()
	{
		// Clears both other options in the three-way group and empties the label.
		if (spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 1; 
			labelAccelaration.text = stringAccelerationAutomatic;
		}
	}
	//Pedal
	private void AccelerationPaddle3 ()
	{
		// Paddle choice of the three-way group, with the label in the current language.
		if (spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationPaddle3.GetComponent<UIPanel> ().alpha = 1;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationPaddleChinese;
			}else{
				labelAccelaration.text = stringAccelerationPaddle;
			}
		}
	}

	/// <summary>
	/// Opens the in-app panel from the home screen. panelPrevious stays null, so Back from here
	/// goes to the home branch.
	/// </summary>
	private void AddOns ()
	{
		FlurryAndChartBoost.LogFlurry ("InApps");
		PlayButtonClickClip ();
		OpenPanel (panelInapp);
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("InApps");
		}
		// Example: a balance of 12345.6 is formatted with no decimals and a group separator,
		// giving "$12,346" in a culture that uses commas.
		labelInAppCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
		imageButtonSettings.gameObject.SetActive (true);
		imageButtonSound.gameObject.SetActive (false);
	}

	/// <summary>
	/// Works through one fixed chain. A stored panelPrevious (in-app opened from car or track) wins
	/// first, then track goes back to car, location goes back to track, and any other panel returns
	/// to home. In the home branch, pending analytics are sent first. If both flags are set, only
	/// the settings event is sent and the sound flag waits for a later call.
	/// </summary>
	private void Back ()
	{
		PlayButtonClickClip ();
		if (panelPrevious != null) {
			// Only car is checked by name; any other stored panel is treated as the track screen
			// when refreshing coins and logging.
			if (panelPrevious == panelCar) {
				labelCarCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
				FlurryAndChartBoost.LogFlurry ("Garage");
				if (showAds) {
					FlurryAndChartBoost.showInterstitialChartBoost ("Garage");
				}
			} else {
				labelTrackCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
				FlurryAndChartBoost.LogFlurry ("TrackSelection");
				if (showAds) {
					FlurryAndChartBoost.showInterstitialChartBoost ("TrackSelection");
				}
			}
			panelCurrent.gameObject.SetActive (false);
			panelCommon.gameObject.SetActive (false);
			panelPrevious.gameObject.SetActive (true);
			panelCurrent = panelPrevious;
			// Cleared so the next Back goes through the normal chain instead of returning to the
			// in-app source again.
			panelPrevious = null;
		}
		else if (panelCurrent == panelTrack) {
			// The garage is logged and shown only if it was not already active, so panelCurrent
			// then still points at the hidden track panel.
			labelCarCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
			panelCurrent.gameObject.SetActive (false);
			panelCommon.gameObject.SetActive (false);
			if (!panelCar.gameObject.activeSelf) {
				panelCar.gameObject.SetActive (true);
				panelCurrent = panelCar;
				FlurryAndChartBoost.LogFlurry ("Garage");
				if (showAds) {
					FlurryAndChartBoost.showInterstitialChartBoost ("Garage");
				}
			}
		} else if (panelCurrent == panelLocation) {
			// Same pattern one level deeper: location goes back to track.
			panelCurrent.gameObject.SetActive (false);
			panelCommon.gameObject.SetActive (false);
			if (!panelTrack.gameObject.activeSelf) {
				panelTrack.gameObject.SetActive (true);
				panelCurrent = panelTrack;
				FlurryAndChartBoost.LogFlurry ("TrackSelection");
				if (showAds) {
					FlurryAndChartBoost.showInterstitialChartBoost ("TrackSelection");
				}
			}
		} else {
			if (flurrySettingsChanged) {
				FlurrySettings ();
			} else if (flurrySoundChanged) {
				FlurrySound ();
			} 
			panelCurrent.gameObject.SetActive (false);
			imageButtonHelp.gameObject.SetActive (true);
			panelCommon.gameObject.SetActive (false);
			// Home is logged and re-shown only when it is not already visible.
			if (!panelHomeScreen.gameObject.activeSelf) {
				FlurryAndChartBoost.LogFlurry ("Home");
				if (showAds) {
					FlurryAndChartBoost.showInterstitialChartBoost ("Home");
				}
				panelHomeScreen.gameObject.SetActive (true);
				panelCurrent = panelHomeScreen;
				labelInAppCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
			}
		}
	}

	private void CarColor ()
	{
		PlayButtonClickClip ();
	}

	private void CarLeft ()
	{
		PlayButtonClickClip ();
	}

	private void CarRight ()
	{
		PlayButtonClickClip ();
	}

	/// <summary>
	/// Goes from car to track directly, without OpenPanel's active check, and logs the track screen
	/// on every call.
	/// </summary>
	private void CarSelect ()
	{
		labelTrackCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
		PlayButtonClickClip ();
		panelCar.gameObject.SetActive (false);
		panelTrack.gameObject.SetActive (true);
		panelCurrent = panelTrack;
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("TrackSelection");
		}
		FlurryAndChartBoost.LogFlurry ("TrackSelection");
	}

	/// <summary>
	/// Opens the garage from the current panel. The coins label is refreshed even when the garage
	/// is already showing.
	/// </summary>
	private void CustomRace ()
	{
		FlurryAndChartBoost.LogFlurry ("Garage");
		PlayButtonClickClip ();
		labelCarCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
		if (!panelCar.gameObject.activeSelf) {
			panelCurrent.gameObject.SetActive (false);
			panelCar.gameObject.SetActive (true);
			panelCurrent = panelCar;
			if (showAds) {
				FlurryAndChartBoost.showInterstitialChartBoost ("Garage");
			}
		}
	}

	/// <summary>
	/// Toggles only which button is visible and marks a sound event as pending; the Effect
	/// preference is not written here.
	/// </summary>
	private void EffectsOnOff ()
	{
		flurrySoundChanged = true;
		if (buttonEffectsOn.gameObject.activeSelf) {
			buttonEffectsOn.gameObject.SetActive (false);
			buttonEffectsOff.gameObject.SetActive (true);
		} else {
			buttonEffectsOff.gameObject.SetActive (false);
			buttonEffectsOn.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Sends the stored settings, not the on-screen selection, because the values are read back
	/// from PlayerPrefs. Acceleration uses the same 0 / 1 / other mapping as
	/// SetAccelerationControlState.
	/// </summary>
	private void FlurrySettings ()
	{
		flurrySettingsChanged = false;
		settingsDictionary.Clear ();
		sensitivityOffset = GetPreference ("SensitivityOffset", string.Empty);
		if (GetPreference ("MANUAL_ACCELERATION") == 0) {
			accelarationSelected = "Paddle";
		} else if (GetPreference ("MANUAL_ACCELERATION") == 1) {
			accelarationSelected = "Accelerometer";
		} else {
			accelarationSelected = "Automatic";
		}
		if (GetPreference ("Control") == 1) {
			steeringSelected = "Accelerometer";
		} else {
			steeringSelected = "Joystick";
		}
		// Concatenation with an empty string turns the float into text, for example 1.0 becomes
		// "1".
		settingsDictionary.Add ("Sensitivity", "" + sensitivityOffset);
		settingsDictionary.Add ("Steering", steeringSelected);
		settingsDictionary.Add ("Accelaration", accelarationSelected);
		FlurryAndChartBoost.LogFlurry ("SettingsChanged", settingsDictionary);
	}

	/// <summary>
	/// Builds the sound event from the stored Effect and Sound preferences, where 1 means On and
	/// anything else means Off.
	/// </summary>
	private void FlurrySound ()
	{
		flurrySoundChanged = false;
		soundDictionary.Clear ();
		if (GetPreference ("Effect") == 1) {
			effectsSelected = "On";
		} else {
			effectsSelected = "Off";
		}
		if (GetPreference ("Sound") == 1) {
			soundSelected = "On";
		} else {
			soundSelected = "Off";
		}
		soundDictionary.Add ("Effects", effectsSelected);
		soundDictionary.Add ("Sound", soundSelected);
		FlurryAndChartBoost.LogFlurry ("SoundChanged", soundDictionary);
	}

	/// <summary>
	/// Help, Settings and Sound each send at most one pending analytics event before switching,
	/// then set the top buttons so the one for the panel now shown is hidden.
	/// </summary>
	private void Help ()
	{
		if (flurrySettingsChanged) {
			FlurrySettings ();
		} else if (flurrySoundChanged) {
			FlurrySound ();
		}
		FlurryAndChartBoost.LogFlurry ("Help");
		PlayButtonClickClip ();
		OpenPanel (panelHelp);
		imageButtonSettings.gameObject.SetActive (true);
		imageButtonSound.gameObject.SetActive (false);
		imageButtonHelp.gameObject.SetActive (false);
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("Help");
		}
	}

	private void LeaderBoard ()
	{
		Debug.Log ("LeaderBoards Click");
		// GooglePlayScript is looked up on the main camera in Start, so that component must be
		// present there.
		GooglePlayScript.LoadLeaderboard (); 
	}

	private void LocationSelect ()
	{
		// Hides the banner and turns off the menu audio before the loading scene replaces this
		// one. LocationSelectButton below does the same.
		if (showAds) {
			MoPubAndroid.hideBanner (true);
		}
		AudioSource soundSource = GameObject.Find ("AudioListener").GetComponent (typeof(AudioSource)) as AudioSource;
		soundSource.enabled = false;
		Application.LoadLevel ("LoadingScene2");
	}

	private void LocationSelectButton ()
	{
		if (showAds) {
			MoPubAndroid.hideBanner (true);
		}
		AudioSource soundSource = GameObject.Find ("AudioListener").GetComponent (typeof(AudioSource)) as AudioSource;
		soundSource.enabled = false;
		Application.LoadLevel ("LoadingScene2");
	}

	private void MultiPlayer ()
	{
		PlayButtonClickClip ();
	}

	/// <summary>
	/// Records the car panel as the in-app panel's source, so Back returns there instead of going
	/// home.
	/// </summary>
	private void PlusCar ()
	{
		FlurryAndChartBoost.LogFlurry ("InApps");
		PlayButtonClickClip ();
		OpenPanel (panelInapp);
		imageButtonSettings.gameObject.SetActive (true);
		imageButtonSound.gameObject.SetActive (false);
		panelPrevious = panelCar;
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("InApps");
		}
		labelInAppCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
	}

	/// <summary>
	/// Same as PlusCar, but Back returns to the track panel.
	/// </summary>
	private void PlusTrack ()
	{
		FlurryAndChartBoost.LogFlurry ("InApps");
		PlayButtonClickClip ();
		OpenPanel (panelInapp);
		imageButtonSettings.gameObject.SetActive (true);
		imageButtonSound.gameObject.SetActive (false);
		panelPrevious = panelTrack;
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("InApps");
		}
		labelInAppCoins.text = "$" + string.Format ("{0:n0}", GetVartualCurrencyAmount ());
	}

	/// <summary>
	/// Same scene change as LocationSelect, plus a click sound, which plays from this object's own
	/// AudioSource rather than the one being turned off.
	/// </summary>
	private void QuickRace ()
	{
		PlayButtonClickClip ();
		AudioSource soundSource = GameObject.Find ("AudioListener").GetComponent (typeof(AudioSource)) as AudioSource;
		soundSource.enabled = false;
		if (showAds) {
			MoPubAndroid.hideBanner (true);
		}
		Application.LoadLevel ("LoadingScene2");
	}

	private void SelectFromItunes ()
	{
		// Only marks a sound event as pending; nothing else changes here.
		flurrySoundChanged = true;
	}

	private void Settings ()
	{
		if (flurrySettingsChanged) {
			FlurrySettings ();
		} else if (flurrySoundChanged) {
			FlurrySound ();
		}
		FlurryAndChartBoost.LogFlurry ("Settings");
		PlayButtonClickClip ();
		OpenPanel (panelSettings);
		imageButtonSettings.gameObject.SetActive (false);
		imageButtonSound.gameObject.SetActive (true);
		imageButtonHelp.gameObject.SetActive (true);
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("Settings");
		}
	}

	/// <summary>
	/// Marks a settings event as pending; FlurrySettings reads the sensitivity value back from
	/// PlayerPrefs when it sends it.
	/// </summary>
	private void Sensitivity ()
	{
		flurrySettingsChanged = true;
	}

	private void Sound ()
	{
		if (flurrySettingsChanged) {
			FlurrySettings ();
		} else if (flurrySoundChanged) {
			FlurrySound ();
		}
		FlurryAndChartBoost.LogFlurry ("Sound");
		OpenPanel (panelSound);
		imageButtonSettings.gameObject.SetActive (true);
		imageButtonSound.gameObject.SetActive (false);
		PlayButtonClickClip ();
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("Sound");
		}
	}

	private void SoundOnOff ()
	{
		// Mirrors EffectsOnOff for the Sound buttons: only visibility and the pending flag change.
		flurrySoundChanged = true;
		if (buttonSoundOn.gameObject.activeSelf) {
			buttonSoundOn.gameObject.SetActive (false);
			buttonSoundOff.gameObject.SetActive (true);
		} else {
			buttonSoundOff.gameObject.SetActive (false);
			buttonSoundOn.gameObject.SetActive (true);
		}
	}

	private void SteeringAccelerometer ()
	{
		// Switching steering also swaps which acceleration panel is visible, matching
		// SetControlState for Control = 1.
		if (spriteSteeringAccelerometer.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteSteeringJoystick.GetComponent<UIPanel> ().alpha = 0;
			spriteSteeringAccelerometer.GetComponent<UIPanel> ().alpha = 1;
			panelJoystickAcceleration.gameObject.SetActive (false);
			panelAccelerometerAcceleration.gameObject.SetActive (true);
			if(loc.currentLanguage == "Chinese"){
				labelSteering.text = stringSteeringAccelerometerChinese;
			}else{
				labelSteering.text = stringSteeringAccelerometer;
			}
		}
	}

	private void SteeringJoystick ()
	{
		// Selecting joystick steering also resets the two-option acceleration group to
		// accelerometer and updates its label.
		if (spriteSteeringJoystick.GetComponent<UIPanel> ().alpha == 0) {
			flurrySettingsChanged = true;
			spriteSteeringAccelerometer.GetComponent<UIPanel> ().alpha = 0;
			spriteSteeringJoystick.GetComponent<UIPanel> ().alpha = 1;
			panelAccelerometerAcceleration.gameObject.SetActive (false);
			panelJoystickAcceleration.gameObject.SetActive (true);
			if(loc.currentLanguage == "Chinese"){
				labelSteering.text = stringSteeringJoystickChinese;
			}else{
				labelSteering.text = stringSteeringJoystick;
			}
			spriteAccelerationAutomatic2.GetComponent<UIPanel> ().alpha = 0;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel> ().alpha = 1;
			if(loc.currentLanguage == "Chinese"){
				labelAccelaration.text = stringAccelerationAccelerometerChinese;
			}else{
				labelAccelaration.text = stringAccelerationAccelerometer;
			}
		}
	}

	/// <summary>
	/// Track to location. It does not check whether the location panel is already active, and it
	/// plays no click sound. TrackSelectButton below is the same.
	/// </summary>
	private void TrackSelect ()
	{
		panelTrack.gameObject.SetActive (false);
		panelLocation.gameObject.SetActive (true);
		panelCurrent = panelLocation;
		FlurryAndChartBoost.LogFlurry ("LocationSelection");
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("LocationSelection");
		}
	}

	private void TrackSelectButton ()
	{
		panelTrack.gameObject.SetActive (false);
		panelLocation.gameObject.SetActive (true);
		panelCurrent = panelLocation;
		FlurryAndChartBoost.LogFlurry ("LocationSelection");
		if (showAds) {
			FlurryAndChartBoost.showInterstitialChartBoost ("LocationSelection");
		}
	}

	private void MoreGames ()
	{
		// This and the purchase-button handlers below only log a click event and play the click
		// sound.
		FlurryAndChartBoost.LogFlurry ("Click More Games");
		PlayButtonClickClip ();
	}

	private void RestorePurchases ()
	{
		FlurryAndChartBoost.LogFlurry ("Click Restore Purchase");
		PlayButtonClickClip ();
	}

	private void AdRemoval ()
	{
		FlurryAndChartBoost.LogFlurry ("Click AdRemoval");
		PlayButtonClickClip ();
	}

	private void GoldPack ()
	{
		FlurryAndChartBoost.LogFlurry ("Click Gold Pack");
		PlayButtonClickClip ();
	}

	private void SilverPack ()
	{
		FlurryAndChartBoost.LogFlurry ("Click Silver Pack");
		PlayButtonClickClip ();
	}

	private void BronzePack ()
	{
		FlurryAndChartBoost.LogFlurry ("Click BronzePack");
		PlayButtonClickClip ();
	}


	/// <summary>
	/// Reads an integer setting. A missing key is first written as 0, so later HasKey checks
	/// succeed and the call returns 0.
	/// </summary>
	private int GetPreference (string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// Float version: the string parameter is never read and only selects this overload. A missing
	/// key is written as 1.0 and returned.
	/// </summary>
	private float GetPreference (string key, string Float)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 1.0f);
		}
		return PlayerPrefs.GetFloat(key);
	}

	private void SetPreference (string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}

	private void SetPreference (string key, float v)
	{
		PlayerPrefs.SetFloat (key, v);
	}

	/// <summary>
	/// Reads the coin balance as a float. A missing key is written as 0 before the read.
	/// </summary>
	private float GetVartualCurrencyAmount ()
	{
		if (!PlayerPrefs.HasKey("VartualAmount"))
		{
			PlayerPrefs.SetFloat("VartualAmount", 0);
		}
		return PlayerPrefs.GetFloat("VartualAmount");
	}
}
