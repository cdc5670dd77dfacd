using UnityEngine;

//this is a virtual base class.
[System.Serializable]
public class InventoryItem : MonoBehaviour {
	public GameObject weaponWheelSlotItemPrefab; //the item to put in the slot in the hero's weapon wheel.
	public string flavourString;

	#region Init
	public virtual void Init (Hero newHero) {
		//does nothing by default.
	}
	#endregion

	#region Get Item Name
	/// <summary>
	/// Function for finding what to name a new item.
	/// </summary>
	/// <returns>The item name.</returns>
	public virtual string GetItemName () {
		string newName = null;
		EquipmentAttributes attrib = GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		if (attrib != null) {
			newName = attrib.equipmentName;
		} else {
			switch (gameObject.tag) {
			case "Axe":
				newName = "Axe";
				break;
			case "RocketLauncher":
				newName = "Rocket Launcher";
				break;
			case "BaseballGrenade":
				newName = "Grenades";
				break;
			case "Katana":
				newName = "Katana";
				break;
			case "IceWand":
				newName = "Ice Wand";
				break;
			case "Flamethrower":
				newName = "Flamethrower";
				break;
			case "EmeraldDagger":
				newName = "Emerald Dagger";
				break;
			case "SpikedClub":
				newName = "Spiked Club";
				break;
			case "HealthPotion":
				newName = "Health Potion";
				break;
			case "AntiStunPotion":
				newName = "Anti-stun Potion";
				break;
			default:
				newName = name;
				break;
			}
		}
		return newName;
	}
	#endregion
	
	#region Create panel item for category
	public virtual MassiveGuiPanelItem CreatePanelItemForCategory (MassiveGuiCategory cat, Hero hero, Hero belongsToHero) {
		string descriptionForLeftPanel = string.Empty;
		EquipmentAttributes attrib = GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		if (attrib != null) {
			descriptionForLeftPanel = attrib.detailedDescription;
		}
		string hex = "#ffffff";
		if (attrib != null) {
			hex = attrib.GetRarityHex();
		}
		MassiveGuiPanelItem newPanelItem = hero.ui.massiveGui.leftPanel.CreateItem(GetItemName(), hex, descriptionForLeftPanel, gameObject, cat, belongsToHero);
		newPanelItem.descriptionLineSpacing = 1.4f;
		if (cat == hero.ui.massiveGui.weaponsCat) {
			newPanelItem.actionText = "Equip";
			newPanelItem.mobileActionText = "Equip";
			newPanelItem.action = MassiveGuiPanelItemAction.Equip;
		}
		newPanelItem.ResizeForEquipment();
		return newPanelItem;
	}
	#endregion

	public virtual void LateUpdate() {
		//does nothing by default.
	}

	public virtual void Vibrate(Hero h) {
		h.vibrator.AddVibration(0.35f, 0.15f);
	}

	public virtual void Awake() {
		//does nothing by default.
	}

	public virtual void ResetHeroArmPositions() {
		//does nothing by default: an item that moves the hero's arms puts them back here.
	}

	public virtual void DealMeleeDamageToMonster(Monster monster, Hero hero, int damageAmount, bool isCrit) {
		hero.stats.damageDealt += damageAmount;
		monster.DealDamage(damageAmount, DamageImpactType.Melee, gameObject, isCrit, hero);
	}

	public virtual void MeleeWeaponHitSomethingSolid(Hero hero) {
		Vibrate(hero);
	}

	public virtual Monster GetClosestMonster(Vector3 projectileSpawnPoint, bool requireLineOfSight) {
		return null; //an item without auto-aim targets nothing.
	}

	public virtual BossBody GetClosestBossBody(Vector3 projectileSpawnPoint, bool requireLineOfSight) {
		return null; //an item without auto-aim targets nothing.
	}
}
