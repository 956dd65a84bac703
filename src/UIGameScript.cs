/*
 * Runs the in-race screens: a start countdown, the race controls, pause, settings and a quit
 * popup. It toggles panel visibility and keeps every player setting in PlayerPrefs: steering
 * ("Control"), acceleration mode ("MANUAL_ACCELERATION"), sound, effects and sensitivity. Start
 * reads those settings to choose which on-screen controls appear, then runs the StartRace
 * coroutine. Button handlers update the preference and the settings visuals, and set
 * settingsChanged. BackSettings then reports the new settings to Flurry through
 * FlurryAndChartBoost. Pause stores the steering mode in control so that Resume can tell whether
 * the player switched to joystick steering while paused.
 */
using UnityEngine;
using System.Collections;
using Chartboost;
using System.Collections.Generic;

public class UIGameScript:MonoBehaviour 
{
	
	//audio
	public AudioClip buttonClickAudioClip;
	private AudioSource buttonClickAudioSource;

	private string stringAccelerationAccelerometer="Tilt your device forward/backward to control acceleration";
	private string stringAccelerationAutomatic=string.Empty;
	private string stringAccelerationPaddle="Use on-screen right paddle to control acceleration";
	private string stringSteeringAccelerometer="Tilt your device left/right to control steering";
	private string stringSteeringJoystick="Use on-screen arrow buttons to control steering";
	
	private string stringAccelerationAccelerometerChinese="倾斜你的设备向前/向后控制加速度";
	private string stringAccelerationPaddleChinese="使用屏幕上的右桨控制加速度";
	private string stringSteeringAccelerometerChinese="倾斜你的设备的左/右来控制转向";
	private string stringSteeringJoystickChinese="使用屏幕上的箭头按钮来控制转向";
	
	/// <summary>
	/// Reused for each settings report; FlurrySettings clears it before adding keys, because
	/// Dictionary.Add throws on a key that is already present.
	/// </summary>
	private Dictionary<string,string> settingsDictionary=new Dictionary<string,string>();
	
	private GooglePlay GooglePlayScript;
	
	/// <summary>
	/// Mirrors the "SensitivityOffset" preference; it is 1 when the key has never been written,
	/// because the float GetPreference stores 1.0 for a missing key.
	/// </summary>
	private float SensitivityOffset=1;
	/// <summary>
	/// Distance in local units that a control sprite drops on press and rises on release. With
	/// y=100, AccelaratePress gives 95 and AccelarateRelease returns it to 100.
	/// </summary>
	private float buttonPositionChange=5;
	
	//ui
	public UIButton buttonAccelarate;
	public UIButton buttonBrake;
	public UIButton butoonLeftTurn;
	public UIButton buttonRightTurn;
	public UIButton buttonEffectsOff;
	public UIButton buttonEffectsOn;
	public UIButton buttonPause;
	public UIButton buttonQuit;
	public UIButton buttonSoundOff;
	public UIButton buttonSoundOn;
	public UIButton buttonSteeringAccelerometer;
	public UIButton buttonSteeringJoystick;
	public UILabel labelSteering;
	public UILabel labelAccelaration;
	
	public UIPanel panelPause;
	public UIPanel panelRace;
	public UIPanel panelResult;
	public UIPanel panelSettings;
	public UIPanel panelStartRace;
	public UIPanel panelAccelerometerAcceleration;
	public UIPanel panelJoystickAcceleration;
	public UIPanel panelQuitPopUp;
	public UIPanel panelPauseButtons;
	
	/// <summary>
	/// Tracks which top-level panel is showing, so BackSettings can hide whichever panel is current
	/// before opening pause.
	/// </summary>
	private UIPanel panelCurrent;

	public UISlider sliderSensitivity;

