using UnityEngine;

[System.Serializable]
public class AntiStunPotion : Consumable {
	public static string fontColor = "#e0a23c";
}
