/*
 * Picks GUI style names from the screen width and keeps three flags that the Show methods raise.
 * It also reads and writes integer PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingScript : MonoBehaviour
{
	public bool isLoadingStart;

	public GUISkin Skin;

	public bool isHelpLoaderStart;

	public bool isGameLoading;

	private string loadingStyle;

	private string GameLoadingStyle;

	private string loading;

	public int xx;

	public int yy;

	public virtual void Start()
	{
		isLoadingStart = false;
		isHelpLoaderStart = false;
		loadingStyle = "Loading_Custom_iPad";
		GameLoadingStyle = "GameLoading_iPad";
		loading = "Loading_iPad";
		// The iPad names are the default; width 480 switches all three names to iPhone styles,
		// while 960 or 1136 changes only GameLoadingStyle.
		if (Screen.width == 480)
		{
			loadingStyle = "Loading_Custom_iPhone";
			GameLoadingStyle = "GameLoading_iPhone";
			loading = "Loading_iPhone";
		}
		if (Screen.width == 960 || Screen.width == 1136)
		{
			GameLoadingStyle = "GameLoading_iPhone2x";
		}
	}

	public virtual void ShowLoader()
	{
		isLoadingStart = true;
	}

	public virtual void ShowHelpLoader()
	{
		isHelpLoaderStart = true;
	}

	public virtual void ShowGameLoading()
	{
		isGameLoading = true;
	}

	public virtual int GetPreference(string key)
	{
		// A missing key is stored as 0 first, so the first read and every later one return 0.
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}

	public virtual void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}

	public virtual void Main()
	{
	}
}
