/*
 * Drives one AI car each frame once the race has started. It picks the selected track's waypoint
 * set, steers and throttles toward the current waypoint, and derives engine RPM from the front
 * wheels to choose a gear and a sound pitch. It then applies torque and steering to the two front
 * wheel colliders. Two timers run alongside: one rights the car after it stays tilted for over two
 * seconds, and the other returns it to its last reported checkpoint after two seconds stuck or
 * touching the bottom surface. Checkpoint triggers go to the shared game script, which also says
 * when this car's race is over; after that the car heads for a fixed waypoint and brakes by drag.
 */
using UnityEngine;
using System;

[Serializable]
public class AICar_Script : MonoBehaviour
{
	//Wheel Colliders
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	//Gears
	public float[] GearRatio;
	public int CurrentGear = 0;
	//Speed Controller
	public float speed;
	public float EngineTorque = 600.0f;
	//Engine Stuff
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	/// <summary>
	/// Average front-wheel RPM times the current gear ratio; it keeps its previous value while that
	/// ratio is zero.
	/// </summary>
	float EngineRPM = 0.0f;
	//Waypoints
	public GameObject [] waypointContainerArray;
	public GameObject waypointContainer;
	public UnityScript.Lang.Array waypoints;
	/// <summary>
	/// Start first stores the selected track number here, so navigation begins at the waypoint with
	/// that same index.
	/// </summary>
	int currentWaypoint = 0;
	
		
	public int carId = 0;
	float inputSteer;
	float inputTorque;
	public GameScript gameScript;
	int lastKnownWayPoint = 0;
	Vector3 lastKnownWayPointAngle;
	float resetTimer = 0.0f;
	bool isWrongWay = false;
	public Transform _transform;
	
	
	public bool TouchinBottom;
	
	/// <summary>
	/// Set from the object name in Awake; the off-track check indexes aiCarReceOver with this,
	/// while the other methods use carId.
	/// </summary>
	public int AiCarIndex;
	
	public float OffTrackTimer;
	
	public Transform wayTransform;
	
	public Vector3 positionTowards;
	
	public Vector3 RelativeWaypointPosition;
	
	// Use this for initialization
	
