/*
 * Shows a turn arrow on the race HUD while an object named Plate is inside this trigger. The
 * trigger callbacks set a flag. Update then shows the shared SpriteLeftRight sprite with the left
 * or right arrow, chosen by whether this object is named LeftTurn or RightTurn; the Plate leaving
 * hides it, and so does Update while the Plate is inside a trigger of another name. Triggers the
 * Plate is not in leave the arrow alone.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowDirection : MonoBehaviour
{
	private bool isDirectionDisplayed;

	public Texture2D Right;

	public Texture2D Left;

	public string LeftDirectionString;

	public string RightDirectionString;

	private GameObject panelRace;

	private UISprite spriteLeftRight;

	public ShowDirection()
	{
		LeftDirectionString = "direction_left";
		RightDirectionString = "direction_right";
	}

	public virtual void Start()
	{
		panelRace = GameObject.Find("Root2DRace").transform.FindChild("Camera").FindChild("PanelRace").gameObject;
		// Start hides the arrow at first. Every child in this HUD path must exist, or the chained
		// lookups throw.
		spriteLeftRight = (UISprite)panelRace.transform.FindChild("AnchorCentre").FindChild("SpriteLeftRight").GetComponent(typeof(UISprite));
		spriteLeftRight.alpha = 0f;
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Only a collider named Plate clears the flag; other colliders leaving the trigger leave
		// it as it is.
		if (other.name == "Plate")
		{
			isDirectionDisplayed = false;
			spriteLeftRight.alpha = 0f;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "Plate")
		{
			isDirectionDisplayed = true;
		}
	}

	public virtual void Update()
	{
		if (isDirectionDisplayed && gameObject.name == "LeftTurn")
		{
			spriteLeftRight.alpha = 1f;
			spriteLeftRight.spriteName = LeftDirectionString;
		}
		else if (isDirectionDisplayed && gameObject.name == "RightTurn")
		{
			spriteLeftRight.alpha = 1f;
			spriteLeftRight.spriteName = RightDirectionString;
		}
		else if (isDirectionDisplayed)
		{
			spriteLeftRight.alpha = 0f;
		}
	}

	public virtual void Main()
	{
	}
}
