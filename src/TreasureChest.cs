/*
 * A chest tied to one hero by Init, which resets state, lid and loot and turns on boss particles
 * when a lock flag is set. Open raises the lid and, on its first call after Init, builds one
 * hidden loot object from possibleLoot, preferring a weapon when the hero is owed one and rolling
 * rarity-based attributes for non-potions. Close only lowers the lid. The static InitLootForHero
 * later hands a loot object to a hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//a chest in a room: opened by a hero (unless a boss or an elite still locks it), it holds one piece of loot to take.
[Serializable]
public class TreasureChest : MonoBehaviour
{
	public TreasureChestState state;
	public bool lockedByBoss;
	public bool lockedByElite;
	public GameObject loot;
	public List<GameObject> possibleLoot = new List<GameObject>(); //the prefabs the loot is picked from.
	public GameObject sprites;
	public SpriteRenderer lid;
	public ParticleSystem bossParticles;
	public ParticleSystem bossParticlesFinale;
	public AudioSource unbossedSound;
	public SpriteRenderer unbossedGlow;
	/// <summary>
	/// Set by Init and may be null, so every use below checks it first.
	/// </summary>
	Hero hero;
	/// <summary>
	/// Makes loot get built once per Init even if the chest is closed and reopened.
	/// </summary>
	bool hasBeenOpened;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		state = TreasureChestState.Closed;
		loot = null;
		hasBeenOpened = false;
		if (bossParticles != null) bossParticles.enableEmission = lockedByBoss || lockedByElite;
		if (unbossedGlow != null) unbossedGlow.gameObject.SetActive(false);
		SetLidOpen(false);
		gameObject.SetActive(true);
	}

	public virtual void Open()
	{
		state = TreasureChestState.Open;
		SetLidOpen(true);
		if (!hasBeenOpened)
		{
			hasBeenOpened = true;
			if (hero != null) hero.stats.treasureChestsOpened++;
			loot = CreateLoot();
		}
	}

	public virtual void Close()
	{
		state = TreasureChestState.Closed;
		SetLidOpen(false);
	}

	void SetLidOpen(bool open)
	{
		if (lid == null) return;
		Vector3 euler = lid.transform.localEulerAngles;
		// The lid tilts 35 degrees about z when open and lies flat when closed.
		euler.z = open ? 35 : 0;
		lid.transform.localEulerAngles = euler;
	}

	#region Create loot
	//picks a prefab (a weapon when the hero has just levelled up), makes it and rolls its attributes; the loot stays hidden until taken.
	GameObject CreateLoot()
	{
		List<GameObject> candidates = new List<GameObject>();
		// When the hero is owed a weapon, only prefabs with a Weapon2 qualify; if none do, the
		// next loop falls back to every non-null prefab.
		bool needWeapon = hero != null && hero.needToSpawnChestWithWeapon;
		foreach (GameObject prefab in possibleLoot)
		{
			if (prefab != null && (!needWeapon || prefab.GetComponent(typeof(Weapon2)) as Weapon2 != null)) candidates.Add(prefab);
		}
		if (candidates.Count == 0)
		{
			foreach (GameObject prefab in possibleLoot)
			{
				if (prefab != null) candidates.Add(prefab);
			}
		}
		// An empty or all-null possibleLoot leaves loot null.
		if (candidates.Count == 0) return null;
		GameObject newLoot = (GameObject)UnityEngine.Object.Instantiate(candidates[UnityEngine.Random.Range(0, candidates.Count)], transform.position, Quaternion.identity);
		// Kept inactive until a hero takes it.
		newLoot.SetActive(false);
		if (newLoot.GetComponent(typeof(Weapon2)) as Weapon2 != null && hero != null)
		{
			// Clears the weapon debt and records the weapon's tag with the level creator.
			hero.needToSpawnChestWithWeapon = false;
			hero.levelCreator.weaponTagsThatTreasureChestsHaveSpawned.Add(newLoot.tag);
		}
		Consumable potion = newLoot.GetComponent(typeof(Consumable)) as Consumable;
		if (potion != null)
			newLoot.name = potion.GetItemName();	// the chest's prompt shows a potion by its name
		else
		{
			EquipmentAttributes attrib = newLoot.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			// Non-potion loot lacking attributes gets them added so a rarity can be rolled.
			if (attrib == null) attrib = (EquipmentAttributes)newLoot.AddComponent(typeof(EquipmentAttributes));
			attrib.isNew = true;
			attrib.AssignRandomAttributes(RollRarity(), hero);
		}
		return newLoot;
	}

	static int RollRarity()
	{
		// Rarities 1 to 7 take 40, 25, 17, 11, 5, 1.5 and 0.5 percent; a roll of 90 is below 93,
		// giving 4.
		float roll = UnityEngine.Random.Range(0f, 100f);
		if (roll < 40) return 1;
		if (roll < 65) return 2;
		if (roll < 82) return 3;
		if (roll < 93) return 4;
		if (roll < 98) return 5;
		if (roll < 99.5f) return 6;
		return 7;
	}
	#endregion

	#region Init loot for hero
	/// <summary>
	/// Gives the chest's loot to the hero who took it, equipping it when it is an upgrade.
	/// </summary>
	public static void InitLootForHero(TreasureChest chest, GameObject newLoot, Hero hero, bool equip)
	{
		InventoryItem item = newLoot.GetComponent(typeof(InventoryItem)) as InventoryItem;
		Shield shield = newLoot.GetComponent(typeof(Shield)) as Shield;
		Garment garment = newLoot.GetComponent(typeof(Garment)) as Garment;
		EquipmentAttributes attrib = newLoot.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		// Shown name: the attributes' name, else the item's name, else the object's name.
		string lootName = attrib != null ? attrib.equipmentName : (item != null ? item.GetItemName() : newLoot.name);
		FloatingText.CreateFloatingText(chest.transform.position, lootName, attrib != null ? attrib.GetRarityColorColor() : Color.white, FloatingText.TreasureChestLootFontSize, hero);
		if (item != null)
		{
			GameObject itemObject = hero.inventory.AddItemToInventory(item);
			if (equip && itemObject != null) hero.inventory.Equip(itemObject, true);
		}
		else if (shield != null || garment != null)
		{
			hero.ui.combatLog.AddEntry("You acquired the <color=" + (attrib != null ? attrib.GetRarityHex() : "#ffffff") + ">" + lootName + "</color>.");
			if (equip)
			{
				if (shield != null) shield.Equip(hero);
				else garment.Equip(hero);
			}
			else
			{
				// Not equipped: kept inactive under the hero and passed to
				// hero.em.AcquireEquipment.
				newLoot.transform.parent = hero.transform;
				newLoot.SetActive(false);
				hero.em.AcquireEquipment(newLoot);
			}
			// Refreshes the menu list matching the loot's kind: shields, outfits, or else
			// headgear.
			if (shield != null) hero.ui.massiveGui.UpdateShieldItems();
			else if (newLoot.GetComponent(typeof(Outfit)) as Outfit != null) hero.ui.massiveGui.UpdateOutfitItems();
			else hero.ui.massiveGui.UpdateHeadgearItems();
		}
	}
	#endregion
}
