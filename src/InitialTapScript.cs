/*
 * Serializable component whose only method, Main, does nothing when called.
 */
using System;
using UnityEngine;

[Serializable]
public class InitialTapScript : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