	public UISprite spriteAccelerationAccelerometer2;
	public UISprite spriteAccelerationAutomatic2;
	public UISprite spriteAccelerationAccelerometer3;
	public UISprite spriteAccelerationAutomatic3;
	public UISprite spriteAccelerationPaddle3;
	public UISprite spriteSteeringAccelerometer;
	public UISprite spriteSteeringJoystick;
	public UISprite spriteBrakeLeft;
	public UISprite spriteBrakeRight;

	public UILabel labelBrakes;
	public UISprite spriteAccelarate;
	public UISprite spriteBrake;
	public UITexture textureCountDown;

	public UITexture settingsBG;
	private Localization loc;

	/// <summary>
	/// Value of "Control" captured in Pause; Resume compares it with the current value to decide
	/// whether to replay the brake hint.
	/// </summary>
	private int control;
	
	/// <summary>
	/// Set by every settings handler and cleared by FlurrySettings, so BackSettings sends a full
	/// report only when something was touched.
	/// </summary>
	private bool settingsChanged;

	void OnEnable()
	{
		// The three refresh methods are subscribed here and removed in OnDisable as a matched set,
		// so a language change redraws steering text, acceleration text and the settings
		// background only while this object is enabled.
		LanguageSelection.onLanguageChangeEvent+=SetControlState;
		LanguageSelection.onLanguageChangeEvent+=SetAccelerationControlState;
		LanguageSelection.onLanguageChangeEvent+=UpdateSettingsBackground;
	}

	void OnDisable()
	{
		LanguageSelection.onLanguageChangeEvent-=SetControlState;
		LanguageSelection.onLanguageChangeEvent-=SetAccelerationControlState;
		LanguageSelection.onLanguageChangeEvent-=UpdateSettingsBackground;
	}
	
	/// <summary>
	/// Flips "LANGUAGE_SELECTION" between 0 and 1. A missing key first reads as 1, so the first
	/// call stores 0.
	/// </summary>
	void LanguageSelectionGameScene()
	{
		if (GetPreference("LANGUAGE_SELECTION")==1)
		{
			SetPreference("LANGUAGE_SELECTION",0);
		}
		else
		{
			SetPreference("LANGUAGE_SELECTION",1);
		}
	}

	void Start()
	{
		loc=Localization.instance;
		// The settings popup art has a separate Chinese texture, loaded by path from Resources;
		// UpdateSettingsBackground repeats this choice when the language changes.
		if(loc.currentLanguage=="Chinese")
		{
			settingsBG.mainTexture=Resources.Load("SettingsGameScene/sound settings popup_Chinese") as Texture;
		}
		else
		{
			settingsBG.mainTexture=Resources.Load("SettingsGameScene/sound settings popup") as Texture;
		}
		
		GooglePlayScript=Camera.main.GetComponent<GooglePlay>();
		buttonClickAudioSource=gameObject.GetComponent<AudioSource>();
		
		// Every panel except the start panel begins hidden, and StartRace turns the race panel on
		// once the countdown begins.
		panelPause.gameObject.SetActive(false);
		panelResult.gameObject.SetActive(false);
		panelSettings.gameObject.SetActive(false);
		panelRace.gameObject.SetActive(false);
				
		//start race
	
		panelStartRace.gameObject.SetActive(true);
		panelCurrent=panelStartRace;
		
		//set state
		
		//manual acceleration
		SetAccelerationControlState();
		
		//steering type
		SetControlState();
		
		SetSoundState();
		
		SetEffects();
		
		SetSensitivityOffset();
		
		// The brake hint starts invisible. It is made visible, and later faded by StartRace, only
		// in joystick steering (Control 2).
		labelBrakes.alpha=0;

		//control
		if 	(GetPreference("Control")!=2)
		{
			butoonLeftTurn.gameObject.SetActive(false);
			buttonRightTurn.gameObject.SetActive(false);
			spriteBrakeLeft.gameObject.SetActive(false);
			spriteBrakeRight.gameObject.SetActive(false);
			buttonBrake.gameObject.SetActive(true);

		}
		else
		{
			butoonLeftTurn.gameObject.SetActive(true);
			buttonRightTurn.gameObject.SetActive(true);
			spriteBrakeLeft.gameObject.SetActive(true);
			spriteBrakeRight.gameObject.SetActive(true);
			labelBrakes.alpha=1;
			buttonBrake.gameObject.SetActive(false);
		}

		//accelartion
		if (GetPreference("MANUAL_ACCELERATION")!=0 || GetPreference("Control")!=1)
		{
			buttonAccelarate.gameObject.SetActive(false);
		}
		else
		{
			buttonAccelarate.gameObject.SetActive(true);
		}


		// Multiplayer swaps the pause button for a quit button, so a multiplayer race never calls
		// Pause or sets timeScale to 0.
		if(GetPreference("MultiPlayer")==1)
		{
			buttonPause.gameObject.SetActive(false);
			buttonQuit.gameObject.SetActive(true);
		}
		else
		{
			buttonQuit.gameObject.SetActive(false);
			buttonPause.gameObject.SetActive(true);
		}



		StartCoroutine(StartRace());
	}

