// The rooms beyond home: the forest room, the monsters and traps the level creator puts in rooms, and
// the enemy stats they start from.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Sets up every room piece the level creator draws from. This covers fresh monster stats, the
	/// treasure chest, the pinwheel, the forest room with its required objects, the monster
	/// exclamation, the bat, the zaerie and two block traps.
	/// </summary>
	static void BuildRoomPrefabs(PrefabMaster p, LevelCreator lc)
	{
		// Each public MonsterStats field on the level creator gets its own new instance. Each
		// starts at 3 health and 1 damage, the same numbers Enemy gives each monster.
		foreach (FieldInfo f in typeof(LevelCreator).GetFields())
			if (f.FieldType == typeof(MonsterStats))
				f.SetValue(lc, new MonsterStats { health = 3, damage = 1 });
		p.treasureChest = Prefab("TreasureChest", typeof(TreasureChest), typeof(BoxCollider2D));
		p.treasureChest.tag = "TreasureChest";
		// Layer 23 is the same layer the door and the trigger boxes of the special rooms use.
		p.treasureChest.layer = 23;
		Get<TreasureChest>(p.treasureChest).sprites = Child(p.treasureChest, "sprites", typeof(SpriteRenderer));
		GameObject pinwheel = Prefab("Pinwheel", typeof(Pinwheel), typeof(CircleCollider2D), typeof(SpriteRenderer));
		pinwheel.tag = "Pinwheel";
		Get<CircleCollider2D>(pinwheel).isTrigger = true;
		EngineHost.LeaveUnset(Get<Pinwheel>(pinwheel), "hero");
		// Like SpecialRoom, the forest room has a left passage flagged true and a right one
		// flagged false. The chest, waypoint and pinwheel are its other required objects.
		p.forestRoom = Room("Forest", "Forest", LevelCreatorRoomPrefab.Forest, LevelCreatorRoomType.DrunkenWalk,
			Passage(LevelCreatorPassageSide.Left, true), Passage(LevelCreatorPassageSide.Right, false), p.treasureChest, p.waypoint, pinwheel);
		LevelCreatorRoom forest = Get<LevelCreatorRoom>(p.forestRoom);
		forest.monstersToSpawn = new Vector2(1, 1);
		forest.spawnTraps = true;
		forest.giveSmallKeyToRandomMonster = true;
		// inactive, as saved: a new room shows (and starts) when RevealRoom activates it
		p.forestRoom.SetActive(false);
		p.monsterExclamation = Prefab("MonsterExclamation", typeof(MonsterExclamation), typeof(SpriteRenderer));
		EngineHost.LeaveUnset(Get<MonsterExclamation>(p.monsterExclamation), "monster");
		// The leaper joins this monster list in BuildSpecialPrefabs.
		lc.monsterPrefabs.Add(Bat());
		lc.zaeriePrefab = Zaerie();
		lc.blockTrapPrefabs.Add(Trap("Spikes", typeof(Spikes)));
		lc.blockTrapPrefabs.Add(Trap("PoisonTrap", typeof(PoisonTrap)));
	}

	/// <summary>
	/// Shared monster setup: the requested components come first, then a Monster on layer 8 tagged
	/// "Monster". It gets an elite health bar child that starts inactive.
	/// </summary>
	static GameObject Enemy(string name, MonsterType type, params Type[] components)
	{
		GameObject go = Prefab(name, components);
		go.AddComponent(typeof(Monster));
		go.layer = 8;
		go.tag = "Monster";
		Monster monster = Get<Monster>(go);
		monster.monsterType = type;
		// The chained assignment starts both current and max health at 3.
		monster.maxHealth = monster.health = 3;
		monster.baseDamage = 1;
		monster.eliteHealthBar = Get<CreatureHealthBar>(Child(go, "eliteHealthBar", typeof(CreatureHealthBar)));
		monster.eliteHealthBar.gameObject.SetActive(false);
		EngineHost.LeaveUnset(monster, "hero", "lastDamageDealer", "spawnedGibContainer", "eliteChest", "gibs");
		return go;
	}

	static GameObject Bat()
	{
		return Enemy("Bat", MonsterType.Bat, typeof(Bat), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
	}

	static GameObject Zaerie()
	{
		GameObject go = Enemy("Zaerie", MonsterType.Zaerie, typeof(Zaerie), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ObjectIsFlipping), typeof(MonsterAlwaysFacesHero));
		Zaerie zaerie = Get<Zaerie>(go);
		zaerie.monster = Get<Monster>(go);
		zaerie.flip = Get<ObjectIsFlipping>(go);
		// The flip component is added but starts disabled.
		zaerie.flip.enabled = false;
		zaerie.bodyContainer = Child(go, "bodyContainer", typeof(SpriteRenderer));
		zaerie.handSaw = Get<ZaerieHandSaw>(Child(go, "handSaw", typeof(ZaerieHandSaw), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(AudioSource)));
		zaerie.handSaw.zaerie = zaerie;
		zaerie.handSawSpinSpeed = 720;
		zaerie.rightArm = Child(go, "rightArm");
		// The saw is reparented onto the arm before its local position is set. That way the offset
		// of 0.4 is measured along the arm, and the saw follows it.
		zaerie.handSaw.transform.parent = zaerie.rightArm.transform;
		zaerie.handSaw.transform.localPosition = new Vector3(0.4f, 0, 0);
		EngineHost.LeaveUnset(zaerie, "hero");
		EngineHost.LeaveUnset(zaerie.handSaw, "hero");
		return go;
	}

	/// <summary>
	/// The trap's tag is its prefab name, and its box collider is a trigger. The hero field is left
	/// unset on the component of the given type.
	/// </summary>
	static GameObject Trap(string tag, Type type)
	{
		GameObject go = Prefab(tag, type, typeof(BoxCollider2D), typeof(SpriteRenderer));
		go.tag = tag;
		Get<BoxCollider2D>(go).isTrigger = true;
		EngineHost.LeaveUnset(go.GetComponent(type), "hero");
		return go;
	}
}
