// The special rooms the level creator takes from its room sequences (one sequence per name that
// LevelCreatorRoom.Start records), and the prefabs their required objects place: Hydra lair, capture the
// flag, Jazza's lair, the kidnapping and its boss room, the apparition, the zaeries, the door, the level-up
// statue, the treasure shop with its jailed merchant, the finale.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void BuildSpecialRooms(PrefabMaster p, LevelCreator lc)
	{
		BuildSpecialPrefabs(p, lc);
		p.hydraLairRoom = HydraLair(lc);
		p.ctfRoom = SpecialRoom("CTF", "Capture the Flag", LevelCreatorRoomPrefab.CTF, true, Flag(), Passage(LevelCreatorPassageSide.Right, false));
		p.jazzaRoom = SpecialRoom("JazzaLair", "Jazza's Lair", LevelCreatorRoomPrefab.JazzaLair, false, Required("JazzaLair"), Passage(LevelCreatorPassageSide.Right, false));
		p.kidnappingRoom = SpecialRoom("Kidnapping", "The Kidnapping", LevelCreatorRoomPrefab.KidnappingRoom, true, Required("KidnappingScene"), Passage(LevelCreatorPassageSide.Right, false));
		p.kidnappingBossRoom = SpecialRoom("KidnappingBoss", "Mr Bigguns' Lair", LevelCreatorRoomPrefab.KidnappingBoss, true, Required("KidnappingBossRoom"), Passage(LevelCreatorPassageSide.Right, false));
		GameObject apparition = Npc("QuestGiverApparition", "Lady Tallowmere's Apparition", typeof(QuestGiverApparition), typeof(ObjectAlwaysFacesHero));
		apparition.tag = "NPC";
		p.screenShotSaturdayRoom = SpecialRoom("ScreenShotSaturday", "Screenshot Saturday", LevelCreatorRoomPrefab.ScreenShotSaturday, true, apparition, Passage(LevelCreatorPassageSide.Right, false));
		p.attackOfTheZaeriesRoom = SpecialRoom("AttackOfTheZaeries", "Attack of the Zaeries", LevelCreatorRoomPrefab.AttackOfTheZaeries, true, Passage(LevelCreatorPassageSide.Right, false));
		GameObject door = Required("Door", typeof(Door), typeof(SpriteRenderer), typeof(BoxCollider2D));
		door.layer = 23;
		Box(door, new Vector2(3, 3));
		p.timeFluxRoom = SpecialRoom("TimeFlux", "Time Flux", LevelCreatorRoomPrefab.TimeFlux, true, door, Passage(LevelCreatorPassageSide.Right, false));
		p.vialsRoom = SpecialRoom("Vials", "Vials", LevelCreatorRoomPrefab.Vials, true, p.levelUpStatue, Passage(LevelCreatorPassageSide.Right, false));
		// the passage on, before the jail: the merchant's alcove keeps away from the passage rows
		p.treasureShopRoom = SpecialRoom("TreasureShop", "Treasure Shop", LevelCreatorRoomPrefab.TreasureShop, true, Required("TreasureShopPlaceholder"),
			Passage(LevelCreatorPassageSide.Right, false), Required("MerchantJailPlaceholder"), p.treasureChest);
		p.finaleRoom = SpecialRoom("Finale", "Finale", LevelCreatorRoomPrefab.Finale, true, Required("FinaleRoom"), Passage(LevelCreatorPassageSide.Right, false));
		// the locks of the kidnapping boss room and the finale open with a key a monster carries
		Get<LevelCreatorRoom>(p.kidnappingBossRoom).giveSmallKeyToRandomMonster = true;
		Get<LevelCreatorRoom>(p.finaleRoom).giveSmallKeyToRandomMonster = true;
		Sequence(lc, "HydraRoomSequence", p.hydraLairRoom);
		Sequence(lc, "CTFRoomSequence", p.ctfRoom);
		Sequence(lc, "JazzaRoomSequence", p.jazzaRoom);
		Sequence(lc, "KidnappingRoomSequence", p.kidnappingRoom, p.kidnappingBossRoom);
		Sequence(lc, "SSSRoomSequence", p.screenShotSaturdayRoom);
		Sequence(lc, "TimeFluxRoomSequence", p.timeFluxRoom);
		Sequence(lc, "ZaerieRoomSequence", p.attackOfTheZaeriesRoom);
		Sequence(lc, "VialsRoomSequence", p.vialsRoom);
		Sequence(lc, "TreasureShopRoomSequence", p.treasureShopRoom);
		Sequence(lc, "FinaleRoomSequence", p.finaleRoom);
	}

	// A room entered from the previous room's right passage; monsters (their number set as the room is built) and traps.
	static GameObject SpecialRoom(string name, string roomName, LevelCreatorRoomPrefab kind, bool monsters, params GameObject[] required)
	{
		GameObject go = Room(name, roomName, kind, LevelCreatorRoomType.DrunkenWalk, Passage(LevelCreatorPassageSide.Left, true));
		LevelCreatorRoom room = Get<LevelCreatorRoom>(go);
		room.requiredObjects.AddRange(required);
		room.monstersToSpawn = monsters ? new Vector2(1, 1) : Vector2.zero;
		room.spawnTraps = true;
		// inactive, as saved: a new room shows (and starts) when RevealRoom activates it
		go.SetActive(false);
		return go;
	}

	static void Sequence(LevelCreator lc, string name, params GameObject[] rooms)
	{
		LevelCreatorRoomSequence sequence = Get<LevelCreatorRoomSequence>(Prefab(name, typeof(LevelCreatorRoomSequence)));
		foreach (GameObject room in rooms)
			sequence.rooms.Add(Get<LevelCreatorRoom>(room));
		lc.roomSequences.Add(sequence);
	}

	// The banner lies on the ground (layer 12) with a pick-up trigger (the hero reads the trigger's parent).
	static GameObject Flag()
	{
		GameObject flag = Required("FlagBanner", typeof(FlagBanner), typeof(SpriteRenderer));
		flag.layer = 12;
		GameObject trigger = Child(flag, "PickUpTrigger", typeof(BoxCollider2D));
		trigger.tag = "FlagBanner";
		trigger.layer = 23;
		Box(trigger, new Vector2(3, 3));
		EngineHost.LeaveUnset(Get<FlagBanner>(flag), "hero");
		return flag;
	}

	static GameObject HydraLair(LevelCreator lc)
	{
		GameObject go = Prefab("HydraLair", typeof(HydraLairRoom), typeof(AudioSource));
		HydraLairRoom room = Get<HydraLairRoom>(go);
		room.roomName = "Hydra Lair";
		room.prefab = LevelCreatorRoomPrefab.HydraLair;
		room.roomType = LevelCreatorRoomType.DrunkenWalk;
		room.requiredObjects.AddRange(new GameObject[] { Passage(LevelCreatorPassageSide.Left, true), Required("HydraLair"), Passage(LevelCreatorPassageSide.Right, false) });
		room.spawnTraps = true;
		room.wallBlockPrefab = lc.wallPrefab;
		room.fadeToBlackPrefab = lc.fadeToBlackPrefab;
		room.grimeContainerPrefab = Prefab("HydraGrimeContainer", typeof(SpriteRenderer));
		room.grimeOnBlocksPrefab = Prefab("HydraGrimeOnBlocks", typeof(SpriteRenderer));
		room.splashCreatorPrefab = Prefab("HydraSplashCreator", typeof(ParticleSystem));
		room.waterBubblesPrefab = Prefab("HydraWaterBubbles", typeof(ParticleSystem));
		room.waterContainerPrefab = Prefab("HydraWaterContainer", typeof(SpriteRenderer));
		room.waterSurfacePoppingPrefab = Prefab("HydraWaterSurfacePopping", typeof(ParticleSystem));
		room.waterGlowPrefab = Prefab("HydraWaterGlow", typeof(SpriteRenderer));
		room.waterDamageTriggerPrefab = Prefab("HydraWaterDamageTrigger", typeof(HydraWaterDamageTrigger), typeof(BoxCollider2D));
		Box(room.waterDamageTriggerPrefab, new Vector2(12, 3));
		room.managerPrefab = Prefab("HydraManager", typeof(HydraManager));
		room.managerPrefab.tag = "HydraManager";
		EngineHost.LeaveUnset(Get<HydraManager>(room.managerPrefab), "hero");
		room.hydraPrefab = Prefab("Hydra", typeof(Hydra), typeof(SpriteRenderer));
		room.hydraPrefab.layer = 8;
		Hydra hydra = Get<Hydra>(room.hydraPrefab);
		hydra.head = Get<HydraHead>(Child(room.hydraPrefab, "head", typeof(HydraHead), typeof(SpriteRenderer)));
		hydra.head.hydra = hydra;
		hydra.head.headSpot = Child(hydra.head.gameObject, "headSpot");
		HydraParts(hydra);
		EngineHost.LeaveUnset(hydra, "hero");
		go.SetActive(false);
		return go;
	}

	static void BuildSpecialPrefabs(PrefabMaster p, LevelCreator lc)
	{
		p.jazzaLairBackground = Prefab("JazzaLairBackground", typeof(SpriteRenderer));
		p.jazzaLairLights = Prefab("JazzaLairLights", typeof(SpriteRenderer));
		if (p.jazza == null)
		{
			p.jazza = Prefab("Jazza", typeof(Jazza), typeof(SpriteRenderer), typeof(CircleCollider2D));
			p.jazza.layer = 8;
			Get<Jazza>(p.jazza).isAlive = true;
			GameObject body = Child(p.jazza, "body", typeof(BossBody), typeof(BoxCollider2D));
			body.layer = 30;
			body.tag = "BossBody";
			Get<BossBody>(body).boss = Get<Jazza>(p.jazza);
			EngineHost.LeaveUnset(Get<Jazza>(p.jazza), "hero");
		}
		if (p.exclamationMark == null)
			p.exclamationMark = Prefab("ExclamationMark", typeof(ExclamationMark), typeof(SpriteRenderer));
		EngineHost.LeaveUnset(Get<ExclamationMark>(p.exclamationMark), "talkingPoint");
		if (p.leaper == null)
		{
			p.leaper = Enemy("Leaper", MonsterType.Leaper, typeof(Leaper), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
			LeaperParts(p.leaper);
		}
		lc.monsterPrefabs.Add(p.leaper);	// a room monster, beside the bat
		Monster leaper = Get<Monster>(p.leaper);
		if (leaper.gibs == null)
		{
			leaper.gibs = Prefab("LeaperGibs", typeof(GibContainer), typeof(AudioSource));
			Get<GibContainer>(leaper.gibs).head = Child(leaper.gibs, "Gib", typeof(Gib), typeof(ParticleSystem), typeof(Rigidbody2D));	// each gib flies
			EngineHost.LeaveUnset(Get<GibContainer>(leaper.gibs), "hero");
		}
		// the cage hangs from the arena's ceiling; Lady T is put inside "TheCage"
		p.humanCage = Prefab("HumanCage", typeof(SpriteRenderer));
		Child(p.humanCage, "TheCage", typeof(SpriteRenderer));
		// Lady T's finale trigger: the hero interacts with it to start the finale cutscene (tag "FinaleCC")
		QuestGiver ladyT = Get<QuestGiver>(p.questGiver);
		ladyT.finaleTrigger = p.questGiver.transform.Find("finaleTrigger").gameObject;
		ladyT.finaleTrigger.tag = "FinaleTrigger";
		ladyT.finaleTrigger.layer = 23;
		Box(ladyT.finaleTrigger, new Vector2(3, 3));
		p.finaleManager = Prefab("FinaleManager", typeof(FinaleManager));
		EngineHost.LeaveUnset(Get<FinaleManager>(p.finaleManager), "hero");
		p.finaleCutsceneController = Prefab("FinaleCC", typeof(FinaleCC));
		p.finaleCutsceneController.tag = "FinaleCC";
		EngineHost.LeaveUnset(Get<FinaleCC>(p.finaleCutsceneController), "hero", "oldMan", "ladyT");
		// the kidnapping starts when the hero reaches Lady T (the trigger is moved onto her)
		p.kidnappingCutsceneController = Prefab("Kidnapping", typeof(Kidnapping));
		Kidnapping kidnapping = Get<Kidnapping>(p.kidnappingCutsceneController);
		kidnapping.trigger = Get<KidnappingTrigger>(Child(p.kidnappingCutsceneController, "trigger", typeof(KidnappingTrigger), typeof(CircleCollider2D)));
		kidnapping.trigger.cutsceneController = kidnapping;
		Get<CircleCollider2D>(kidnapping.trigger.gameObject).isTrigger = true;
		Get<CircleCollider2D>(kidnapping.trigger.gameObject).radius = 2;
		EngineHost.LeaveUnset(kidnapping, "hero", "ladyT", "mrBigguns");
		// "Investigate" by Mr Bigguns in the boss room (tag "MrBigguns")
		p.goGetLaxativeFromTownCC = Prefab("GoGetLaxativeFromTownCC", typeof(GoGetLaxativeFromTownCC));
		GoGetLaxativeFromTownCC cc = Get<GoGetLaxativeFromTownCC>(p.goGetLaxativeFromTownCC);
		cc.trigger = Get<GoGetLaxativeFromTownCCTrigger>(Child(p.goGetLaxativeFromTownCC, "trigger", typeof(GoGetLaxativeFromTownCCTrigger), typeof(BoxCollider2D)));
		cc.trigger.cutsceneController = cc;
		cc.trigger.gameObject.tag = "MrBigguns";
		cc.trigger.gameObject.layer = 23;
		Box(cc.trigger.gameObject, new Vector2(3, 3));
		EngineHost.LeaveUnset(cc, "hero", "ladyT", "mrBigguns", "humanCage", "leaperGibs", "exclamationMark");
		// the cage's lock, on Lady T (inactive until she is caged), and Mr Bigguns' laxative cutscene
		ladyT.cageUnlockTrigger = Child(p.questGiver, "CageUnlockTrigger", typeof(BoxCollider2D));
		ladyT.cageUnlockTrigger.tag = "CageUnlockTrigger";
		ladyT.cageUnlockTrigger.layer = 23;
		Box(ladyT.cageUnlockTrigger, new Vector2(3, 3));
		ladyT.cageUnlockTrigger.SetActive(false);
		RhinoCat rhinoCat = Get<RhinoCat>(p.rhinoCat);
		rhinoCat.giveLaxativeToBiggunsCC = (CutsceneController)p.rhinoCat.AddComponent(typeof(GiveLaxativeToBiggunsCC));
		// Old Man Mazaar's elixir: his last laxative line throws it from his spawn point
		GiveLaxativeToHero give = (GiveLaxativeToHero)Conv(lc.oldMan1Prefab).gameObject.AddComponent(typeof(GiveLaxativeToHero));
		give.laxativePrefab = Prefab("Laxative", typeof(Laxative), typeof(Rigidbody2D), typeof(SpriteRenderer));
		EngineHost.LeaveUnset(give, "laxative");
		EngineHost.LeaveUnset(give.GetComponent<Conversation>(), "eventBeingExecuted");
		Get<OldMan1>(lc.oldMan1Prefab).laxativeSpawnPoint = Child(lc.oldMan1Prefab, "LaxativeSpawnPoint");
	}
}