	/// <summary>
	/// The string argument only selects the float overload of GetPreference; its value is not read.
	/// </summary>
	void SetSensitivityOffset()
	{
		SensitivityOffset=GetPreference("SensitivityOffset",string.Empty);
		sliderSensitivity.value=SensitivityOffset;
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so a Pause that sets timeScale to 0 also halts this
	/// countdown. The start panel closes 6.2 scaled seconds after Start (1.2 + 5).
	/// </summary>
	IEnumerator StartRace () 
	{
		panelRace.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1.2f);
		
		if (GetPreference("Control")!=2)
		{

		}
		else
		{
			// In joystick steering the brake hint's TweenAlpha plays forward after the first 1.2
			// seconds; the other steering mode does nothing at this point.
			labelBrakes.GetComponent<TweenAlpha>().PlayForward();
		}

		yield return new WaitForSeconds(5);
		
		panelStartRace.gameObject.SetActive(false);
		panelCurrent=panelRace;
	}
	
	public void PlayButtonClickClip()
	{
		// The click sound plays only while "Effect" is not 0; a key that was never set reads as 1,
		// so the sound plays.
		if (GetPreference("Effect")==0)
		{
			return;
		}
		buttonClickAudioSource.clip=buttonClickAudioClip;
		buttonClickAudioSource.volume=1;
		buttonClickAudioSource.Play();
	}



	/// <summary>
	/// SetSoundState and SetEffects make the On/Off buttons match the stored preference at startup.
	/// The toggle handlers later flip the buttons and the preference separately.
	/// </summary>
	void SetSoundState()
	{
		if (GetPreference("Sound")==1)
		{
			buttonSoundOn.gameObject.SetActive(true);
			buttonSoundOff.gameObject.SetActive(false);
		}
		else
		{
			buttonSoundOn.gameObject.SetActive(false);
			buttonSoundOff.gameObject.SetActive(true);
		}
	}
	
	void SetEffects()
	{
		if (GetPreference("Effect")==1)
		{
			buttonEffectsOn.gameObject.SetActive(true);
			buttonEffectsOff.gameObject.SetActive(false);
		}
		else
		{
			buttonEffectsOn.gameObject.SetActive(false);	
			buttonEffectsOff.gameObject.SetActive(true);
		}
	}

	void UpdateSettingsBackground()
	{
		if(loc.currentLanguage=="Chinese")
		{
			settingsBG.mainTexture=Resources.Load("SettingsGameScene/sound settings popup_Chinese") as Texture;
		}
		else
		{
			settingsBG.mainTexture=Resources.Load("SettingsGameScene/sound settings popup") as Texture;
		}
	}

