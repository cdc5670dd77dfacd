/*
 * Checks GameSaver round trips: a run is written with GameSaver.global.SaveGame, the scene is
 * loaded again through Reload, and the hero then found by Hero.GetHero must carry the saved
 * values. Save files are named per hero count by SavePath. Bad files are written through
 * SaveLoad.SaveFile or File.WriteAllText to check that loading falls back to a fresh run. Each
 * Reload replaces the scene, so the hero and the LevelCreator are fetched again after it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// Builds the file path for a given hero count under GameSaver.GetSavePath().
	/// </summary>
	static string SavePath(int heroes)
	{
		return GameSaver.GetSavePath() + "/SavedGame_" + heroes + ".tallowmere";
	}

	static void WalkIntoNextRoom(Hero hero)
	{
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// The spawn vector is scaled and lowered by 0.25, then D is held for 20 frames and 70 more
		// frames pass.
		hero.transform.position = lc.roomsCreated[0].passages[0].heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		Game.Frames(20, KeyCode.D);
		Game.Frames(70);
	}

	static Hero Reload()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		// 60 frames pass in the reloaded scene before the hero is fetched.
		Game.Frames(60);
		return Hero.GetHero();
	}

	// The run is saved as a room's Start does, the scene is loaded again (as after a restart) and the run goes on.
	[Fact]
	public void ASavedRunGoesOnAfterARestartUntilANewGame()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		WalkIntoNextRoom(hero);
		// Three rooms counted as cleared earlier shift later room numbers by 3.
		lc.roomsClearedInPreviousGame = 3;
		hero.coins = 37;
		hero.stats.enemiesSlain = 5;
		SpikedClub club = Object.Instantiate(lc.prefabMaster.spikedClub).GetComponent<SpikedClub>();
		// Random attributes, called with 4, give the club a name to compare after loading.
		club.gameObject.AddComponent<EquipmentAttributes>().AssignRandomAttributes(4, hero);
		hero.inventory.Equip(hero.inventory.AddItemToInventory(club), false);
		string clubName = club.GetComponent<EquipmentAttributes>().equipmentName;
		GameSaver.global.SaveGame();
		// With one hero, the save lands in SavedGame_1.
		Assert.True(File.Exists(SavePath(1)));

		hero = Reload();
		Assert.Equal(37, hero.coins);
		Assert.Equal(5, hero.stats.enemiesSlain);
		Assert.True(hero.wasLoadedFromSave);
		Assert.IsType<SpikedClub>(hero.inventory.equippedItem);
		Assert.Equal(clubName, hero.inventory.equippedItem.GetComponent<EquipmentAttributes>().equipmentName);
		Assert.Equal(3, hero.inventory.items.Count);
		// Walking on from the reloaded run enters the room at index 1, numbered 1 + 3 = 4.
		Assert.Equal("Room 4:  Forest", ReloadedRoomName(hero));
		Assert.Empty(Game.Errors);

		MassiveGui mg = hero.ui.massiveGui;
		// Confirming the new-game entry from the menu deletes the one-hero save file.
		mg.SlideUp();
		mg.newGameCat.SetAsCurrentCategory();
		mg.newGameCat.SetSelectedItem(mg.newGameCat.items[0]);
		Game.Frames(1, KeyCode.Return);
		Assert.False(File.Exists(SavePath(1)));
	}

	static string ReloadedRoomName(Hero hero)
	{
		// Walks into the next room and returns the room name shown.
		WalkIntoNextRoom(hero);
		return hero.ui.roomName.GetComponent<GUIText>().text;
	}

	// Every saved field comes back: stats, passives, gear with attributes, equipped flags, wheel slots, the level's state.
	[Fact]
	public void EverySavedFieldRoundTrips()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		hero.maxHealth = 140;
		hero.health = 90;
		hero.smallKeys = 2;
		hero.souls = 7;
		hero.baseDamage = 4;
		hero.passives.critChance = 6;
		hero.passives.healthOnKill = 2;
		hero.stats.itemsSold = 3;
		HealthPotion potion = (HealthPotion)hero.inventory.items.First(i => i is HealthPotion);
		potion.quantity = 3;
		// The potion is moved to wheel slot 5 so that its slot index can be checked after loading.
		hero.ui.weaponWheel.RemoveInventoryItemFromWheel(potion);
		hero.ui.weaponWheel.AddInventoryItemToWheel(potion, hero.ui.weaponWheel.slots[5]);
		EquipmentAttributes shield = hero.shield.GetComponent<EquipmentAttributes>();
		shield.AssignRandomAttributes(5, hero);
		string shieldText = shield.detailedDescription;
		// The outfit's attribute values are captured before saving, to compare after loading.
		List<int> outfitValues = hero.outfit.GetComponent<EquipmentAttributes>().attributes.Select(a => a.value).ToList();
		GameInfo.global.roomSequencesCompleted.Add("HydraRoomSequence");
		lc.roomNumbersToLevelUpEnemyStats.Add(6);
		lc.ogreStats.health = 77;
		// This is the time played so far; the loaded elapsed time must be at least this.
		float time = Time.time - hero.timeSpawned;
		GameSaver.global.SaveGame();

		hero = Reload();
		lc = LevelCreator.GetLevelCreator();
		// In order: maxHealth, health, keys, souls, base damage, crit chance, health on kill,
		// items sold.
		Assert.Equal(new[] { 140, 90, 2, 7, 4, 6, 2, 3 }, new[] { hero.maxHealth, hero.health, hero.smallKeys, hero.souls, hero.baseDamage, hero.passives.critChance, hero.passives.healthOnKill, hero.stats.itemsSold });
		potion = (HealthPotion)hero.inventory.items.Single(i => i is HealthPotion);
		Assert.Equal(3, potion.quantity);
		Assert.Equal(5, hero.ui.weaponWheel.slots.FindIndex(s => s.correspondingInventoryItem == potion));
		Assert.IsType<Axe>(hero.inventory.equippedItem);
		// Loading must not add a second shield or outfit next to the saved ones.
		Assert.Single(hero.em.shields);
		Assert.Equal(shieldText, hero.shield.GetComponent<EquipmentAttributes>().detailedDescription);
		Assert.Equal(outfitValues, hero.outfit.GetComponent<EquipmentAttributes>().attributes.Select(a => a.value));
		Assert.Single(hero.em.outfits);
		Assert.Equal(new[] { "HydraRoomSequence" }, GameInfo.global.roomSequencesCompleted);
		Assert.Equal(new[] { 6 }, lc.roomNumbersToLevelUpEnemyStats);
		Assert.Equal(77, lc.ogreStats.health);
		Assert.True(hero.timeElapsedFromPreviousSavedGame >= time);
		Assert.Empty(Game.Errors);
	}

	// A missing file starts a fresh run; an unreadable or old one too, with a warning, and one naming a class the game
	// doesn't save is not built; each hero count has its own file.
	[Fact]
	public void BadOrMissingFilesStartAFreshRunAndEachHeroCountHasItsFile()
	{
		List<string> warnings = new List<string>();
		// Warnings are collected so each load failure can be matched by its prefix.
		Debug.logged += (type, message) => { if (type == LogType.Warning) warnings.Add(message); };
		Hero hero = Game.Start();
		Assert.False(hero.wasLoadedFromSave);
		// A file that is not a save must not load, and it warns from SaveLoad.LoadFile().
		File.WriteAllText(SavePath(1), "not a save");
		hero = Reload();
		Assert.False(hero.wasLoadedFromSave);
		Assert.Contains(warnings, w => w.StartsWith("SaveLoad.LoadFile()"));

		// An empty SavedGame gets past LoadFile but is rejected with a warning from
		// GameSaver.LoadGame().
		SaveLoad.SaveFile(SavePath(1), new SavedGame());
		hero = Reload();
		Assert.False(hero.wasLoadedFromSave);
		Assert.True(warnings.Any(w => w.StartsWith("GameSaver.LoadGame()")), string.Join("\n", warnings));

		SaveLoad.SaveFile(SavePath(1), new Dictionary<string, string>());
		Assert.Null(SaveLoad.LoadFile(SavePath(1)));

		GameSaver.global.SaveGame();
		// Deleting the two-hero file leaves the one-hero file in place, and that file then loads.
		GameSaver.DeleteSavedGameFile(2);
		Assert.True(File.Exists(SavePath(1)));
		Assert.False(File.Exists(SavePath(2)));
		Assert.True(Reload().wasLoadedFromSave);
		Assert.Empty(Game.Errors);
	}
}
