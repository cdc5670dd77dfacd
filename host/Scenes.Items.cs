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
		loot.Add(Weapon(p.axe, 0.75f));
		loot.Add(Shooter(Weapon("Rocket Launcher", "RocketLauncher", typeof(RocketLauncher)), Prefab("Rocket", typeof(Explosive), typeof(SpriteRenderer))));
		Get<Explosive>(Get<RocketLauncher>(loot[loot.Count - 1]).projectilePrefab).movementSpeed = 15;
		loot.Add(Shooter(Weapon("Grenades", "BaseballGrenade", typeof(BaseballGrenade)), Prefab("Grenade", typeof(Explosive), typeof(SpriteRenderer))));
		Get<Explosive>(Get<BaseballGrenade>(loot[loot.Count - 1]).projectilePrefab).timeToLand = 1;
		loot.Add(Weapon(Weapon("Katana", "Katana", typeof(Katana)), 1));
		loot.Add(Shooter(Weapon("Ice Wand", "IceWand", typeof(IceWand)), Prefab("IceWandBolt", typeof(IceWandBolt), typeof(SpriteRenderer))));
		Get<IceWandBolt>(Get<IceWand>(loot[loot.Count - 1]).projectilePrefab).movementSpeed = 20;
		Get<IceWandBolt>(Get<IceWand>(loot[loot.Count - 1]).projectilePrefab).distanceThreshold = 0.5f;
		loot.Add(Weapon(Weapon("Flamethrower", "Flamethrower", typeof(Flamethrower)), 1.25f));
		loot.Add(Weapon(Weapon("Emerald Dagger", "EmeraldDagger", typeof(EmeraldDagger)), 0.5f));
		Get<EmeraldDagger>(loot[loot.Count - 1]).timeToStealth = 3;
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

	// A weapon in the right hand, saved off (it shows and reads the attack key only while equipped); its point, where it
	// hits or its shots leave, is in front of the hand.
	static GameObject Weapon(string name, string tag, Type type)
	{
		GameObject go = Item(name, tag, type);
		Get<Weapon2>(go).armToUse = ArmToUse.Right;
		Get<Weapon2>(go).sparksPoint = Child(go, "sparksPoint");
		Get<Weapon2>(go).sparksPoint.transform.localPosition = new Vector3(1.25f, 0, 0);
		go.SetActive(false);
		return go;
	}

	// A melee weapon hits within its reach of its point.
	static GameObject Weapon(GameObject go, float reach)
	{
		Get<MeleeWeapon>(go).reach = reach;
		return go;
	}

	// A weapon that shoots: its rocket, grenade or bolt, a prefab; a rocket's or a grenade's blast reaches 1.5 around it.
	static GameObject Shooter(GameObject go, GameObject projectile)
	{
		Get<WeaponWithAutoaim>(go).projectilePrefab = projectile;
		if (Get<Explosive>(projectile))
			Get<Explosive>(projectile).blastRadius = 1.5f;
		return go;
	}

	static GameObject Item(string name, string tag, Type type)
	{
		GameObject go = Prefab(name, type, typeof(SpriteRenderer));
		go.tag = tag;
		return go;
	}
}
