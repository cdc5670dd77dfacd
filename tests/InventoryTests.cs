/*
 * Exercises the inventory through the inputs a player uses: E at a chest, W and S to cycle items,
 * and Q for the weapon wheel, with the interaction prompt read back as plain text. ChestAtHero and
 * New build chests and loot from the PrefabMaster's treasure chest prefab. Attrib reaches an
 * item's EquipmentAttributes whether it is given the object or a component. Most key frames are
 * followed by a frame without keys, which keeps each press apart from the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static string Prompt(Hero hero)
	{
		// Returns null while the prompt object is inactive, so a hidden prompt fails an equality
		// check instead of matching old text. Tags are stripped, as in the log checks.
		return hero.interactionText.gameObject.activeSelf ? Regex.Replace(hero.interactionText.GetComponent<GUIText>().text, "<[^>]*>", "") : null;
	}

	// A chest of the scene's prefab where the hero stands, as RoomCreator puts one in a room.
	static TreasureChest ChestAtHero(Hero hero)
	{
		// Init ties the chest to the hero, and two frames let the prompt appear before the test
		// reads it.
		TreasureChest chest = ((GameObject)Object.Instantiate(PrefabMaster.GetPrefabMaster().treasureChest, hero.transform.position, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
		chest.Init(hero);
		Game.Frames(2);
		return chest;
	}

	// A new item of the chest's loot of that tag, with attributes of that rarity (none for 0).
	static InventoryItem New(string tag, int rarity, Hero hero)
	{
		// Uses the loot list of the chest prefab itself, not that of any placed chest. First
		// throws when no loot object has the tag.
		GameObject go = (GameObject)Object.Instantiate(PrefabMaster.GetPrefabMaster().treasureChest.GetComponent<TreasureChest>().possibleLoot.First(g => g.tag == tag));
		// Rarity 0 adds no EquipmentAttributes, as for potions, so Attrib returns null for such
		// items.
		if (rarity > 0)
			((EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes))).AssignRandomAttributes(rarity, hero);
		return (InventoryItem)go.GetComponent(typeof(InventoryItem));
	}

	static EquipmentAttributes Attrib(Object item)
	{
		// Accepts either a GameObject or a Component, and returns null when the object has no
		// EquipmentAttributes.
		return (item is GameObject ? (GameObject)item : ((Component)item).gameObject).GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
	}

	[Fact]
	public void TheHeroTakesABetterAxeFromAChestAndCyclesBackToIt()
	{
		Hero hero = Game.Start();
		InventoryItem oldAxe = hero.inventory.equippedItem;
		Assert.IsType<Axe>(oldAxe);
		Assert.True(oldAxe.gameObject.activeInHierarchy);
		// With the axe in hand stripped of its attributes, the chest's new axe is expected to be
		// offered with Equip rather than Take.
		Attrib(oldAxe).attributes.Clear();
		TreasureChest chest = ChestAtHero(hero);
		// Limiting the possible loot to the axe prefab fixes what this chest gives. It is set
		// after Init and before the chest is opened.
		chest.possibleLoot = new List<GameObject> { PrefabMaster.GetPrefabMaster().axe };
		Assert.Equal("[E] Open", Prompt(hero));
		// The first E opens the chest and shows the loot's name in the prompt and in the pop-up,
		// colored by its rarity hex.
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		string name = Attrib(chest.loot).equipmentName;
		Assert.Equal("[E] Equip " + name, Prompt(hero));
		Assert.True(hero.ui.treasureChestPopUp.gameObject.activeSelf);
		Assert.StartsWith("<color=" + Attrib(chest.loot).GetRarityHex() + ">" + name + "</color>", hero.ui.treasureChestPopUp.GetComponent<GUIText>().text);
		// A second E equips the new axe, hides the old one, adds the new one to the items and
		// leaves the chest Closed.
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		InventoryItem newAxe = hero.inventory.equippedItem;
		Assert.NotSame(oldAxe, newAxe);
		Assert.Contains(newAxe, hero.inventory.items);
		Assert.True(newAxe.gameObject.activeInHierarchy);
		Assert.False(oldAxe.gameObject.activeSelf);
		Assert.Equal(TreasureChestState.Closed, chest.state);
		Assert.Contains(name, hero.ui.heroEquipmentText.GetComponent<GUIText>().text);
		// W moves to another item and S moves back to the new axe, which becomes active again.
		Game.Frames(1, KeyCode.W);
		Game.Frames(1);
		Assert.NotSame(newAxe, hero.inventory.equippedItem);
		Game.Frames(1, KeyCode.S);
		Game.Frames(1);
		Assert.Same(newAxe, hero.inventory.equippedItem);
		Assert.True(newAxe.gameObject.activeInHierarchy);
		// Seven one-second steps let the equipment caption time out and hide.
		for (int i = 0; i < 7; i++)
			EngineHost.Step(1);
		Assert.False(hero.ui.heroEquipmentText.activeSelf);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void WeaponsSortByTagAndRarityAndPotionsStackUntilUsedUp()
	{
		Hero hero = Game.Start();
		Inventory inventory = hero.inventory;
		// After Game.Start, the items are the health potion at index 0 and the axe at index 1.
		InventoryItem axe = inventory.items[1];
		InventoryItem katana = New("Katana", 1, hero);
		inventory.AddItemToInventory(katana);
		InventoryItem rareAxe = New("Axe", 3, hero);
		inventory.AddItemToInventory(rareAxe);
		InventoryItem commonAxe = New("Axe", 1, hero);
		inventory.AddItemToInventory(commonAxe);
		Consumable potion = (Consumable)inventory.items[0];
		// A second health potion is merged into the first: the call returns the existing potion's
		// object, and its quantity becomes 2.
		Assert.Same(potion.gameObject, inventory.AddItemToInventory(New("HealthPotion", 0, hero)));
		Assert.Equal(2, potion.quantity);
		InventoryItem antiStun = New("AntiStunPotion", 0, hero);
		inventory.AddItemToInventory(antiStun);
		Assert.Equal("You obtained an <color=" + CombatLog.GetHexColorFromString("Anti-stun Potion") + ">Anti-stun Potion</color>.", Game.LogLines(hero).Last());
		// Consumables come first, the potion and then the anti-stun potion. Weapons follow grouped
		// by tag, axes before the katana, with the rarity-3 axe ahead of the starting axe and the
		// rarity-1 axe after it.
		Assert.Equal(new InventoryItem[] { potion, antiStun, rareAxe, axe, commonAxe, katana }, inventory.items);
		Assert.Same(axe, inventory.equippedItem);

		inventory.Equip(potion.gameObject, false);
		Assert.Contains(inventory.GetListOfAllItemsInWeaponWheel(), i => i == potion);
		// Setting quantity to 0 and processing the depleted item removes the potion from the items
		// and the wheel and equips the anti-stun potion. After a frame the potion object is
		// destroyed, which Unity's == null reports.
		potion.quantity = 0;
		inventory.ProcessDepletedConsumable();
		Game.Frames(1);
		Assert.Same(antiStun, inventory.equippedItem);
		Assert.DoesNotContain(potion, inventory.items);
		Assert.DoesNotContain(inventory.GetListOfAllItemsInWeaponWheel(), i => i == potion);
		Assert.True(potion == null);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void CyclingFollowsTheListOrTheWeaponWheelAndSkipsLostItems()
	{
		Hero hero = Game.Start();
		Inventory inventory = hero.inventory;
		InventoryItem potion = inventory.items[0], axe = inventory.items[1], katana = New("Katana", 1, hero);
		inventory.AddItemToInventory(katana);
		List<WeaponWheelSlot> slots = hero.ui.weaponWheel.slots;
		// The wheel list starts with the equipped axe, followed by the potion and the added
		// katana.
		Assert.Equal(new InventoryItem[] { axe, potion, katana }, inventory.GetListOfAllItemsInWeaponWheel());
		// Reassigning slots 0 and 2 makes the item list order and the wheel order differ. W and S
		// follow the list unless UpDownNavigatesWeaponWheel is 1.
		slots[0].correspondingInventoryItem = katana;
		slots[2].correspondingInventoryItem = axe;
		// In list order (potion, axe, katana), W from the axe goes to the katana, and S twice goes
		// back through the axe to the potion.
		Game.Frames(1, KeyCode.W);
		Game.Frames(1);
		Assert.Same(katana, inventory.equippedItem);
		Game.Frames(1, KeyCode.S);
		Game.Frames(1, KeyCode.S);
		Game.Frames(1);
		Assert.Same(potion, inventory.equippedItem);

		// With the pref at 1, W follows the wheel slots instead: from the potion to the katana,
		// then to the axe.
		PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel", 1);
		Game.Frames(1, KeyCode.W);
		Game.Frames(1);
		Assert.Same(katana, inventory.equippedItem);
		Game.Frames(1, KeyCode.W);
		Game.Frames(1);
		Assert.Same(axe, inventory.equippedItem);

		// A destroyed item drops out of the items after a frame. Back on list order, W from the
		// axe wraps around to the potion.
		PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel", -1);
		Object.Destroy(katana.gameObject);
		Game.Frames(1);
		Game.Frames(1, KeyCode.W);
		Game.Frames(1);
		Assert.Equal(new InventoryItem[] { potion, axe }, inventory.items);
		Assert.Same(potion, inventory.equippedItem);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheWeaponWheelEquipsTheItemPointedAtAndItsEditModeMovesTheEquippedItem()
	{
		Hero hero = Game.Start();
		List<WeaponWheelSlot> slots = hero.ui.weaponWheel.slots;
		InventoryItem potion = slots[1].correspondingInventoryItem;
		Assert.Same(slots[0].correspondingInventoryItem, hero.inventory.equippedItem);
		// Q is held in each of these frames, and pointing at a slot while the wheel is open equips
		// that slot's item.
		Game.Frames(1, KeyCode.Q);
		Game.Frames(1, KeyCode.Q, KeyCode.W, KeyCode.D);	// up and right: the second slot
		Assert.Same(potion, hero.inventory.equippedItem);
		Assert.Equal("[E] Assign your Health Potion to a new slot...", Prompt(hero));
		// E starts edit mode for the equipped potion. Pointing down and pressing E again moves it
		// from slot 1 to slot 4 and returns the wheel to Normal.
		Game.Frames(1, KeyCode.Q, KeyCode.E);
		Game.Frames(1, KeyCode.Q, KeyCode.S);	// down: the fifth slot
		Assert.Equal("[E] Finish editing slot assignment", Prompt(hero));
		Game.Frames(1, KeyCode.Q, KeyCode.E);
		Assert.Equal(WeaponWheelMode.Normal, hero.ui.weaponWheel.mode);
		Assert.Null(slots[1].correspondingInventoryItem);
		Assert.Same(potion, slots[4].correspondingInventoryItem);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AnUpgradeIsJudgedByTheChosenAttributeAgainstTheWeaponInHand()
	{
		Hero hero = Game.Start();
		HeroEquipmentText caption = hero.ui.heroEquipmentText.GetComponent<HeroEquipmentText>();
		EquipmentAttributes inHand = Attrib(hero.inventory.equippedItem);
		// The axe in hand gets rarity 2 with BaseDamage 1 and CritChance 2. The loot axe, made at
		// rarity 1, is left with a single BaseDamage of 4.
		inHand.rarity = 2;
		inHand.attributes = new List<EquipmentAttribute> { new EquipmentAttribute { type = EquipmentAttributeType.BaseDamage, value = 1 }, new EquipmentAttribute { type = EquipmentAttributeType.CritChance, value = 2 } };
		InventoryItem loot = New("Axe", 1, hero);
		Attrib(loot).attributes = new List<EquipmentAttribute> { new EquipmentAttribute { type = EquipmentAttributeType.BaseDamage, value = 4 } };
		// Each comparison attribute is stored in the pref, and SetText reports whether the loot
		// counts as an upgrade. Rarity loses (1 against 2), total attribute points win (4 against
		// 3), crit chance loses (0 against 2) and base damage wins (4 against 1).
		foreach (KeyValuePair<EquipmentAttributeType, bool> chosen in new Dictionary<EquipmentAttributeType, bool> {
			{ EquipmentAttributeType.INTERNAL_ItemRarity, false }, { EquipmentAttributeType.INTERNAL_TotalAttributePoints, true },
			{ EquipmentAttributeType.CritChance, false }, { EquipmentAttributeType.BaseDamage, true } })
		{
			PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", (int)chosen.Key);
			Assert.Equal(chosen.Value, caption.SetText("Axe", Color.white, 1, "", loot.gameObject, hero));
		}
		// A katana compared while an axe is in hand is expected not to count as an upgrade, even
		// at rarity 7.
		Assert.False(caption.SetText("Katana", Color.white, 1, "", New("Katana", 7, hero).gameObject, hero));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ChestsLockedByABossOrAnEliteStayShutAndLootIsOnlyTakenWithoutAutoEquip()
	{
		Hero hero = Game.Start();
		TreasureChest chest = ChestAtHero(hero);
		// A boss lock changes the prompt, and E leaves the chest Closed with no loot. The elite
		// lock then shows its own prompt.
		chest.lockedByBoss = true;
		Game.Frames(1);
		Assert.Equal("[E] (Defeat boss to open)", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		Assert.Equal(TreasureChestState.Closed, chest.state);
		Assert.Null(chest.loot);
		chest.lockedByBoss = false;
		chest.lockedByElite = true;
		Game.Frames(1);
		Assert.Equal("[E] (Defeat elite to open)", Prompt(hero));

		chest.lockedByElite = false;
		chest.possibleLoot = new List<GameObject> { PrefabMaster.GetPrefabMaster().axe };
		Attrib(hero.inventory.equippedItem).attributes.Clear();
		// With AutoEquipBetterLoot at 0 the prompt says Take, and E adds the loot without
		// equipping it. The chest then prompts Open again.
		PlayerPrefs.SetInt("AutoEquipBetterLoot", 0);
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		GameObject loot = chest.loot;
		Assert.Equal("[E] Take " + Attrib(loot).equipmentName, Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		Assert.Contains(hero.inventory.items, i => i.gameObject == loot);
		Assert.NotSame(loot, hero.inventory.equippedItem.gameObject);
		Assert.Equal("[E] Open", Prompt(hero));

		// A fresh chest replaces the used one, so the next opening starts from Closed.
		Object.Destroy(chest.gameObject);
		chest = ChestAtHero(hero);
		chest.possibleLoot = new List<GameObject> { PrefabMaster.GetPrefabMaster().healthPotion };
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		Assert.Equal("[E] Take Health Potion", Prompt(hero));	// a potion by its name, not its object's
		Assert.Empty(Game.Errors);
	}
}
