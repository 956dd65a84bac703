/*
 * Caches this object's transform in Awake and finds GameScript on UIGameObject in Start.
 * GetDistance measures the straight-line distance to a given point.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlayerCarScript : MonoBehaviour
{
	public GameScript gameScript;

	public Transform _transform;

	public virtual void Awake()
	{
		_transform = transform;
	}

	public virtual void Start()
	{
		gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
	}

	public virtual float GetDistance(Transform cPoint)
	{
		// Returns 0 while _transform is null, for example before Awake has run.
		if (_transform == null)
		{
			return 0f;
		}
		return Vector3.Distance(cPoint.position, _transform.position);
	}

	public virtual void Main()
	{
	}
}
