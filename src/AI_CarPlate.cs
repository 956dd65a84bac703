/*
 * While it overlaps a collider named WrongWayTriggers, the plate sends a wrong-way flag to the car
 * body's reset method on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class AI_CarPlate : MonoBehaviour {
	
	private bool isWrongWay;
	public GameObject carBody;
	public Transform _transform;
	public AICar_Script script;
	public int angle;
	public bool TouchinBottom=true;
	
	public void Awake()
{
	_transform = transform;
	script= (AICar_Script)carBody.GetComponent("AICar_Script");
}
	
	public void OnTriggerStay (Collider other)
{
 	if (other.name == "WrongWayTriggers")
 	{
		angle = (int)Vector3.Angle(other.transform.forward, _transform.forward);
		// Vector3.Angle returns 0 to 180 degrees and the cast truncates it, so 120 counts as wrong
		// way and 80 does not.
		if (angle >= 100)
		{
			isWrongWay = true;
			resetCarPosition();
		}
		else
		{
			isWrongWay = false;
			resetCarPosition();	
		}
	}
}
		
	public void resetCarPosition ()
{
	script.resetCarPosition(isWrongWay);
}
}
