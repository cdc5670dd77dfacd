/*
 * An autoaim weapon that adds only a static font colour string.
 */
using UnityEngine;

[System.Serializable]
public class RocketLauncher : WeaponWithAutoaim {

	[System.NonSerialized]
	public static string fontColor = "#ff4f3a";
}
