// The dungeon's rooms and the prefabs the level creator places in them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// An NPC prefab: its components, a child conversation the hero can talk to, and a talking point.
	static GameObject Npc(string name, string npcName, params Type[] components)
	{
		// The components are passed straight to Prefab. The name is set only if GetComponent finds
		// an NPC, which includes derived types; otherwise npcName is skipped without any message.
		GameObject go = Prefab(name, components);
		NPC npc = go.GetComponent(typeof(NPC)) as NPC;
		if (npc != null)
			npc.npcName = npcName;
		// The prefab's own name is passed on, so the conversation child is named, for example,
		// "Conversation CatLady".
		Talker(go, name);
		return go;
	}

	// The conversation the hero can start at the NPC (off until the NPC prepares it) and its talking point.
	static void Talker(GameObject npc, string name)
	{
		// A trigger circle on layer 23 tagged "Conversation". BuildInteractives later sets radius
		// 2 on objects with that tag and a CircleCollider2D that AllObjects yields.
		GameObject conversation = Child(npc, "Conversation " + name, typeof(Conversation), typeof(CircleCollider2D));
		conversation.tag = "Conversation";
		conversation.layer = 23;
		Get<CircleCollider2D>(conversation).isTrigger = true;
		// Each conversation gets its own SpeechBubble prefab, built on every call.
		Get<Conversation>(conversation).speechBubblePrefab = Prefab("SpeechBubble", typeof(SpeechBubble), typeof(GUIText));
		Get<Conversation>(conversation).enabled = false;
		TalkingPoint(npc);
	}

	static void TalkingPoint(GameObject npc)
	{
		// Sits 1.5 units above the NPC's origin. Its looking-at-target component starts off.
		GameObject point = Child(npc, "TalkingPoint", typeof(TalkingPoint), typeof(TalkingPointCharacterIsLookingAtTarget));
		point.transform.localPosition = new Vector3(0, 1.5f, 0);
		Get<TalkingPointCharacterIsLookingAtTarget>(point).enabled = false;
	}

	static GameObject LockedBlock()
	{
		// A solid block tagged "Block". BuildInteractives finds the child by the exact name
		// "InteractionTrigger" through transform.Find, so renaming the child here breaks that
		// lookup.
		GameObject go = Prefab("LockedBlock", typeof(SpriteRenderer), typeof(BoxCollider2D));
		go.tag = "Block";
		GameObject trigger = Child(go, "InteractionTrigger", typeof(BoxCollider2D), typeof(LockedBlockTrigger));
		trigger.tag = "LockedBlock";
		trigger.layer = 23;
		Get<BoxCollider2D>(trigger).isTrigger = true;
		return go;
	}

	/// <summary>
	/// Required objects are appended to requiredObjects in the order they are passed.
	/// </summary>
	static GameObject Room(string name, string roomName, LevelCreatorRoomPrefab kind, LevelCreatorRoomType type, params GameObject[] required)
	{
		GameObject go = Prefab(name, typeof(LevelCreatorRoom), typeof(AudioSource));
		LevelCreatorRoom room = Get<LevelCreatorRoom>(go);
		room.roomName = roomName;
		room.prefab = kind;
		room.roomType = type;
		room.requiredObjects.AddRange(required);
		return go;
	}

	static GameObject Required(string tag, params Type[] components)
	{
		GameObject go = Prefab(tag, components);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// A required object tagged "Passage". When fromPreviousRoom is true, the previous room makes a
	/// sister passage.
	/// </summary>
	static GameObject Passage(LevelCreatorPassageSide side, bool fromPreviousRoom)
	{
		GameObject go = Required("Passage", typeof(LevelCreatorPassage));
		LevelCreatorPassage passage = Get<LevelCreatorPassage>(go);
		passage.side = side;
		passage.createSisterPassageFromPreviousRoom = fromPreviousRoom;
		EngineHost.LeaveUnset(passage, "nextRoom", "sisterPassage", "nextLevelContainer", "fadeToBlack");
		return go;
	}

	/// <summary>
	/// Assigns every prefab that BuildInteractives reads (locked block, terminal, waypoint, basket,
	/// elevator, Old Man), so the three calls at the end must stay after these assignments.
	/// </summary>
	static void BuildLevelPrefabs(PrefabMaster p, LevelCreator lc)
	{
		lc.wallPrefab = Prefab("Wall", typeof(SpriteRenderer), typeof(WallBlock));
		lc.wallPrefab.tag = "Block";
		WallBlock wall = Get<WallBlock>(lc.wallPrefab);
		// A single wall object carries five 3×3 box colliders, and only index 0 starts enabled.
		wall.boxColliders = new BoxCollider2D[5];
		for (int i = 0; i < 5; i++)
		{
			wall.boxColliders[i] = (BoxCollider2D)lc.wallPrefab.AddComponent(typeof(BoxCollider2D));
			wall.boxColliders[i].size = new Vector2(3, 3);
			wall.boxColliders[i].enabled = i == 0;
		}
		lc.backgroundRoomTilePrefab = Prefab("BackgroundTile", typeof(SpriteRenderer));
		lc.fadeToBlackPrefab = Prefab("FadeToBlack", typeof(SpriteRenderer));
		lc.fadeToBlackCornerPrefab = Prefab("FadeToBlackCorner", typeof(SpriteRenderer));
		// The level creator and the prefab master share the same locked-block object.
		lc.lockedBlockPrefab = p.lockedBlock = LockedBlock();
		lc.passageFadeToBlackPrefab = Prefab("PassageFadeToBlack", typeof(PassageFadeToBlack), typeof(BoxCollider2D));
		lc.passageFadeToBlackPrefab.tag = "PassageFadeToBlack";
		Get<BoxCollider2D>(lc.passageFadeToBlackPrefab).isTrigger = true;
		// The fade trigger is 3 wide and 9 tall.
		Get<BoxCollider2D>(lc.passageFadeToBlackPrefab).size = new Vector2(3, 9);
		Get<PassageFadeToBlack>(lc.passageFadeToBlackPrefab).soulPoint = Child(lc.passageFadeToBlackPrefab, "soulPoint");
		EngineHost.LeaveUnset(Get<PassageFadeToBlack>(lc.passageFadeToBlackPrefab), "passage");
		lc.oldMan1Prefab = Prefab("OldMan1", typeof(OldMan1), typeof(ObjectAlwaysFacesHero));
		Talker(lc.oldMan1Prefab, "OldMan1");
		// his vials, one of each kind, beside him out of his talking reach (OldMan1.OnEnable renews them from the vial prefab)
		foreach (LevelUpVialType type in new[] { LevelUpVialType.MaxHealth, LevelUpVialType.AttackPower, LevelUpVialType.Mystery })
		{
			LevelUpVial vial = Get<LevelUpVial>(Child(lc.oldMan1Prefab, "LevelUpVial", typeof(LevelUpVial)));
			vial.vialType = type;
			// Each vial's x is 2 plus the enum value of its type, so vials of different types sit
			// at different spots to the right of him.
			vial.transform.localPosition = new Vector3(2 + (int)type, 0, 0);
			Get<OldMan1>(lc.oldMan1Prefab).vialsSpawned.Add(vial);
		}
		p.smallKey = lc.smallKeyPrefab = Prefab("SmallKey", typeof(SmallKey), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(SpriteRenderer));
		p.smallKey.tag = "SmallKey";
		p.invisibleCoinWall = Prefab("InvisibleCoinWall", typeof(InvisibleCoinWall), typeof(BoxCollider2D));
		p.levelUpStatue = Prefab("LevelUpStatue", typeof(LevelUpStatue), typeof(BoxCollider2D));
		p.levelUpStatue.tag = "LevelUpStatue";
		p.levelUpStatue.layer = 23;
		Child(p.levelUpStatue, "leftWing", typeof(LevelUpStatueWing));
		Child(p.levelUpStatue, "rightWing", typeof(LevelUpStatueWing));
		LevelUpStatue statue = Get<LevelUpStatue>(p.levelUpStatue);
		// The wings are fetched again by name, so these strings must match the Child calls just
		// above.
		statue.leftWing = Get<LevelUpStatueWing>(p.levelUpStatue.transform.Find("leftWing").gameObject);
		statue.rightWing = Get<LevelUpStatueWing>(p.levelUpStatue.transform.Find("rightWing").gameObject);
		statue.passiveStrings = new string[] { "Health on Kill", "Critical Chance", "Resistances" };
		BuildStatue(p, statue);
		p.catLady = Npc("CatLady", "Cat Lady", typeof(CatLady), typeof(ObjectAlwaysFacesHero));
		p.pixelKittenBasket = Prefab("PixelKittenBasket", typeof(PixelKittenBasket), typeof(BoxCollider2D));
		p.pixelKittenBasket.tag = "PixelKittenBasket";
		p.pixelKittenBasket.layer = 23;
		p.waypoint = Prefab("Waypoint", typeof(Waypoint), typeof(BoxCollider2D));
		p.waypoint.tag = "Waypoint";
		p.waypoint.layer = 23;
		p.questGiver = Npc("QuestGiver", "Lady Tallowmere", typeof(QuestGiver), typeof(ObjectAlwaysFacesHero), typeof(ObjectIsFlipping), typeof(Rigidbody2D), typeof(BoxCollider2D));
		// The finale trigger is created inactive and is not stored on any field.
		Child(p.questGiver, "finaleTrigger", typeof(BoxCollider2D)).SetActive(false);
		p.vsyncTerminal = Prefab("VsyncTerminal", typeof(VsyncTerminal), typeof(BoxCollider2D));
		p.vsyncTerminal.tag = "VsyncTerminal";
		p.vsyncTerminal.layer = 23;
		p.punisher = Npc("Punisher", "The Punisher", typeof(Punisher), typeof(ObjectAlwaysFacesHero));
		// p.rhinoCat and p.mrBigguns refer to the same prefab object.
		p.rhinoCat = p.mrBigguns = Npc("RhinoCat", "Mr Bigguns", typeof(RhinoCat), typeof(ObjectAlwaysFacesHero));
		p.wanderingMerchant = Npc("Merchant", "Merchant", typeof(Merchant), typeof(NPC), typeof(ObjectAlwaysFacesHero));
		p.guard = Prefab("Guard", typeof(ObjectAlwaysFacesObject), typeof(SpriteRenderer));
		GameObject gibs = Prefab("GibContainer", typeof(GibContainer), typeof(AudioSource));
		Child(gibs, "Gib", typeof(Gib), typeof(ParticleSystem));
		p.commonGibContainers.Add(Get<GibContainer>(gibs));
		p.bloodSplat = Prefab("BloodSplat", typeof(Decal), typeof(SpriteRenderer));
		p.scorchMark = Prefab("ScorchMark", typeof(Decal), typeof(SpriteRenderer));
		p.elevator = Prefab("Elevator", typeof(Elevator), typeof(BoxCollider2D));
		p.elevator.tag = "Elevator";
		GameObject panel = Child(p.elevator, "ButtonPanel", typeof(ElevatorButtonPanel), typeof(BoxCollider2D));
		panel.tag = "ElevatorButtonPanel";
		panel.layer = 23;
		p.elevatorDoor = Prefab("ElevatorDoor", typeof(ElevatorDoor), typeof(BoxCollider2D), typeof(SpriteRenderer));
		// Room prefabs and special rooms come before BuildInteractives, which sizes triggers on
		// prefabs built above.
		BuildRoomPrefabs(p, lc);
		BuildSpecialRooms(p, lc);
		BuildInteractives(p, lc);
	}

	// The home room, Encampment: the home town above (VialsArea), the elevator shaft, the passage right.
	static LevelCreatorRoom BuildHome(PrefabMaster p)
	{
		// The home room requires VialsArea, ElevatorShaft and a right-side passage that does not
		// come from a previous room.
		GameObject home = Room("Encampment", "Home", LevelCreatorRoomPrefab.Encampment, LevelCreatorRoomType.HomeTown,
			Required("VialsArea"), Required("ElevatorShaft"), Passage(LevelCreatorPassageSide.Right, false));
		p.encampmentRoom = home;
		// Setting the parent to null leaves the home room at the root of the hierarchy, whatever
		// parent Prefab gave it.
		home.transform.parent = null;
		return Get<LevelCreatorRoom>(home);
	}
}
