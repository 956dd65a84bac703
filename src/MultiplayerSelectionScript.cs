/*
 * Draws 100 by 50 Bluetooth and Wifi buttons on each OnGUI pass, at one half and three quarters of
 * the screen width, centred vertically.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerSelectionScript : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(2 * (Screen.width / 4), (Screen.height - 50) / 2, 100f, 50f), "Bluetooth"))
		{
		}
		if (GUI.Button(new Rect(3 * (Screen.width / 4), (Screen.height - 50) / 2, 100f, 50f), "Wifi"))
		{
		}
	}

	public virtual void Main()
	{
	}
}
