/*
 * Moves a chase camera behind the player's car after each frame's movement. While the game is
 * active, LateUpdate gets the car from GameScript and eases the camera's yaw and height toward the
 * car's. It then places the camera distance units behind the car along that yaw and aims it at the
 * car.
 */
using System;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[Serializable]
public class SmoothFolow : MonoBehaviour
{
	public GameScript gameScript;

	public Car carScript;

	public float NOSDamping;

	public Texture2D cameraIcon;

	public int camera_angle;

	public Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public Transform _transform;

	public float wantedRotationAngle;

	public float wantedHeight;

	public float currentRotationAngle;

	public float currentHeight;

	public Quaternion currentRotation;

	public SmoothFolow()
	{
		NOSDamping = 0.5f;
		camera_angle = 1;
		distance = 8f;
		height = 3.5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void Awake()
	{
		_transform = transform;
	}

	public virtual void Start()
	{
		gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
	}

	public virtual void LateUpdate()
	{
		if (gameScript.isGameActive)
		{
			target = gameScript.GetCarObject().transform;
			if (target)
			{
				AssignCarScript();
				wantedRotationAngle = target.eulerAngles.y;
				wantedHeight = target.position.y + height;
				currentRotationAngle = _transform.eulerAngles.y;
				currentHeight = _transform.position.y;
				// The lerp factor scales with deltaTime. With rotationDamping 3 and 0.02 s frames,
				// the camera closes 6 percent of the yaw gap, so it moves from 0 to 5.4 degrees
				// toward 90. LerpAngle goes the shorter way around 360.
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
				_transform.position = target.position;
				_transform.position -= currentRotation * Vector3.forward * distance;
				// Transform.position hands back a copy of the Vector3 struct, so the height is set
				// on that copy and assigned back.
				Vector3 position = _transform.position;
				position.y = currentHeight;
				_transform.position = position;
				_transform.LookAt(target);
			}
		}
	}

	public virtual void AssignCarScript()
	{
		// The first Car found is cached; a later change of target does not replace it.
		if (carScript == null)
		{
			carScript = (Car)target.GetComponent("Car");
		}
	}

	public virtual void Main()
	{
	}
}
