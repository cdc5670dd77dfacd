/*
 * Holds a stack count and description. The right panel shows the description, a blank line, then
 * the quantity.
 */
using UnityEngine;

//base class of the stackable potions (HealthPotion, AntiStunPotion).
[System.Serializable]
public class Consumable : InventoryItem {
	public int quantity;
	public AudioSource equipSound;
	public Hero hero;
	public string description;

	#region Get description for right panel
	public virtual string GetDescriptionForRightPanel () {
		string s = description;
		if (s == null) {
			s = string.Empty;
		}
		return s + "\n\u00A0\nQuantity: " + quantity;
	}
	#endregion

	public virtual void Update () {
	}

	public virtual void ResetPositions () {
	}
}
