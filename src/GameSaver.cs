/*
 * Writes a snapshot of the run to a file and rebuilds the run from it. SaveGame gathers room
 * progress, enemy stats and the current challenge from GameInfo, LevelCreator and
 * ChallengeManager, adds one SavedHero per hero through SaveHero, and hands the result to
 * SaveLoad. LoadGame reads the same file back, rejects it on a version or hero-count mismatch,
 * restores the shared state, then calls LoadHero for each hero by index. LoadHero destroys
 * everything the hero carries and recreates it from prefabs found by saved id through CreateItem
 * and FindItemPrefab.
 */
using System;
using UnityEngine;

//saves the run when a room sequence is completed, loads it when the dungeon starts, deletes it on death or on a new game.
[Serializable]
public class GameSaver : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it points at whichever GameSaver woke last and is null before any has.
	/// </summary>
	public static GameSaver global;

	public virtual void Awake () {
		global = this;
	}

	#region Save path
	/// <summary>
	/// The folder where saved games and high score lists are kept.
	/// </summary>
	public static string GetSavePath () {
		return Application.persistentDataPath;
	}

	/// <summary>
	/// One file per hero count keeps single and multiplayer runs apart, e.g. two heroes use
	/// persistentDataPath + "/SavedGame_2.tallowmere".
	/// </summary>
	static string GetSavedGameFilePath (int heroCount) {
		return GetSavePath() + "/SavedGame_" + heroCount.ToString() + ".tallowmere";
	}
	#endregion

	#region Save game
	/// <summary>
	/// LoadGame ignores any file whose stored version differs from this number.
	/// </summary>
	public const int savedGameVersion = 1;

	public virtual void SaveGame () {
		GameInfo gi = GameInfo.global;
		LevelCreator lc = LevelCreator.GetLevelCreator();
		SavedGame sg = new SavedGame();
		sg.savedGameVersion = savedGameVersion;
		// Rooms carried from the previous save plus rooms created now, less 2, floored at 0:
		// previous 5 and 4 created give 7; previous 0 and 1 created give 0, not -1.
		sg.roomsCleared = Mathf.Max(0, lc.roomsClearedInPreviousGame + lc.roomsCreated.Count - 2);
		// A new list is built from the completed sequences, so later additions in GameInfo do not
		// reach this snapshot.
		sg.roomSequencesCompleted = new System.Collections.Generic.List<string>(gi.roomSequencesCompleted);
		// Measured from the first hero's spawn time plus time carried in from the last load;
		// LoadGame gives this one value to every hero.
		sg.timeElapsed = Time.time - gi.heroes[0].timeSpawned + gi.heroes[0].timeElapsedFromPreviousSavedGame;
		sg.roomNumbersToLevelUpEnemyStats = new System.Collections.Generic.List<int>(lc.roomNumbersToLevelUpEnemyStats);
		// Only the challenge type is stored; LoadGame looks the challenge up again by that type.
		sg.challengeType = ChallengeManager.Get().currentChallenge.type;
		sg.archerStats = lc.archerStats;
		sg.conductorStats = lc.conductorStats;
		sg.fireMageStats = lc.fireMageStats;
		sg.ogreStats = lc.ogreStats;
		sg.zaerieStats = lc.zaerieStats;
		sg.leaperStats = lc.leaperStats;
		sg.flailKnightStats = lc.flailKnightStats;
		sg.hydraStats = lc.hydraStats;
		sg.jazzaStats = lc.jazzaStats;
		sg.biggunsStats = lc.biggunsStats;
		sg.poisonTrapStats = lc.poisonTrapStats;
		sg.spikeTrapStats = lc.spikeTrapStats;
		sg.pinwheelStats = lc.pinwheelStats;
		// Heroes are saved in gi.heroes order, and LoadGame pairs them back by the same index.
		foreach (Hero hero in gi.heroes) sg.savedHeroes.Add(SaveHero(hero));
		SaveLoad.SaveFile(GetSavedGameFilePath(gi.heroes.Count), sg);
	}

	public virtual SavedHero SaveHero (Hero hero) {
		SavedHero sh = new SavedHero();
		sh.baseDamage = hero.baseDamage;
		sh.smallKeys = hero.smallKeys;
		sh.health = hero.health;
		sh.maxHealth = hero.maxHealth;
		sh.kittensSacrificed = hero.kittensSacrificed;
		sh.eventsCompleted = hero.eventsCompleted;
		sh.coins = hero.coins;
		sh.souls = hero.souls;
		sh.maxSouls = hero.maxSouls;
		sh.soulGroupsTurnedIn = hero.soulGroupsTurnedIn;
		// Only the number of soul groups is kept; LoadHero creates that many fresh groups at the
		// hero.
		sh.soulGroups = hero.soulGroups.Count;
		sh.jumps = hero.stats.jumps;
		sh.coinsEarned = hero.stats.coinsEarned;
		sh.coinsSpent = hero.stats.coinsSpent;
		sh.enemiesSlain = hero.stats.enemiesSlain;
		sh.treasureChestsOpened = hero.stats.treasureChestsOpened;
		sh.damageTaken = hero.stats.damageTaken;
		sh.damageDealt = hero.stats.damageDealt;
		sh.attacksPerformed = hero.stats.attacksPerformed;
		sh.healthRecovered = hero.stats.healthRecovered;
		sh.shieldBlocks = hero.stats.shieldBlocks;
		sh.itemsGainedFromChests = hero.stats.itemsGainedFromChests;
		sh.itemsPurchased = hero.stats.itemsPurchased;
		sh.itemsSold = hero.stats.itemsSold;
		sh.soulsEarned = hero.stats.soulsEarned;
		sh.savedPassives.critChance = hero.passives.critChance;
		sh.savedPassives.extraCoins = hero.passives.extraCoins;
		sh.savedPassives.extraHealthDropChance = hero.passives.extraHealthDropChance;
		sh.savedPassives.extraSouls = hero.passives.extraSouls;
		sh.savedPassives.reducedStunDuration = hero.passives.reducedStunDuration;
		sh.savedPassives.acidResistance = hero.passives.acidResistance;
		sh.savedPassives.fireResistance = hero.passives.fireResistance;
		sh.savedPassives.lightningResistance = hero.passives.lightningResistance;
		sh.savedPassives.physicalResistance = hero.passives.physicalResistance;
		sh.savedPassives.resistAll = hero.passives.resistAll;
		sh.savedPassives.healthRegen = hero.passives.healthRegen;
		sh.savedPassives.healthOnKill = hero.passives.healthOnKill;
		// An item is saved as a consumable or as a weapon; anything that is neither, and weapons
		// tagged "FlagBanner", are left out of the save.
		foreach (InventoryItem item in hero.inventory.items) {
			Consumable c = item as Consumable;
			Weapon2 w = item as Weapon2;
			if (c) {
				SavedConsumable sc = new SavedConsumable();
				// The tag is the id FindItemPrefab later matches against a prefab's tag.
				sc.consumableType = c.gameObject.tag;
				sc.quantity = c.quantity;
				sc.isEquipped = hero.inventory.equippedItem == item;
				// Gets -1 when no wheel slot holds the item, which PlaceOnWheel treats as off the
				// wheel.
				sc.weaponWheelSlotIndex = GetWheelSlotIndex(hero, item);
				sh.savedConsumables.Add(sc);
			}
			else if (w && w.gameObject.tag != "FlagBanner") {
				SavedWeapon sw = new SavedWeapon();
				FillSavedGear(sw, w.gameObject, hero.inventory.equippedItem == item);
				sw.weaponType = w.gameObject.tag;
				sw.weaponWheelSlotIndex = GetWheelSlotIndex(hero, item);
				sh.savedWeapons.Add(sw);
			}
		}
		foreach (Shield s in hero.em.shields) {
			SavedShield ss = new SavedShield();
			FillSavedGear(ss, s.gameObject, hero.shield == s);
			// Shields are found again by textID, while hats and outfits below are found by prefab
			// name.
			ss.textID = s.textID;
			sh.savedShields.Add(ss);
		}
		foreach (Hat h in hero.em.hats) {
			SavedHat savedHat = new SavedHat();
			FillSavedGear(savedHat, h.gameObject, hero.hat == h);
			savedHat.textID = GetPrefabName(h.gameObject);
			sh.savedHats.Add(savedHat);
		}
		foreach (Outfit o in hero.em.outfits) {
			SavedOutfit so = new SavedOutfit();
			FillSavedGear(so, o.gameObject, hero.outfit == o);
			so.textID = GetPrefabName(o.gameObject);
			sh.savedOutfits.Add(so);
		}
		return sh;
	}

	/// <summary>
	/// Shields, hats and outfits are passed in as SavedWeapon too; an object with no
	/// EquipmentAttributes keeps only its equipped flag, and attributes are copied into a new list.
	/// </summary>
	void FillSavedGear (SavedWeapon sw, GameObject go, bool isEquipped) {
		EquipmentAttributes ea = go.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		if (ea) {
			sw.equipmentName = ea.equipmentName;
			sw.rarity = ea.rarity;
			sw.attributes = new System.Collections.Generic.List<EquipmentAttribute>(ea.attributes);
		}
		sw.isEquipped = isEquipped;
	}

	int GetWheelSlotIndex (Hero hero, InventoryItem item) {
		// FindIndex returns -1 when no slot's item is this one.
		return hero.ui.weaponWheel.slots.FindIndex(s => s.correspondingInventoryItem == item);
	}

	static string GetPrefabName (GameObject go) {
		// Instantiate appends "(Clone)" to a copy's name, so "Wizard Hat(Clone)" becomes "Wizard
		// Hat", the name FindItemPrefab compares with.
		return go.name.Replace("(Clone)", "").Trim();
	}
	#endregion

	#region Load game
	public virtual void LoadGame () {
		GameInfo gi = GameInfo.global;
		// The "as" cast also yields null for a file holding something other than a SavedGame.
		SavedGame savedGame = SaveLoad.LoadFile(GetSavedGameFilePath(gi.heroes.Count)) as SavedGame;
		if (savedGame == null) {
			return; //no saved game: a fresh run.
		}
		// The hero-count check matters because savedHeroes is read by hero index below.
		if (savedGame.savedGameVersion != savedGameVersion || savedGame.savedHeroes.Count != gi.heroes.Count) {
			Debug.LogWarning("GameSaver.LoadGame(): the saved game does not fit this game; starting a new one.");
			return;
		}
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// The loaded lists are assigned as they are, not copied, so they become the live lists.
		lc.roomsClearedInPreviousGame = savedGame.roomsCleared;
		lc.roomNumbersToLevelUpEnemyStats = savedGame.roomNumbersToLevelUpEnemyStats;
		gi.roomSequencesCompleted = savedGame.roomSequencesCompleted;
		lc.archerStats = savedGame.archerStats;
		lc.conductorStats = savedGame.conductorStats;
		lc.fireMageStats = savedGame.fireMageStats;
		lc.ogreStats = savedGame.ogreStats;
		lc.zaerieStats = savedGame.zaerieStats;
		lc.leaperStats = savedGame.leaperStats;
		lc.flailKnightStats = savedGame.flailKnightStats;
		lc.hydraStats = savedGame.hydraStats;
		lc.jazzaStats = savedGame.jazzaStats;
		lc.biggunsStats = savedGame.biggunsStats;
		lc.poisonTrapStats = savedGame.poisonTrapStats;
		lc.spikeTrapStats = savedGame.spikeTrapStats;
		lc.pinwheelStats = savedGame.pinwheelStats;
		ChallengeManager cm = ChallengeManager.Get();
		Challenge challenge = cm.challenges.Find(c => c.type == savedGame.challengeType);
		// An unknown challenge type leaves the current challenge unchanged.
		if (challenge != null) cm.currentChallenge = challenge;
		// Each hero gets the shared elapsed time and the SavedHero at its own index.
		for (int i = 0; i < gi.heroes.Count; i++) {
			gi.heroes[i].timeElapsedFromPreviousSavedGame = savedGame.timeElapsed;
			gi.heroes[i].wasLoadedFromSave = true;
			LoadHero(gi.heroes[i], savedGame.savedHeroes[i]);
		}
		lc.UpdateRoomNameGUI();
	}

	/// <summary>
	/// Overwrites the hero's numbers, destroys every item and piece of gear it holds, then rebuilds
	/// both from the save and refreshes the UI.
	/// </summary>
	public virtual void LoadHero (Hero hero, SavedHero sh) {
		hero.baseDamage = sh.baseDamage;
		hero.smallKeys = sh.smallKeys;
		hero.health = sh.health;
		hero.maxHealth = sh.maxHealth;
		hero.kittensSacrificed = sh.kittensSacrificed;
		hero.eventsCompleted = sh.eventsCompleted;
		hero.coins = sh.coins;
		hero.souls = sh.souls;
		hero.maxSouls = sh.maxSouls;
		hero.soulGroupsTurnedIn = sh.soulGroupsTurnedIn;
		hero.stats.jumps = sh.jumps;
		hero.stats.coinsEarned = sh.coinsEarned;
		hero.stats.coinsSpent = sh.coinsSpent;
		hero.stats.enemiesSlain = sh.enemiesSlain;
		hero.stats.treasureChestsOpened = sh.treasureChestsOpened;
		hero.stats.damageTaken = sh.damageTaken;
		hero.stats.damageDealt = sh.damageDealt;
		hero.stats.attacksPerformed = sh.attacksPerformed;
		hero.stats.healthRecovered = sh.healthRecovered;
		hero.stats.shieldBlocks = sh.shieldBlocks;
		hero.stats.itemsGainedFromChests = sh.itemsGainedFromChests;
		hero.stats.itemsPurchased = sh.itemsPurchased;
		hero.stats.itemsSold = sh.itemsSold;
		hero.stats.soulsEarned = sh.soulsEarned;
		hero.passives.critChance = sh.savedPassives.critChance;
		hero.passives.extraCoins = sh.savedPassives.extraCoins;
		hero.passives.extraHealthDropChance = sh.savedPassives.extraHealthDropChance;
		hero.passives.extraSouls = sh.savedPassives.extraSouls;
		hero.passives.reducedStunDuration = sh.savedPassives.reducedStunDuration;
		hero.passives.acidResistance = sh.savedPassives.acidResistance;
		hero.passives.fireResistance = sh.savedPassives.fireResistance;
		hero.passives.lightningResistance = sh.savedPassives.lightningResistance;
		hero.passives.physicalResistance = sh.savedPassives.physicalResistance;
		hero.passives.resistAll = sh.savedPassives.resistAll;
		hero.passives.healthRegen = sh.savedPassives.healthRegen;
		hero.passives.healthOnKill = sh.savedPassives.healthOnKill;
		MassiveGui mg = hero.ui.massiveGui;
		Inventory inventory = hero.inventory;
		// Each item is taken off the wheel and out of the inventory panels before it is destroyed,
		// so no UI entry is left pointing at a destroyed object.
		foreach (InventoryItem item in inventory.items) {
			hero.ui.weaponWheel.RemoveInventoryItemFromWheel(item);
			mg.weaponsCat.DestroyPanelItemBelongingToGameObject(item.gameObject);
			mg.potionsCat.DestroyPanelItemBelongingToGameObject(item.gameObject);
			Destroy(item.gameObject);
		}
		// The list is cleared after the loop because a foreach cannot change the list it walks.
		inventory.items.Clear();
		inventory.equippedItem = null;
		foreach (Shield s in hero.em.shields) { mg.shieldsCat.DestroyPanelItemBelongingToGameObject(s.gameObject); Destroy(s.gameObject); }
		foreach (Outfit o in hero.em.outfits) { mg.outfitCat.DestroyPanelItemBelongingToGameObject(o.gameObject); Destroy(o.gameObject); }
		foreach (Hat h in hero.em.hats) { mg.headgearCat.DestroyPanelItemBelongingToGameObject(h.gameObject); Destroy(h.gameObject); }
		// A fresh EquipmentManager drops the lists that still name the destroyed gear.
		hero.em = new EquipmentManager();
		hero.shield = null;
		hero.outfit = null;
		hero.hat = null;

		// Silenced while items are re-added one by one and switched back on once they are all in
		// place.
		inventory.playAcquiredSpeech = false;
		// When more than one saved item is flagged as equipped, the last one wins; it is equipped
		// only after everything has been added.
		GameObject equipped = null;
		foreach (SavedWeapon sw in sh.savedWeapons) {
			GameObject go = CreateItem(sw.weaponType, sw);
			if (!go) continue;
			inventory.AddItemToInventory(go.GetComponent(typeof(InventoryItem)) as InventoryItem);
			PlaceOnWheel(hero, go, sw.weaponWheelSlotIndex);
			if (sw.isEquipped) equipped = go;
		}
		foreach (SavedConsumable sc in sh.savedConsumables) {
			// Consumables pass null, so no equipment attributes are applied to them.
			GameObject go = CreateItem(sc.consumableType, null);
			if (!go) continue;
			Consumable c = go.GetComponent(typeof(Consumable)) as Consumable;
			inventory.AddItemToInventory(c);
			c.quantity = sc.quantity;
			PlaceOnWheel(hero, go, sc.weaponWheelSlotIndex);
			if (sc.isEquipped) equipped = go;
		}
		EquipGear(hero, sh.savedShields);
		// Outfits and hats are cast to SavedShield so one EquipGear handles all three kinds.
		EquipGear(hero, sh.savedOutfits.ConvertAll(o => (SavedShield)o));
		EquipGear(hero, sh.savedHats.ConvertAll(o => (SavedShield)o));
		if (equipped) inventory.Equip(equipped, false);
		inventory.playAcquiredSpeech = true;

		// Soul groups are recreated at the hero's current position, since only their count was
		// saved.
		for (int i = 0; i < sh.soulGroups; i++) {
			SoulGroup group = (SoulGroup)(Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity) as GameObject).GetComponent(typeof(SoulGroup));
			group.Init(hero);
			hero.soulGroups.Add(group);
		}

		// Passives and every text and panel are refreshed once at the end, after all gear is back.
		hero.passives.UpdateGearAmounts();
		HeroCollectablesText.UpdateCoinText(hero);
		HeroCollectablesText.UpdateSoulText(hero);
		hero.UpdateCollectablesText();
		mg.UpdateWeaponItems();
		mg.UpdateOutfitItems();
		mg.UpdateShieldItems();
		mg.UpdatePotionItems();
		mg.UpdateHeadgearItems();
		inventory.UpdateEquipmentText(true);
	}

	//shields, outfits and hats: the equipped one is put on last so it is the one worn.
	void EquipGear (Hero hero, System.Collections.Generic.List<SavedShield> saved) {
		// Holds the piece flagged as equipped; stays null if none was.
		GameObject equipped = null;
		foreach (SavedShield ss in saved) {
			GameObject go = CreateItem(ss.textID, ss);
			if (!go) continue;
			Shield s = go.GetComponent(typeof(Shield)) as Shield;
			// A piece without a Shield is treated as a Garment.
			if (s) s.Equip(hero);
			else ((Garment)go.GetComponent(typeof(Garment))).Equip(hero);
			if (ss.isEquipped) equipped = go;
		}
		// With nothing flagged, the hero keeps whichever piece the loop equipped last.
		if (!equipped) return;
		Shield shield = equipped.GetComponent(typeof(Shield)) as Shield;
		if (shield) shield.Equip(hero);
		else ((Garment)equipped.GetComponent(typeof(Garment))).Equip(hero);
	}

	/// <summary>
	/// The item is taken off the wheel first so it is never on it twice; an index of -1 or one past
	/// the wheel's slots leaves it off.
	/// </summary>
	void PlaceOnWheel (Hero hero, GameObject go, int slotIndex) {
		InventoryItem item = go.GetComponent(typeof(InventoryItem)) as InventoryItem;
		hero.ui.weaponWheel.RemoveInventoryItemFromWheel(item);
		if (slotIndex >= 0 && slotIndex < hero.ui.weaponWheel.slots.Count) hero.ui.weaponWheel.AddInventoryItemToWheel(item, hero.ui.weaponWheel.slots[slotIndex]);
	}

	//makes the item prefab saved under id (a tag, a shield's textID or a prefab's name) and gives it its saved attributes.
	GameObject CreateItem (string id, SavedWeapon sw) {
		// A missing prefab logs a warning and returns null, and both callers then skip that entry.
		GameObject prefab = FindItemPrefab(id);
		if (!prefab) {
			Debug.LogWarning("GameSaver: no item prefab for " + id);
			return null;
		}
		GameObject go = Instantiate(prefab) as GameObject;
		// Weapons and gear always end up with the saved attributes, with an EquipmentAttributes
		// added if the prefab has none.
		if (sw != null) {
			EquipmentAttributes ea = go.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			if (!ea) ea = (EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes));
			ea.equipmentName = sw.equipmentName;
			ea.rarity = sw.rarity;
			ea.attributes = sw.attributes;
			ea.UpdateDescriptions();
		}
		return go;
	}

	/// <summary>
	/// The first prefab whose tag, shield textID or prefab name equals the id wins, so two prefabs
	/// sharing a tag both load as the earlier one.
	/// </summary>
	public virtual GameObject FindItemPrefab (string id) {
		PrefabMaster p = PrefabMaster.GetPrefabMaster();
		// Only these starting prefabs and the treasure chest's possibleLoot can be found; an item
		// saved from any other prefab is dropped on load.
		System.Collections.Generic.List<GameObject> prefabs = new System.Collections.Generic.List<GameObject>() { p.axe, p.healthPotion, p.spikedClub, p.defaultShield, p.treasureHunterOutfit, p.defaultHair };
		TreasureChest chest = p.treasureChest ? p.treasureChest.GetComponent(typeof(TreasureChest)) as TreasureChest : null;
		if (chest) prefabs.AddRange(chest.possibleLoot);
		foreach (GameObject prefab in prefabs) {
			// Empty slots in the list are skipped rather than matched.
			if (!prefab) continue;
			Shield s = prefab.GetComponent(typeof(Shield)) as Shield;
			if (prefab.tag == id || (s && s.textID == id) || GetPrefabName(prefab) == id) return prefab;
		}
		return null;
	}
	#endregion

	#region Delete saved game file
	/// <summary>
	/// Only the file for this hero count is removed; saves for other counts stay.
	/// </summary>
	public static void DeleteSavedGameFile (int heroCount) {
		SaveLoad.DeleteFile(GetSavedGameFilePath(heroCount));
	}
	#endregion
}
