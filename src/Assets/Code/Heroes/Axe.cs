/*
 * A MeleeWeapon that adds only a shared static font colour string.
 */
using UnityEngine;

[System.Serializable]
public class Axe : MeleeWeapon {

	[System.NonSerialized]
	public static string fontColor = "#c9c9c9";
}
