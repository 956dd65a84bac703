/*
 * Detects when the car faces against the track inside wrong-way trigger volumes and shows a
 * blinking warning. OnTriggerStay compares the trigger's forward axis with the car's and reports
 * the result through isWrongWay and GameScript.SetWrongWay. Start looks up the warning label and
 * begins a Blinking loop that reschedules itself. Each pass shows or hides the label from
 * isWrongWay and swaps its colour.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPlate : MonoBehaviour
{
    private bool isWrongWay;

    public GUISkin Skin;

    private string font;

    private string firstFont;

    private string secondFont;

    private GameScript gameScript;

    public Transform _transform;

    public int bottom = 100;

    private GameObject panelRace;

    private UILabel labelWrongWay;

    private GameObject labelWrongWayGameObject;

    public virtual void Awake()
    {
        _transform = transform;
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.name == "WrongWayTriggers")
        {
            // Vector3.Angle returns 0 to 180 degrees, truncated here to an int. For example, 135
            // means the car points mostly backwards and 45 mostly forwards.
            int angle = (int) Vector3.Angle(other.transform.forward, _transform.forward);
            if (angle >= 90)
            {
                // After game over the flag keeps its last value, so turning around after the race
                // raises no new warning.
                if (gameScript.isGameOver)
                {
                    return;
                }
                isWrongWay = true;
                gameScript.SetWrongWay(true);
            }
            else
            {
                isWrongWay = false;
                gameScript.SetWrongWay(false);
            }
        }
    }

    public virtual void Start()
    {
        gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
        panelRace = GameObject.Find("Root2DRace").transform.FindChild("Camera").FindChild("PanelRace").gameObject;
        labelWrongWayGameObject = panelRace.transform.FindChild("AnchorCentre").FindChild("LabelWrongWay").gameObject;
        labelWrongWay = (UILabel)panelRace.transform.FindChild("AnchorCentre").FindChild("LabelWrongWay").GetComponent(typeof(UILabel));
        labelWrongWayGameObject.SetActive(false);
        firstFont = "FirstBoldFont";
        secondFont = "SecondBoldFont";
        // A screen exactly 480 pixels wide selects the _iPhone font names and a smaller bottom
        // value.
        if (Screen.width == 480)
        {
            firstFont = firstFont + "_iPhone";
            secondFont = secondFont + "_iPhone";
            bottom = 50;
        }
        font = firstFont;
        Invoke("Blinking", 1);
    }

    public virtual void Blinking()
    {
        if (isWrongWay)
        {
            labelWrongWayGameObject.SetActive(true);
        }
        else
        {
            labelWrongWayGameObject.SetActive(false);
        }
        // font only acts as a phase toggle that each call flips, so the label colour alternates
        // red, yellow, red every half second.
        if (font == firstFont)
        {
            labelWrongWay.color = Color.red;
            font = secondFont;
        }
        else
        {
            labelWrongWay.color = Color.yellow;
            font = firstFont;
        }
        Invoke("Blinking", 0.5f);
    }

    public virtual void SetIsWrongWay(bool value)
    {
        isWrongWay = value;
    }
}
