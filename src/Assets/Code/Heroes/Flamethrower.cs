using UnityEngine;

[System.Serializable]
public class Flamethrower : Weapon2 {

	[System.NonSerialized]
	public static string fontColor = "#ff7b24";
}
