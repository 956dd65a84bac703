/*
 * Records the name of each object this body collides with and shows on screen whether it is off
 * track, meaning the last hit was BottomSurface.
 */
using UnityEngine;

[System.Serializable]
public class WheelCollisionTest : MonoBehaviour
{
	private bool isOffTrack;
	public string colliderName;
	
	
	public void OnGUI()
	{
	
		GUI.Label(new Rect (200, 300, 100, 50), isOffTrack.ToString());	
	}
	
	
	
	public void OnCollisionEnter(Collision collision)
	{
		
		if((collision.contacts == null) || collision.contacts.Length < 1)
			return;
	
		colliderName = collision.gameObject.name;
		
		Debug.Log(colliderName);		
		
		if(colliderName == "BottomSurface")
			isOffTrack = true;
		else
			isOffTrack = false;
    }
}
