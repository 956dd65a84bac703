/*
 * Handles the sound and effects toggles, stored as integer PlayerPrefs in which a missing key
 * counts as 1. Start finds BaseGUIScriptNGUI and MediaPlayer on UIGameObject. Each toggle flips
 * its key between 0 and 1 and plays the button click clip. The sound toggle also sets mute on
 * BackgroundAudioScript on the AudioListener object.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundOptionScriptNGUI : MonoBehaviour
{
	public GUISkin Skin;

	public float SensitivityOffset;

	private BaseGUIScriptNGUI baseGUIScript;

	public MediaPlayer media;

	public SoundOptionScriptNGUI()
	{
		SensitivityOffset = 1f;
	}

	public virtual void Start()
	{
		baseGUIScript = (BaseGUIScriptNGUI)GameObject.Find("UIGameObject").GetComponent("BaseGUIScriptNGUI");
		media = (MediaPlayer)GameObject.Find("UIGameObject").GetComponent("MediaPlayer");
	}

	public virtual void SetSoundState()
	{
		if (GetPreference("Sound") == 1)
		{
		}
	}

	public virtual void SetEffects()
	{
		if (GetPreference("Effect") == 1)
		{
		}
	}

	public virtual void EffectsOnOff()
	{
		if (GetPreference("Effect") == 0)
		{
			SetPreference("Effect", 1);
			baseGUIScript.PlayButtonClickClip();
		}
		else
		{
			SetPreference("Effect", 0);
			baseGUIScript.PlayButtonClickClip();
		}
	}

	public virtual void SoundOnOff()
	{
		// Sound set to 1 passes false to SetMute, and Sound set to 0 passes true, so a stored 1
		// goes with unmuted audio.
		if (GetPreference("Sound") == 0)
		{
			SetPreference("Sound", 1);
			baseGUIScript.PlayButtonClickClip();
			SetAudioListenerActive(false);
		}
		else
		{
			SetPreference("Sound", 0);
			baseGUIScript.PlayButtonClickClip();
			SetAudioListenerActive(true);
		}
	}

	public virtual void SelectFromItunes()
	{
		baseGUIScript.PlayButtonClickClip();
	}

	public virtual void SetAudioListenerActive(bool isMuted)
	{
		// The audio object is looked up again on every call instead of being cached.
		BackgroundAudioScript backgroundAudioScript = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
		backgroundAudioScript.SetMute(isMuted);
	}

	public virtual int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			// A missing key is stored as 1 first, so both toggles start in state 1.
			SetPreference(key, 1);
		}
		return PlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// The value of the second argument is never read; the argument only picks this float overload.
	/// </summary>
	public virtual float GetPreference(string key, string Float)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 1f);
		}
		return PlayerPrefs.GetFloat(key);
	}

	public virtual void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}

	public virtual void SetPreference(string key, float v)
	{
		PlayerPrefs.SetFloat(key, v);
	}

	public virtual void Main()
	{
	}
}
