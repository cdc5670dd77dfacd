/*
 * Rolls and describes an item's stats. AssignRandomAttributes clamps the rarity, draws that many
 * attribute rolls and merges repeats, then names the item and calls UpdateDescriptions, which
 * builds the short list and the rarity-coloured detailed text. The comparison value, rarity
 * colours and rarity names come from lookups keyed by rarity 2..7, and any other number falls back
 * to Common and white.
 */
using UnityEngine;
using System.Collections.Generic;

// The rolled stats of a piece of gear (weapon, shield, outfit, headgear): rarity 1..7, attributes, and the
// name and descriptions the menu, the pop-ups and the equipment text show.
[System.Serializable]
public class EquipmentAttributes : MonoBehaviour {
	public string equipmentName = "";
	public int rarity = 1;
	public List<EquipmentAttribute> attributes = new List<EquipmentAttribute>();
	public string condensedDescription = "";
	public string detailedDescription = "";
	public bool isNew;
	public Texture panelIconTexture;

	// Gives the item newRarity and as many random attributes (each worth 1..rarity+1), then names and describes it.
	public virtual void AssignRandomAttributes(int newRarity, Hero hero) {
		// Out-of-range input is clamped, so 0 becomes 1 and 9 becomes 7.
		rarity = Mathf.Clamp(newRarity, 1, 7);
		attributes.Clear();
		for (int i = 0; i < rarity; i++) {
			// Random.Range with ints excludes its max, hence the +1 so SpikedClubDamage can be
			// drawn. The INTERNAL values are never picked.
			EquipmentAttributeType type = (EquipmentAttributeType)UnityEngine.Random.Range((int)EquipmentAttributeType.BaseDamage, (int)EquipmentAttributeType.SpikedClubDamage + 1);
			// Each roll is 1..rarity+1 inclusive, so at rarity 3 it is 1 to 4.
			int value = UnityEngine.Random.Range(1, rarity + 2);
			// A repeated type adds to the existing entry, so an item can hold fewer entries than
			// its rarity. For example, three CritChance rolls give one entry.
			EquipmentAttribute existing = attributes.Find(a => a.type == type);
			if (existing != null) existing.value += value;
			else {
				EquipmentAttribute attribute = new EquipmentAttribute();
				attribute.type = type;
				attribute.value = value;
				attributes.Add(attribute);
			}
		}

		// Removes the "(Clone)" suffix that instantiated objects carry in their names.
		string baseName = gameObject.name.Replace("(Clone)", "").Trim();
		// Rarity 1 keeps the bare name, while rarity 3 puts "Rare " before it.
		equipmentName = (rarity > 1) ? GetRarityName(rarity) + " " + baseName : baseName;
		UpdateDescriptions();
	}

	// Writes the descriptions from the rarity and attributes (also for gear rebuilt from a saved game).
	public virtual void UpdateDescriptions() {
		condensedDescription = "";
		detailedDescription = "<color=" + GetRarityHex() + ">" + GetRarityName(rarity) + "</color>";
		foreach (EquipmentAttribute a in attributes) {
			string line = "+" + a.value + (IsPercentage(a.type) ? "% " : " ") + GetAttributeName(a.type);
			// Short lines are newline-separated with no leading newline. The detailed text puts
			// each line after the rarity header.
			condensedDescription += (condensedDescription == "" ? "" : "\n") + line;
			detailedDescription += "\n<color=#00deff>" + line + "</color>";
		}
	}

	public virtual int GetValueOfChosenItemComparisonEquipmentAttributeType() {
		// Falls back to INTERNAL_TotalAttributePoints when the preference is unset.
		EquipmentAttributeType chosen = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType", (int)EquipmentAttributeType.INTERNAL_TotalAttributePoints);
		if (chosen == EquipmentAttributeType.INTERNAL_ItemRarity) return rarity;
		int total = 0;
		foreach (EquipmentAttribute a in attributes) {
			// Total mode sums every value. Otherwise only entries of the chosen type count, giving
			// 0 if there are none.
			if (chosen == EquipmentAttributeType.INTERNAL_TotalAttributePoints || a.type == chosen) total += a.value;
		}
		return total;
	}

	public virtual string GetRarityHex() {
		return GetRarityHexColorFromInt(rarity);
	}

	public virtual Color GetRarityColorColor() {
		string hex = GetRarityHex();
		// Reads each hex pair of "#rrggbb" as a byte scaled to 0..1. For example, "#0094ff" gives
		// 0, 148/255 and 1.
		return new Color(System.Convert.ToInt32(hex.Substring(1, 2), 16) / 255f, System.Convert.ToInt32(hex.Substring(3, 2), 16) / 255f, System.Convert.ToInt32(hex.Substring(5, 2), 16) / 255f, 1);
	}

	public static string GetRarityHexColorFromInt(int r) {
		switch (r) {
			case 2: return "#05cb00";
			case 3: return "#0094ff";
			case 4: return "#b44dff";
			case 5: return "#ff9000";
			case 6: return "#ff2a2a";
			case 7: return "#00deff";
			default: return "#ffffff";
		}
	}

	static string GetRarityName(int r) {
		switch (r) {
			case 2: return "Uncommon";
			case 3: return "Rare";
			case 4: return "Epic";
			case 5: return "Legendary";
			case 6: return "Mythical";
			case 7: return "Otherworldly";
			default: return "Common";
		}
	}

	static bool IsPercentage(EquipmentAttributeType type) {
		return type == EquipmentAttributeType.CritChance || type == EquipmentAttributeType.ExtraHealthDropChance || type == EquipmentAttributeType.ReducedStunDuration;
	}

	static string GetAttributeName(EquipmentAttributeType type) {
		if (type == EquipmentAttributeType.ExtraCoins) return "Coin Find";
		if (type == EquipmentAttributeType.ExtraHealthDropChance) return "Health Find";
		if (type == EquipmentAttributeType.HealthOnKill) return "Health on Kill";
		// Other types get a space before each capital that follows a lowercase letter, so
		// FireResistance becomes "Fire Resistance".
		return System.Text.RegularExpressions.Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
	}
}
