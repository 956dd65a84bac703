/*
 * Slides the object along x toward newPos: the on-screen button flips the target between 0 and 50,
 * and LateUpdate eases toward it every frame.
 */
using UnityEngine;

[System.Serializable]
public class LerpScript : MonoBehaviour
{
	public float temp;
	public float X;
	public float Y;
	public float Z;
	public Vector3 newPos;
	public Vector3 oldPos;
	
	
	// Update is called once per frame
	public void Update()
	{
	}
	
	public void Start()
	{
		
		newPos = transform.position;
		newPos.x = 50;
		
	}
	
	
	public void OnGUI()
	{
		if(GUI.Button(new Rect(10, 10, 100, 20), "move"))
			move();
	}
	
	public void LateUpdate()
	{
		// Each frame covers a deltaTime fraction of the remaining gap, so the motion slows as it
		// nears newPos.
		transform.position = Vector3.Lerp(transform.position, newPos,Time.deltaTime * 1);
		
		
	}
	
	public void move()
	{
		newPos = transform.position;
		oldPos = newPos;
		
		if(newPos.x < 40)
			newPos.x =50;
		else	
			newPos.x =0;
		
	}
}