	public virtual void Awake (){
		_transform = transform;
		if(gameObject.name == "AI_Car_1")
			AiCarIndex = 0;
		if(gameObject.name == "AI_Car_2")
			AiCarIndex = 1;
		if(gameObject.name == "AI_Car_3")
			AiCarIndex = 2;
			
	}
	public virtual void Start (){
		
		// A missing preference is saved as 1 first, so the second container is used by default.
		currentWaypoint = GetPreference("SelectedTrack"); 
		waypointContainer = waypointContainerArray[currentWaypoint];
		gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
		// speed scales torque and both RPM limits once; for example, speed 1.2 turns 600 torque
		// into 720 and 3000 max RPM into 3600.
		EngineTorque *= speed;
		MaxEngineRPM *= speed;
		MinEngineRPM *= speed;
		lastKnownWayPoint = 0;
		lastKnownWayPointAngle = Vector3.zero;
		var height = -1.5f;
		// Moving the centre of mass 1.5 units below the body's origin makes the car harder to
		// roll.
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = height;
		rigidbody.centerOfMass = centerOfMass;
		GetWaypoints();
		lastKnownWayPointAngle = new Vector3(_transform.rotation.x, _transform.rotation.y, _transform.rotation.z);
			
			
		}

	
	// Update is called once per frame
	public virtual void Update (){

		if(gameScript.isGameStarted == false)
			return;
		// Drag grows with speed: at 50 units per second it is 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude/250;
		

		NavigateTowardsWaypoint();
			
		//Max Gear Index = 5
		if (CurrentGear > 5)
			CurrentGear = 5;
		if (GearRatio[CurrentGear] != 0)
			EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm)/2) * GearRatio[CurrentGear];
			
		ShiftGears();
		
		//set the audio pitch from the ratio of RPM to top RPM, between 1 and 2
		audio.pitch = Mathf.Abs(EngineRPM/MaxEngineRPM) + 1;
		if (audio.pitch > 2f)
			audio.pitch = 2f;
			
		if (CurrentGear > 5)
			CurrentGear = 5;
		if(!gameScript.aiCarReceOver[carId] && GearRatio[CurrentGear] != 0){
			
			
			// Dividing by the gear ratio gives lower gears more torque.
			FrontLeftWheel.motorTorque = EngineTorque/GearRatio[CurrentGear] * inputTorque;
			FrontRightWheel.motorTorque = EngineTorque/ GearRatio[CurrentGear]  * inputTorque;
		}
		
		// inputSteer lies between -1 and 1, so the wheels turn at most 10 degrees.
		FrontLeftWheel.steerAngle = 10 * inputSteer;
		FrontRightWheel.steerAngle = 10 * inputSteer;
		
		Check_If_Car_Is_Flipped();
		Check_If_Car_Is_OffTrack();
	}
	public virtual void Check_If_Car_Is_Flipped (){
		// A z angle between 80 and 280 means the car has rolled past 80 degrees to either side.
		if(_transform.localEulerAngles.z > 80 && _transform.localEulerAngles.z < 280){
			resetTimer += Time.deltaTime;
		}
		else {
			resetTimer = 0;	
			
		}
		if(resetTimer > 2)
			FlipCar();
	}
	public virtual void Check_If_Car_Is_OffTrack (){
		
		
		if((TouchinBottom || gameObject.rigidbody.velocity.magnitude < 1) && gameScript.aiCarReceOver[AiCarIndex] == false){
			
			OffTrackTimer += Time.deltaTime;
		}
		else{
			OffTrackTimer = 0;	
			
		}
		if(OffTrackTimer > 2)
			ResetCar();
		
		
	}
	public virtual void ResetCar (){
		
		
		string checkPointTag = gameScript.GetLastCheckPoint(gameObject.name);
		// "0" means no checkpoint has been passed yet, so the car stays where it is.
		if(checkPointTag == "0")
		   return;
		GameObject lastCheckPoint = GameObject.Find(checkPointTag);
		_transform.position = lastCheckPoint.transform.position;
		_transform.rotation = Quaternion.LookRotation(lastCheckPoint.transform.forward);
	}
	public virtual void FlipCar (){
		// LookRotation with only a forward vector uses world up, which removes the roll; the car
		// is then lifted and stopped.
		_transform.rotation = Quaternion.LookRotation(_transform.forward);
		_transform.position = _transform.position + Vector3.up * 0.5f;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
	}
	public virtual void ShiftGears (){
		
		
		int AppropriateGear;
		// Upshift: this takes the first gear in array order whose ratio keeps front-left RPM below
		// the maximum.
		if (EngineRPM >= MaxEngineRPM) {
				AppropriateGear = CurrentGear;
				
				for(int i = 0; i < GearRatio.Length;i++) {
						
						if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) {
							AppropriateGear = i;
							break;
						}
				}
				
				CurrentGear = AppropriateGear;
				
		}
		// Downshift: this takes the highest-index gear that keeps front-left RPM above the
		// minimum.
		if (EngineRPM <= MinEngineRPM) {
				AppropriateGear = CurrentGear;
				
				for(int j = GearRatio.Length - 1; j >= 0;j--) {
						if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM) {
		
								AppropriateGear = j;
								
								break;
						}
				}
				
				CurrentGear = AppropriateGear;
				 if (CurrentGear >= GearRatio.Length)
					CurrentGear = (int)GearRatio[GearRatio.Length - 1];
		}
		
	}
	public virtual void GetWaypoints (){
		
		
		// The result includes the container itself, which is skipped below; hierarchy order sets
		// the route order.
		var waypointContainerObject = waypointContainer.transform.GetComponentsInChildren(typeof(Transform));
		waypoints = new UnityScript.Lang.Array();
		foreach (Transform waypointTransform in waypointContainerObject) {
			
		
			if (waypointTransform != waypointContainer.transform) {
				waypoints.Add(waypointTransform);
			}
		}
		
	}
	public virtual void NavigateTowardsWaypoint (){
	
		
		// This runs every frame after the race ends, so each frame schedules another Break call
		// two seconds later.
		if (gameScript.aiCarReceOver[carId] == true) {
			if (carId > 1) {
				currentWaypoint = 0;
			}else{
				currentWaypoint = 1;
			}
			Invoke("Break",2);
		}
		
		wayTransform = ((Transform)waypoints[currentWaypoint]);
		positionTowards = new Vector3(wayTransform.position.x,_transform.position.y,wayTransform.position.z);
		RelativeWaypointPosition =  _transform.InverseTransformPoint(positionTowards);
		// inputSteer is the sideways share of the direction. For a waypoint at local (3,0,4),
		// steer is 0.6 and torque is 0; for (0,0,10), steer is 0 and torque is 1.
		inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
		if(Mathf.Abs(inputSteer) < 0.5f)
			inputTorque = (RelativeWaypointPosition.z / RelativeWaypointPosition.magnitude) - Mathf.Abs(inputSteer);
		else
			inputTorque = 0;
		
			
		// Within 25 units the car targets the next waypoint, wrapping to 0 after the last.
		if (RelativeWaypointPosition.magnitude  < 25) 
		{
			currentWaypoint++;
			if (currentWaypoint >= waypoints.length) 
				currentWaypoint = 0;
		}
		lastKnownWayPoint = currentWaypoint;
	}
	public virtual void resetCarPosition (bool wrongWayvalue){
		isWrongWay = wrongWayvalue;
	}
	public virtual void Break (){
		rigidbody.drag = 1000.0f;
	}
	public virtual int GetPreference (string key){
		if(!PlayerPrefs.HasKey(key))
			SetPreference(key, 1);
		return PlayerPrefs.GetInt(key);
	}
	public virtual void SetPreference (string key, int v){
		PlayerPrefs.SetInt(key, v);
	}
	

	public virtual void OnTriggerEnter (Collider other){
		if(other.tag == "CheckPoint"){
			if(gameObject == null)
			    return;			
			gameScript.AddCheckCount (gameObject, other.name);
		}
		
		if(other.name == "BottomSurface")
			TouchinBottom = true;
		
			
	}

	public virtual void OnCollisionEnter (Collision collision){
		if(collision.gameObject.name == "BottomSurface")
			TouchinBottom = true;
	}
	public virtual void OnCollisionExit (Collision collision){
		if(collision.gameObject.name == "BottomSurface")
			TouchinBottom = false;
	}
	/// <summary>
	/// Returns 0 if this car's transform is gone.
	/// </summary>
	public virtual float GetDistance (Transform cPoint){
		float distanceLeft;
		if(_transform == null) {
			distanceLeft = 0;
		} else {
			distanceLeft = Vector3.Distance(cPoint.position, _transform.position);
		}
		return distanceLeft;
	}
}