	/// <summary>
	/// Control 1 selects the accelerometer steering sprite and panelAccelerometerAcceleration; any
	/// other value selects the joystick variants. The label text follows the current language.
	/// </summary>
	void SetControlState()
	{
		if (GetPreference("Control")==1)
		{
			spriteSteeringJoystick.GetComponent<UIPanel>().alpha=0;
			spriteSteeringAccelerometer.GetComponent<UIPanel>().alpha=1;

			panelJoystickAcceleration.gameObject.SetActive(false);
			panelAccelerometerAcceleration.gameObject.SetActive(true);

			if(loc.currentLanguage=="Chinese")
			{
				labelSteering.text = stringSteeringAccelerometerChinese;
			}
			else
			{
				labelSteering.text= stringSteeringAccelerometer;
			}
		}
		else
		{
			spriteSteeringAccelerometer.GetComponent<UIPanel>().alpha=0;
			spriteSteeringJoystick.GetComponent<UIPanel>().alpha=1;

			panelAccelerometerAcceleration.gameObject.SetActive(false);
			panelJoystickAcceleration.gameObject.SetActive(true);

			if(loc.currentLanguage=="Chinese")
			{
				labelSteering.text = stringSteeringJoystickChinese;
			}
			else
			{
				labelSteering.text= stringSteeringJoystick;
			}

		}
	}

