/*
 * Backs the control options screen. Button handlers play the click sound through BaseGUIScriptNGUI
 * and write integer preferences for steering mode (Control) and acceleration mode
 * (MANUAL_ACCELERATION). A slider reads and writes the float SensitivityOffset: Start loads the
 * saved value into it, Sensitivity copies changes back, and OnDisable saves the last value again.
 * Unset integer keys default to 1 and unset float keys to 1f, each written back on first read.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlOptionScript : MonoBehaviour
{
    public GUISkin Skin;

    public float SensitivityOffset = 1f;

    private BaseGUIScriptNGUI baseGUIScript;

    public MediaPlayer media;

    public UISlider sliderSensitivity;

    public virtual void Start()
    {
        baseGUIScript = (BaseGUIScriptNGUI)GameObject.Find("UIGameObject").
            GetComponent(
                "BaseGUIScriptNGUI");
        media = (MediaPlayer)GameObject.Find("UIGameObject").GetComponent(
            "MediaPlayer");
        SetSensitivityOffset();
    }

    public virtual void SetSensitivityOffset()
    {
        // The string argument only selects the float overload of GetPreference; its value is not
        // read.
        SensitivityOffset = GetPreference("SensitivityOffset", 
            string.Empty);
        sliderSensitivity.value = SensitivityOffset;
    }

    public virtual void Sensitivity()
    {
        SensitivityOffset = sliderSensitivity.value;
        SetPreference("SensitivityOffset", SensitivityOffset);
    }

    public virtual void SteeringAccelerometer()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("Control", 1);
    }

    public virtual void SteeringJoystick()
    {
        baseGUIScript.PlayButtonClickClip();
        // Joystick steering also sets MANUAL_ACCELERATION to 1, overwriting any earlier
        // acceleration choice.
        SetPreference("Control", 2);
        SetPreference("MANUAL_ACCELERATION", 1);
    }

    public virtual void AccelerationAccelerometer2()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("MANUAL_ACCELERATION", 1);
    }

    public virtual void AccelerationAutomatic2()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("MANUAL_ACCELERATION", 2);
    }

    /// <summary>
    /// The 2 and 3 variants store the same values; the 3 set adds a paddle option that stores 0.
    /// </summary>
    public virtual void AccelerationAccelerometer3()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("MANUAL_ACCELERATION", 1);
    }

    public virtual void AccelerationAutomatic3()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("MANUAL_ACCELERATION", 2);
    }

    public virtual void AccelerationPaddle3()
    {
        baseGUIScript.PlayButtonClickClip();
        SetPreference("MANUAL_ACCELERATION", 0);
    }

    public virtual void LanguageSelection()
    {
        // Toggles between 0 and 1. An unset key reads as 1, so the first call stores 0.
        if (GetPreference("LANGUAGE_SELECTION") == 1)
        {
            SetPreference("LANGUAGE_SELECTION", 0);
        }
        else
        {
            SetPreference("LANGUAGE_SELECTION", 1);
        }
    }

    public virtual void OnDisable()
    {
        SetPreference("SensitivityOffset", SensitivityOffset);
    }

    public virtual void SetAudioListenerActive(bool isMuted)
    {
        // Looks up the AudioListener object on every call rather than caching it.
        BackgroundAudioScript script = (BackgroundAudioScript)GameObject.Find(
            "AudioListener")
            .GetComponent(
                "BackgroundAudioScript");
        script.SetMute(isMuted);
    }

    public virtual int GetPreference(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            SetPreference(key, 1);
        }
        return PlayerPrefs.GetInt(key);
    }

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
}
