using UnityEngine;

[System.Serializable]
public class IceWand : WeaponWithAutoaim {

	[System.NonSerialized]
	public static string fontColor = "#8fd8ff";
}
