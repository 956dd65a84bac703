/*
 * Draws a radius-1 sphere gizmo in the Scene view at this object's position and at each active
 * descendant's position.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Gizmos.DrawSphere(((Transform)componentsInChildren[i]).position, 1f);
		}
	}

	public virtual void Main()
	{
	}
}
