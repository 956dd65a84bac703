using System;
using UnityEngine;

[Serializable]
public class OptionsScript : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
