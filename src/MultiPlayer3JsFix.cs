/*
 * Serializable component whose only method, Main, does nothing when called.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlayer3JsFix : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
