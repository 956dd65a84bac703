/*
 * Applies remote position and rotation updates to userCar. Each Update method receives one
 * component as a string, parses it as a float and replaces just that component, keeping the other
 * components of the transform as they are. A full pose therefore needs one call per axis; seven
 * calls cover three position and four rotation components.
 */
using UnityEngine;

public class GameMultiPlayer : MonoBehaviour 
{
	//this is the player
	public GameObject userCar;
	public string status = "null";

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
	}
	
	
	//starting methods for updating the data
	void UpdateX(string data)
	{
		float dataValue;
		// On a failed parse, TryParse leaves dataValue at 0, so malformed text moves the car to 0
		// on that axis.
		float.TryParse(data, out dataValue);
		
		userCar.transform.position = new Vector3(dataValue, userCar.transform.position.y, userCar.transform.position.z);
	}
	void UpdateY(string data)
	{
		float dataValue;
		float.TryParse(data, out dataValue);
		
		userCar.transform.position = new Vector3(userCar.transform.position.x, dataValue, userCar.transform.position.z);
	}
	void UpdateZ(string data)
	{
		float dataValue;
		float.TryParse(data, out dataValue);
		
		userCar.transform.position = new Vector3(userCar.transform.position.x, userCar.transform.position.y, dataValue);
	}
	void UpdateRotationX(string data)
	{
		float dataValue;
		float.TryParse(data, out dataValue);
		
		// Only the one raw quaternion component is replaced; the result is not renormalized here,
		// so callers must send consistent x, y, z and w values.
		userCar.transform.rotation = new Quaternion(dataValue, userCar.transform.rotation.y, userCar.transform.rotation.z, userCar.transform.rotation.w);
	}
	void UpdateRotationY(string data)
	{
		float dataValue;
		float.TryParse (data, out dataValue);
		
		userCar.transform.rotation = new Quaternion(userCar.transform.rotation.x, dataValue, userCar.transform.rotation.z, userCar.transform.rotation.w);
	}
	void UpdateRotationZ(string data)
	{
		float dataValue;
		float.TryParse (data, out dataValue);
		
		userCar.transform.rotation = new Quaternion(userCar.transform.rotation.x, userCar.transform.rotation.y, dataValue, userCar.transform.rotation.w);
	}
	void UpdateRotationW(string data)
	{
		float dataValue;
		float.TryParse (data, out dataValue);
		
		userCar.transform.rotation = new Quaternion(userCar.transform.rotation.x, userCar.transform.rotation.y, userCar.transform.rotation.z, dataValue);
	}
	void UpdateStatus (string data)
	{
	}
	
	void PlayerCarConected(string data)
	{
	}
}
