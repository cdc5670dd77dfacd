/*
 * Pairs a display name with a Unity KeyCode, as serializable data.
 */
using UnityEngine;

[System.Serializable]
public class ControllerSetupButton
{
	public string displayName;
	public KeyCode keyCode;
}
