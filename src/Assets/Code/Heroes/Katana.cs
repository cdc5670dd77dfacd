using UnityEngine;

[System.Serializable]
public class Katana : Weapon2 {

	[System.NonSerialized]
	public static string fontColor = "#dfe6ff";
}
