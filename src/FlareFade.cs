using UnityEngine;

public class FlareFade : MonoBehaviour 
{
	LensFlare lensFlare;
	Light light;
	float initialBrightness;
	bool flareMode = true;
	
	
	
	// Use this for initialization
	void Start () 
	{
		if(gameObject.GetComponent<LensFlare>() != null)
		{
			lensFlare = gameObject.GetComponent<LensFlare>();
			initialBrightness = lensFlare.brightness;
			flareMode = true;
		}
		else
		{
			light = gameObject.GetComponent<Light>();
			initialBrightness = light.intensity;
			flareMode = false;
		}
		gameObject.layer = 0; // set to default layer(layer 0)
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!Camera.main)
			return;
			
	// distanceToCam: LensFlare position - MainCamera position
		Vector3 distanceToCam = gameObject.transform.position - Camera.main.transform.position;
	
	// dirToFlare: Main Camera position - LensFlare position
		Vector3 dirToFlare = (Camera.main.transform.position - gameObject.transform.position);
	
		float dot = Vector3.Dot(distanceToCam, Camera.main.transform.forward);
		
		// if this ray hits something,which infers, the flare is behind something,
		// that block the view to the light
		if(Physics.Raycast(gameObject.transform.position, dirToFlare.normalized, Mathf.Clamp(dot,0.01f,20.0f)))
		{
			if(flareMode) lensFlare.brightness = 0;
			else light.intensity = 0;
		}
		else
		{
			if(flareMode) lensFlare.brightness = initialBrightness;
			else light.intensity = initialBrightness;
		}
	}
}
