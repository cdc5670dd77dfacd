/*
 * A consumable that only sets its object name and font colour.
 */
using UnityEngine;

[System.Serializable]
public class AntiStunPotion : Consumable {
	public static string fontColor = "#e0a23c";

	public override void Awake () {
		gameObject.name = "Anti-stun Potion";
	}
}
