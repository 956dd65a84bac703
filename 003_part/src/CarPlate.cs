using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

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
        bool flag = true;
        if (((UnityEngine.Object) other).name == "WrongWayTriggers")
        {
            int angle = (int) Vector3.Angle(
                ((Component) other).transform.forward,
                _transform.forward);
            if (angle >= 90)
            {
                if (gameScript.isGameOver == flag)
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
        gameScript = (GameScript)GameObject.Find(
            "UIGameObject").GetComponent(
            "GameScript");
        panelRace = ((Component)GameObject.Find("Root2DRace").transform.FindChild(
                "Camera").FindChild(
                "PanelRace")).gameObject;
        labelWrongWayGameObject = ((Component)panelRace.transform.FindChild(
                "AnchorCentre").FindChild(
                "LabelWrongWay")).gameObject;
        labelWrongWay = (UILabel)((Component)panelRace.transform.FindChild(
                "AnchorCentre").FindChild(
                "LabelWrongWay")).GetComponent(
                typeof(UILabel));
        labelWrongWayGameObject.SetActive(false);
        firstFont = "FirstBoldFont";
        secondFont = "SecondBoldFont";
        if (Screen.width == 480)
        {
            firstFont = RuntimeServices.op_Addition(firstFont, "_iPhone");
            secondFont = RuntimeServices.op_Addition(secondFont, "_iPhone");
            bottom = 50;
        }
        font = firstFont;
        Invoke("Blinking", 1);
    }

    public virtual void Blinking()
    {
        bool flag = true;
        if (isWrongWay == flag)
        {
            labelWrongWayGameObject.SetActive(true);
        }
        else
        {
            labelWrongWayGameObject.SetActive(false);
        }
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
