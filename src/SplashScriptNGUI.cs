/*
 * Shows a connecting popup once a multiplayer match is found. Start hides the panel. Update then
 * polls a shared Constants flag every frame, and while the flag is set it activates the panel and
 * rewrites its label.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScriptNGUI : MonoBehaviour
{
	public UIPanel PanelPopUpMultiPlayer;

	public UILabel labelMultiPlayer;

	public virtual void Start()
	{
		PanelPopUpMultiPlayer.gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		if (Constants.isMultiPlayerFoundMatch)
		{
			CreateConnectingPopUp();
		}
	}

	public virtual void CreateConnectingPopUp()
	{
		PanelPopUpMultiPlayer.gameObject.SetActive(true);
		// A slow connection adds a warning about being out of sync to the label text.
		if (Constants.isConnectionSlow)
		{
			labelMultiPlayer.text = "Match Found Connecting with player(s), Please wait...You seem to be on a low-bandwidth connection or behind a firewall. Your game may be out of synch with the opponent(s).";
		}
		else
		{
			labelMultiPlayer.text = "Match Found Connecting with player(s), Please wait...";
		}
	}

	public virtual int GetPreference(string key)
	{
		// A missing key is stored as 0 first, so reads return 0 until it is set.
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

	public virtual void SetPreference(string key, float v)
	{
		PlayerPrefs.SetFloat(key, v);
	}

	public virtual void Main()
	{
	}
}
