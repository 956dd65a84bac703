/*
 * Decides whether the car faces the wrong way while it overlaps the Plate trigger, and pushes the
 * result to the GameScript and CarPlate components. Start also picks font names, adding an _iPhone
 * suffix on 480-pixel-wide screens, and starts a timer that keeps swapping the current font.
 */
using UnityEngine;


[System.Serializable]
public class WrongwayDetector : MonoBehaviour
{
	
	private GameScript gameScript;
	private CarPlate carPlateScript;
	public bool isWrongWay;
	private string font;
	
	public GUISkin Skin;
	
	private string firstFont;
	private string secondFont;
	 
	// Use this for initialization
	public WrongwayDetector()
	{
	 	isWrongWay = true;	
	}
	
	
	public void OnTriggerStay( Collider  other) 
    {
    	print("m in Dectertor");
    	print("==================="+other.name);
    	
    	
        if(other.name == "Plate")
        {
        	print("in plate condition");
        	// Angles of 90 degrees or more mean the two forward directions oppose; for example,
        	// 135 counts as wrong way.
        	int anExtraAngle = (int)Vector3.Angle( other.transform.forward, transform.forward);
        	
        	if( anExtraAngle >= 90 )
			{
				// After game over, a wrong-way result is neither set nor reported.
				if(gameScript.isGameOver == true)
					return;
				
				isWrongWay = true;
				carPlateScript.SetIsWrongWay(isWrongWay);
				gameScript.SetWrongWay(true);
			}
			else
			{
				isWrongWay = false;
				carPlateScript.SetIsWrongWay(isWrongWay);
				gameScript.SetWrongWay(false);
			}
   		}
    }
    
    // Update is called once per frame
    public void Update()
    {
    }
	
	public void Start()
	{
		gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
		carPlateScript = (CarPlate)GameObject.Find("Plate").GetComponent("CarPlate");
		
		firstFont = "FirstBoldFont";
		secondFont = "SecondBoldFont";
		
		if (Screen.width == 480)
		{
			firstFont = firstFont +"_iPhone";
			secondFont = secondFont +"_iPhone";
		}
		
		font = firstFont;
		Invoke( "Blinking", 1 );
	}
	
	public void Blinking()
	{
		if(font == firstFont)
			font = secondFont;
		else
			font = firstFont;
		// Rescheduling itself repeats the swap every half second after the first one-second delay.
		Invoke( "Blinking", 0.5f );
		
	}
}
