using UnityEngine;

[System.Serializable]
public class EmeraldDagger : Weapon2 {

	[System.NonSerialized]
	public static string fontColor = "#3fd886";
}
