/*
 * Unity component that holds an interactiveTextPoint reference and has an empty, overridable Main.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using InControl;

[Serializable]
public class InteractiveObject : MonoBehaviour
{
	public GameObject interactiveTextPoint;

	public virtual void Main()
	{
	}
}
