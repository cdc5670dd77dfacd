using UnityEngine;

[System.Serializable]
public class Axe : Weapon2 {

	[System.NonSerialized]
	public static string fontColor = "#c9c9c9";
}
