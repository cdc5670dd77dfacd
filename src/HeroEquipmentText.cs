using UnityEngine;

//the caption box that names the equipped item (rarity colour, stars, description); base of TreasureChestPopUp.
[System.Serializable]
public class HeroEquipmentText : MonoBehaviour {
	public GUITexture background;

	#region Set text
	/// <summary>
	/// Shows the item in the caption box and sizes the background to fit it.
	/// </summary>
	/// <returns>Whether the item would be an upgrade over what the hero has equipped.</returns>
	public virtual bool SetText (string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero) {
		// Each channel is clamped to 0..1 and written as two hex digits, and alpha is dropped. For
		// example, red 1, green 0.5, blue 0 gives #ff8000.
		string hex = "#" + Mathf.RoundToInt(Mathf.Clamp01(newTitleColor.r) * 255).ToString("x2") + Mathf.RoundToInt(Mathf.Clamp01(newTitleColor.g) * 255).ToString("x2") + Mathf.RoundToInt(Mathf.Clamp01(newTitleColor.b) * 255).ToString("x2");
		string s = "<color=" + hex + ">" + newTitleText + "</color>";
		Consumable consumable = null;
		if (correspondingGameObject != null) {
			consumable = correspondingGameObject.GetComponent(typeof(Consumable)) as Consumable;
		}
		if (consumable != null) {
			// Only consumables show a count.
			s += "  x" + consumable.quantity;
		}
		if (newStars > 0) {
			s += "\n" + new string('*', newStars);
		}
		if (!string.IsNullOrEmpty(newDescription)) {
			s += "\n" + newDescription;
		}
		GUIText t = GetComponent(typeof(GUIText)) as GUIText;
		if (t != null) {
			t.text = s;
			if (background != null) {
				Rect textRect = t.GetScreenRect();
				Rect inset = background.pixelInset;
				// 20 px of padding around the text on each axis.
				inset.width = textRect.width + 20;
				inset.height = -(textRect.height + 20); //the box grows downwards from its top edge.
				background.pixelInset = inset;
			}
		}
		return ItemIsAnUpgrade(correspondingGameObject, hero);
	}
	#endregion

	#region Item is an upgrade
	bool ItemIsAnUpgrade (GameObject go, Hero hero) {
		if (go == null || hero == null) {
			return false;
		}
		EquipmentAttributes newAttrib = go.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		if (newAttrib == null) {
			return false;
		}
		EquipmentAttributes currentAttrib = null;
		// Only weapons, shields, hats and outfits are compared; any other item is never an
		// upgrade.
		if (go.GetComponent(typeof(Weapon2)) as Weapon2 != null) {
			//a weapon is compared with the one in hand, and only of its kind (the kind Hero.Update would equip it over).
			if (hero.inventory.equippedItem == null || hero.inventory.equippedItem.gameObject == go || hero.inventory.equippedItem.gameObject.tag != go.tag) {
				return false;
			}
			currentAttrib = hero.inventory.equippedItem.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		} else if (go.GetComponent(typeof(Shield)) as Shield != null) {
			if (hero.shield != null && hero.shield.gameObject != go) {
				currentAttrib = hero.shield.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			}
		} else if (go.GetComponent(typeof(Hat)) as Hat != null) {
			if (hero.hat != null && hero.hat.gameObject != go) {
				currentAttrib = hero.hat.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			}
		} else if (go.GetComponent(typeof(Outfit)) as Outfit != null) {
			if (hero.outfit != null && hero.outfit.gameObject != go) {
				currentAttrib = hero.outfit.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			}
		} else {
			return false;
		}
		if (currentAttrib == null) {
			return true; //nothing of that kind to compare with.
		}
		// Only a strictly better value counts; equal items return 0 and are not upgrades.
		return GetBetterOrWorseIndicatorValue(0, currentAttrib, newAttrib) == 1;
	}
	#endregion

	#region Get better or worse indicator value
	/// <summary>
	/// Compares two items by the attribute chosen in the auto-equip menu.
	/// </summary>
	/// <returns>1 if the second item is better, -1 if it is worse, 0 if they are equal; currentValue if either has no attributes.</returns>
	public static int GetBetterOrWorseIndicatorValue (int currentValue, EquipmentAttributes currentAttrib, EquipmentAttributes otherAttrib) {
		// Callers pass their current indicator in, so missing attributes leave it unchanged.
		if (currentAttrib == null || otherAttrib == null) {
			return currentValue;
		}
		var currentItemValue = currentAttrib.GetValueOfChosenItemComparisonEquipmentAttributeType();
		var otherItemValue = otherAttrib.GetValueOfChosenItemComparisonEquipmentAttributeType();
		if (otherItemValue > currentItemValue) {
			return 1;
		} else if (otherItemValue < currentItemValue) {
			return -1;
		}
		return 0;
	}
	#endregion

	public virtual void Main () {
	}
}
