// The items a hero carries and finds: the weapons whose classes the game names and the potions (what a
// treasure chest picks its loot from), the weapon wheel's slots, and the fade of the equipped item's caption.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void BuildItems(PrefabMaster p, MyUI ui)
	{
		// the Spiked Club is the fight's (Scenes.Combat.cs)
		List<GameObject> loot = Get<TreasureChest>(p.treasureChest).possibleLoot;
		Get<Weapon2>(p.axe).armToUse = ArmToUse.Right;
		loot.Add(p.axe);
		loot.Add(Weapon("Rocket Launcher", "RocketLauncher", typeof(RocketLauncher)));
		loot.Add(Weapon("Grenades", "BaseballGrenade", typeof(BaseballGrenade)));
		loot.Add(Weapon("Katana", "Katana", typeof(Katana)));
		loot.Add(Weapon("Ice Wand", "IceWand", typeof(IceWand)));
		loot.Add(Weapon("Flamethrower", "Flamethrower", typeof(Flamethrower)));
		loot.Add(Weapon("Emerald Dagger", "EmeraldDagger", typeof(EmeraldDagger)));
		loot.Add(p.healthPotion);
		loot.Add(Item("Anti-stun Potion", "AntiStunPotion", typeof(AntiStunPotion)));
		// a potion prefab is one potion (a chest's pop-up shows its quantity)
		Get<Consumable>(p.healthPotion).quantity = 1;
		Get<Consumable>(loot[loot.Count - 1]).quantity = 1;
		for (int i = 0; i < 8; i++)
			ui.weaponWheel.slots.Add(Get<WeaponWheelSlot>(Child(ui.weaponWheel.wheelObjectRectTransform.gameObject, "Slot " + (i + 1), typeof(WeaponWheelSlot))));
		// the fade is on the caption it fades, off until the caption times out
		ui.heroEquipmentTextFadeOut = (HeroEquipmentTextFadeOut)Add(ui.heroEquipmentText, typeof(HeroEquipmentTextFadeOut));
		ui.heroEquipmentTextFadeOut.enabled = false;
	}

	static GameObject Weapon(string name, string tag, Type type)
	{
		GameObject go = Item(name, tag, type);
		Get<Weapon2>(go).armToUse = ArmToUse.Right;
		return go;
	}

	static GameObject Item(string name, string tag, Type type)
	{
		GameObject go = Prefab(name, type, typeof(SpriteRenderer));
		go.tag = tag;
		return go;
	}
}