	/// <summary>
	/// MANUAL_ACCELERATION 0 is paddle, 1 is accelerometer, and any other value is automatic. The
	/// three-option sprites (suffix 3) include paddle, while the two-option sprites (suffix 2) have
	/// only accelerometer and automatic, so both sprites of the two-option group are hidden in
	/// paddle mode.
	/// </summary>
	void SetAccelerationControlState()
	{
		if (GetPreference("MANUAL_ACCELERATION")==0)
		{
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=1;
			
			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=0;

			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationPaddleChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationPaddle;
			}
		}
		else if (GetPreference("MANUAL_ACCELERATION")==1)
		{
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=1;

			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=1;
			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=0;

			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationAccelerometerChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationAccelerometer;
			}
		}
		else 
		{
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=1;

			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=1;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=0;
			labelAccelaration.text=stringAccelerationAutomatic;	
		}
	}
	
	void Update ()
	{
	}
	

	//settings button scripts
	void AccelerationAccelerometer2()
	{
		settingsChanged=true;
		SetPreference("MANUAL_ACCELERATION",1);
		if (spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha==0)
		{
			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=1;
			
			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationAccelerometerChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationAccelerometer;
			}
		}
	}
	
	void AccelerationAutomatic2()
	{
		settingsChanged=true;
		SetPreference("MANUAL_ACCELERATION",2);
		if (spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha==0)
		{
			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=1;
			labelAccelaration.text=stringAccelerationAutomatic;	
		}
	}
	
	void AccelerationAccelerometer3()
	{
		settingsChanged=true;
		SetPreference("MANUAL_ACCELERATION",1);
		if (spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha==0)
		{
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=1;

			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationAccelerometerChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationAccelerometer;
			}
		}
	}
	
	void AccelerationAutomatic3()
	{
		settingsChanged=true;
		SetPreference("MANUAL_ACCELERATION",2);
		if (spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha==0)
		{
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=1;
			
			labelAccelaration.text=stringAccelerationAutomatic;	
		}
	}
	
	void AccelerationPaddle3()
	{
		settingsChanged=true;
		SetPreference("MANUAL_ACCELERATION",0);
		if (spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha==0)
		{
			spriteAccelerationAccelerometer3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAutomatic3.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationPaddle3.GetComponent<UIPanel>().alpha=1;
			
			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationPaddleChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationPaddle;
			}
		}
	}

	void AccelaratePress()
	{
		spriteAccelarate.transform.localPosition=new Vector3(spriteAccelarate.transform.localPosition.x,spriteAccelarate.transform.localPosition.y-buttonPositionChange,spriteAccelarate.transform.localPosition.z);
	}

	void AccelarateRelease()
	{
		spriteAccelarate.transform.localPosition=new Vector3(spriteAccelarate.transform.localPosition.x,spriteAccelarate.transform.localPosition.y+buttonPositionChange,spriteAccelarate.transform.localPosition.z);
	}
	
	void BackSettings()
	{
		if (settingsChanged)
		{
			FlurrySettings();
		}
		else
		{
			FlurryAndChartBoost.LogFlurry("Settings Unchanged");
		}
		panelCurrent.gameObject.SetActive(false);
		panelPause.gameObject.SetActive(true);
		FlurryAndChartBoost.LogFlurry("Race Scene Pause");
		panelCurrent=panelPause;
	}

	void BrakePress()
	{
		spriteBrake.transform.localPosition=new Vector3(spriteBrake.transform.localPosition.x,spriteBrake.transform.localPosition.y-buttonPositionChange,spriteBrake.transform.localPosition.z);
	}
	
	void BrakeRelease()
	{
		spriteBrake.transform.localPosition=new Vector3(spriteBrake.transform.localPosition.x,spriteBrake.transform.localPosition.y+buttonPositionChange,spriteBrake.transform.localPosition.z);
	}

	void EffectsOnOff()
	{
		settingsChanged=true;
		// The button visibility is flipped from which button is active, and the preference is
		// flipped from its stored value. The two are kept in step only because SetEffects aligned
		// them in Start.
		if (buttonEffectsOn.gameObject.activeSelf)
		{
			buttonEffectsOn.gameObject.SetActive(false);
			buttonEffectsOff.gameObject.SetActive(true);
		}
		else
		{
			buttonEffectsOff.gameObject.SetActive(false);
			buttonEffectsOn.gameObject.SetActive(true);
		}

		// A missing key reads as 1 here, so the first toggle stores 0.
		if (GetPreference("Effect")==0)
		{
			SetPreference("Effect",1);
		}
		else
		{
			SetPreference("Effect",0);
		}
	}

	void FlurrySettings()
	{
		// Clearing the flag here means a later visit to settings reports again only if something
		// changes.
		settingsChanged=false;
		
		settingsDictionary.Clear();

		// Reloads sensitivity from PlayerPrefs rather than using the field, so the report shows
		// the stored value; it is added as text, for example "0.75".
		SensitivityOffset=GetPreference("SensitivityOffset",string.Empty);
			
		string accelaration;
		string steering;
		
		string effect;
		string sound;

		if (GetPreference("Effect")==1)
		{
			effect="On";
		}
		else
		{
			effect="Off";
		}

		if(GetPreference("Sound")==1)
		{
			sound="On";
		}
		else
		{
			sound="Off";
		}


		if (GetPreference("MANUAL_ACCELERATION")==0)
		{
			accelaration="Paddle";
		}
		else if (GetPreference("MANUAL_ACCELERATION")==1)
		{
			accelaration="Accelerometer";
		}
		else
		{
			accelaration="Automatic";
		}
		
		
		// Any Control value other than 1 is reported as "Joystick", matching the branch in
		// SetControlState.
		if (GetPreference("Control")==1)
		{
			steering="Accelerometer";
		}
		else
		{
			steering="Joystick";
		}
		
		settingsDictionary.Add("Sensitivity",string.Empty+SensitivityOffset);
		settingsDictionary.Add("Steering",steering);
		settingsDictionary.Add("Accelaration",accelaration);
		settingsDictionary.Add("Effects",effect);
		settingsDictionary.Add("Sound",sound);
		
		FlurryAndChartBoost.LogFlurry("SettingsChanged",settingsDictionary);
	}
	
	void LeaderBoard()
	{
		GooglePlayScript.LoadLeaderboard();
	}
	
	void MoreGames()
	{
		Chartboost.CBBinding.showMoreApps();
	}
	
	void HomeMenu()
	{
		panelPause.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Setting timeScale to 0 freezes scaled-time gameplay and coroutines, including StartRace's
	/// waits, until Resume or Restart set it back to 1.
	/// </summary>
	void Pause()
	{
		panelRace.gameObject.SetActive(false);
		panelPause.gameObject.SetActive(true);
		Time.timeScale=0;
		panelCurrent=panelPause;
		// Snapshot of the steering mode before the player can open settings from pause.
		control=GetPreference("Control");
	}
	
	void QuitPopUp()
	{
		// In multiplayer, Start shows buttonQuit instead of buttonPause, so panelPause may not be
		// open yet; it is activated here with the popup, and CancelPopUp hides it again.
		if (GetPreference("MultiPlayer")==1)
		{
			panelPause.gameObject.SetActive(true);
			panelPauseButtons.gameObject.SetActive(false);
			panelQuitPopUp.gameObject.SetActive(true);
		}
		else
		{
			panelPauseButtons.gameObject.SetActive(false);
			panelQuitPopUp.gameObject.SetActive(true);
		}
	}
	
	void CancelPopUp()
	{
		if (GetPreference("MultiPlayer")==1)
		{
			panelQuitPopUp.gameObject.SetActive(false);
			panelPauseButtons.gameObject.SetActive(true);
			panelPause.gameObject.SetActive(false);
		}
		else
		{
			panelQuitPopUp.gameObject.SetActive(false);
			panelPauseButtons.gameObject.SetActive(true);
		}
	}
	
	void Restart()
	{
		panelPause.gameObject.SetActive(false);
		panelRace.gameObject.SetActive(false);
		Time.timeScale=1;
		panelCurrent=panelRace;
		
		// Same accelerate-button rule as in Start and Resume, reapplied because settings may have
		// changed while paused.
		if (GetPreference("MANUAL_ACCELERATION")!=0 || GetPreference("Control")!=1)
		{
			buttonAccelarate.gameObject.SetActive(false);
		}
		else
		{
			buttonAccelarate.gameObject.SetActive(true);
		}
	}
	
	void Resume()
	{
		panelPause.gameObject.SetActive(false);
		panelRace.gameObject.SetActive(true);
		Time.timeScale=1;
		panelCurrent=panelRace;
		// Steering controls are rebuilt from the preference, because settings may have switched
		// steering mode while paused.
		if (GetPreference("Control")!=2)
		{

			butoonLeftTurn.gameObject.SetActive(false);
			buttonRightTurn.gameObject.SetActive(false);
			spriteBrakeLeft.gameObject.SetActive(false);
			spriteBrakeRight.gameObject.SetActive(false);
			buttonBrake.gameObject.SetActive(true);
			
		}
		else
		{
			butoonLeftTurn.gameObject.SetActive(true);
			buttonRightTurn.gameObject.SetActive(true);
			spriteBrakeLeft.gameObject.SetActive(true);
			spriteBrakeRight.gameObject.SetActive(true);
			buttonBrake.gameObject.SetActive(false);

			// The brake hint replays only when joystick steering was newly chosen during this
			// pause. For example, control=1 at Pause and Control=2 now shows and fades the hint;
			// control=2 at both points skips it.
			if (control!=2)
			{
				labelBrakes.alpha=1;
				labelBrakes.GetComponent<TweenAlpha>().PlayForward();
			}
		}
		//accelartion
		if (GetPreference("MANUAL_ACCELERATION")!=0 || GetPreference("Control")!=1)
		{
			buttonAccelarate.gameObject.SetActive(false);
		}
		else
		{
			buttonAccelarate.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the slider and stores it at once, so every slider change is written to PlayerPrefs.
	/// </summary>
	void Sensitivity()
	{
		settingsChanged=true;
		SensitivityOffset=sliderSensitivity.value;
		SetPreference("SensitivityOffset",SensitivityOffset);
	}
	
	void Settings()
	{
		FlurryAndChartBoost.LogFlurry("Race Scene Settings");
		panelPause.gameObject.SetActive(false);
		panelSettings.gameObject.SetActive(true);
		panelCurrent=panelSettings;
	}
	
	void SoundOnOff()
	{
		settingsChanged=true;
		if (buttonSoundOn.gameObject.activeSelf)
		{
			buttonSoundOn.gameObject.SetActive(false);
			buttonSoundOff.gameObject.SetActive(true);
		}
		else
		{
			buttonSoundOff.gameObject.SetActive(false);
			buttonSoundOn.gameObject.SetActive(true);
		}
		
		if (GetPreference("Sound")==0)
		{
			SetPreference("Sound",1);
		}
		else
		{
			SetPreference("Sound",0);
		}
	}

	void SteeringAccelerometer()
	{
		settingsChanged=true;
		// Unlike SteeringJoystick, this does not change MANUAL_ACCELERATION; a previously chosen
		// paddle or automatic mode stays as it was.
		SetPreference("Control",1);
		if (spriteSteeringAccelerometer.GetComponent<UIPanel>().alpha==0)
		{
			spriteSteeringJoystick.GetComponent<UIPanel>().alpha=0;
			spriteSteeringAccelerometer.GetComponent<UIPanel>().alpha=1;

			panelJoystickAcceleration.gameObject.SetActive(false);
			panelAccelerometerAcceleration.gameObject.SetActive(true);
			if(loc.currentLanguage=="Chinese")
			{
				labelSteering.text = stringSteeringAccelerometerChinese;
			}
			else
			{
				labelSteering.text= stringSteeringAccelerometer;
			}
		}
	}

	void SteeringJoystick()
	{
		settingsChanged=true;
		// Joystick steering forces accelerometer acceleration (1), so a previously chosen paddle
		// mode (0) is replaced. The two-option sprites are updated to match, but only when the
		// joystick sprite was hidden.
		SetPreference("Control",2);
		SetPreference("MANUAL_ACCELERATION",1);
		if (spriteSteeringJoystick.GetComponent<UIPanel>().alpha==0)
		{
			spriteSteeringAccelerometer.GetComponent<UIPanel>().alpha=0;
			spriteSteeringJoystick.GetComponent<UIPanel>().alpha=1;

			panelAccelerometerAcceleration.gameObject.SetActive(false);
			panelJoystickAcceleration.gameObject.SetActive(true);
			if(loc.currentLanguage=="Chinese")
			{
				labelSteering.text = stringSteeringJoystickChinese;
			}
			else
			{
				labelSteering.text= stringSteeringJoystick;
			}

			spriteAccelerationAutomatic2.GetComponent<UIPanel>().alpha=0;
			spriteAccelerationAccelerometer2.GetComponent<UIPanel>().alpha=1;

			if(loc.currentLanguage=="Chinese")
			{
				labelAccelaration.text=stringAccelerationAccelerometerChinese;
			}
			else
			{
				labelAccelaration.text=stringAccelerationAccelerometer;
			}
		}
	}
	
	/// <summary>
	/// A missing key is first written as 1, so every int setting defaults to 1; for example,
	/// "Sound" reads as on and "MultiPlayer" reads as 1 until something stores another value.
	/// </summary>
	int GetPreference(string key)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			SetPreference(key,1);
		}
		
		return PlayerPrefs.GetInt(key);
	}
	
	/// <summary>
	/// The float counterpart of GetPreference: it stores 1.0 for a missing key and then reads it
	/// back.
	/// </summary>
	float GetPreference(string key,string Float)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			SetPreference(key,1.0f);
		}
		
		return PlayerPrefs.GetFloat(key);
	}

	/// <summary>
	/// The int and float overloads are chosen by argument type. Passing 1 selects SetInt and
	/// passing 1.0f selects SetFloat, so a key must be read with the overload that matches how it
	/// was stored.
	/// </summary>
	void SetPreference(string key,int v)
	{
		PlayerPrefs.SetInt(key,v);
	}
	
	void SetPreference(string key,float v)
	{
		PlayerPrefs.SetFloat(key,v);
	}
}
