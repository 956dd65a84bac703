/*
 * Drives the race speed readout. FixedUpdate converts the rigidbody's speed into miles per hour
 * and writes it to three labels. A coroutine started in Start redraws a row of 18 bar sprites
 * every 0.4 seconds from the same speed field. Start must run first, because it finds the labels
 * and collects the bars under PanelTopRight.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SpeedoMeterScript : MonoBehaviour
{
	public Texture2D dialTex;

	public Texture2D needleTex;

	private Vector2 dialPos;

	public float topSpeed;

	public float stopAngle;

	public float topSpeedAngle;

	public float speed;

	public float sizeFactor;

	private float addHeight;

	private GameScript gameScript;

	public Vector2 centre;

	public Matrix4x4 savedMatrix;

	public float speedFraction;

	public float needleAngle;

	private GameObject panelRace;

	public GameObject panelTopRight;

	private UILabel labelSpeed;

	private UILabel labelSpeedGlowInner;

	private UILabel labelSpeedGlowOuter;

	public UISprite[] spriteBars;

	public float speedPercent;

	public float meterBars;

	public int meterBarsInt;

	public float meterBarsMax;

	public string spriteBlueTab;

	public string spriteEmptyTab;

	public string spriteRedTab;

	public SpeedoMeterScript()
	{
		savedMatrix = GUI.matrix;
		meterBarsMax = 18f;
		spriteBlueTab = "blueTab";
		spriteEmptyTab = "emptyTab";
		spriteRedTab = "redTab";
	}

	public virtual void Start()
	{
		gameScript = GameObject.Find("UIGameObject").GetComponent("GameScript") as GameScript;
		sizeFactor = 1f;
		panelRace = GameObject.Find("Root2DRace").transform.FindChild("Camera").FindChild("PanelRace").gameObject;
		labelSpeed = (UILabel)panelRace.transform.FindChild("AnchorTopRight").FindChild("PanelTopRight").FindChild("LabelSpeed").GetComponent(typeof(UILabel));
		labelSpeedGlowInner = (UILabel)panelRace.transform.FindChild("AnchorTopRight").FindChild("PanelTopRight").FindChild("LabelSpeedGlowInner").GetComponent(typeof(UILabel));
		labelSpeedGlowOuter = (UILabel)panelRace.transform.FindChild("AnchorTopRight").FindChild("PanelTopRight").FindChild("LabelSpeedGlowOuter").GetComponent(typeof(UILabel));
		panelTopRight = panelRace.transform.FindChild("AnchorTopRight").FindChild("PanelTopRight").gameObject;
		int barIndex = 0;
		// Bars are stored in child order. The coroutine writes indexes 0 to 17, so PanelTopRight
		// needs at least 18 SpriteBar children.
		spriteBars = new UISprite[20];
		foreach (Transform child in panelTopRight.transform)
		{
			if (child.name.Contains("SpriteBar"))
			{
				spriteBars[barIndex] = (UISprite)child.GetComponent(typeof(UISprite));
				spriteBars[barIndex].spriteName = spriteEmptyTab;
				barIndex++;
			}
		}
		// Widths of 960 or less, or exactly 1136, use addHeight 84. In that group, 480 also
		// doubles sizeFactor and adds 6 to stopAngle, and 960 sets sizeFactor to 1.25. Every
		// other width uses 104.
		if (Screen.width <= 960 || Screen.width == 1136)
		{
			if (Screen.width == 480)
			{
				sizeFactor = 2f;
				stopAngle += 6;
			}
			if (Screen.width == 960 || Screen.width == 1024)
			{
				sizeFactor = 1.25f;
			}
			addHeight = 84f;
		}
		else
		{
			addHeight = 104f;
		}
		// IsAdsRemoved equal to 1 overrides every width case with 15.
		if (PlayerPrefs.GetInt("IsAdsRemoved") == 1)
		{
			addHeight = 15f;
		}
		// The coroutine is started last so spriteBars is already filled when it first reads
		// the array.
		StartCoroutine(SpeedoMeter());
	}

	public virtual IEnumerator SpeedoMeter()
	{
		// The condition is checked on each resume; once isGameActive is false, the coroutine ends
		// and the bars stop refreshing.
		while (gameScript.isGameActive)
		{
			if (!(speed <= topSpeed))
			{
				speed = topSpeed;
			}
			// Example with topSpeed 120 and speed 60: speedPercent is 50 and meterBars is 18 / 100
			// * 50 = 9, so bars 0 to 8 turn blue and bars 9 to 17 empty. At speed 120, all 18
			// light: 0 to 14 blue and 15 to 17 red.
			speedPercent = speed / topSpeed * 100f;
			meterBars = meterBarsMax / 100f * speedPercent;
			meterBarsInt = UnityBuiltins.parseInt(meterBars);
			int i = 0;
			for (i = 0; i < meterBarsInt; i++)
			{
				if (i < 15)
				{
					spriteBars[i].spriteName = spriteBlueTab;
				}
				else
				{
					spriteBars[i].spriteName = spriteRedTab;
				}
			}
			// This loop starts where the first one stopped and empties the remaining bars up
			// to index 17.
			for (int j = i; j < meterBarsMax; j++)
			{
				spriteBars[j].spriteName = spriteEmptyTab;
			}
			yield return new WaitForSeconds(0.4f);
		}
	}

	public virtual void FixedUpdate()
	{
		if (gameScript.isGameActive)
		{
			// Velocity arrives in meters per second and is converted to miles per hour, so
			// topSpeed is in mph too. For example, 10 m/s becomes 22.37 mph and the labels show
			// 22.
			speed = Convert_Meters_Per_Second_To_Miles_Per_Hour(rigidbody.velocity.magnitude);
			labelSpeed.text = string.Empty + UnityBuiltins.parseInt(speed);
			labelSpeedGlowInner.text = string.Empty + UnityBuiltins.parseInt(speed);
			labelSpeedGlowOuter.text = string.Empty + UnityBuiltins.parseInt(speed);
		}
	}

	public virtual float Convert_Miles_Per_Hour_To_Meters_Per_Second(float value)
	{
		return value * 0.44704f;
	}

	public virtual float Convert_Meters_Per_Second_To_Miles_Per_Hour(float value)
	{
		// 2.2369363 is the inverse of 0.44704, the number of meters per second in one mile per
		// hour.
		return value * 2.2369363f;
	}

	public virtual void Main()
	{
	}
}
