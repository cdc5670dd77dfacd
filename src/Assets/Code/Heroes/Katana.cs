/*
 * A melee weapon type that adds only a static font colour string.
 */
using UnityEngine;

[System.Serializable]
public class Katana : MeleeWeapon {

	[System.NonSerialized]
	public static string fontColor = "#dfe6ff";
}
