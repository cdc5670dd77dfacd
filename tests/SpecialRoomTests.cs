/*
 * Drives a running game through its special rooms and checks what each one places and how its
 * story plays out. Each test starts from Game.Start and then reaches a room in one of two ways.
 * Enter walks the hero out through the right passage and queues the rest of a sequence ahead of
 * any rooms already waiting. Build hands a fresh prefab copy straight to the level creator,
 * padding the hero list so that per-hero content can be counted. Time only moves through
 * Game.Frames, so every helper waits a fixed number of frames before reading the newest entry of
 * roomsCreated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialRoomTests
{
	// Walks out through the right passage of the current room into the given rooms, queued as a sequence queues them.
	static LevelCreatorRoom Enter(Hero hero, params LevelCreatorRoom[] rooms)
	{
		LevelCreator lc = hero.levelCreator;
		// The passage is picked by its side, not by its index, so this holds whatever order the
		// room lists its passages in.
		LevelCreatorPassage right = lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().passages.First(p => p.side == LevelCreatorPassageSide.Right);
		// With no rooms given, nextRoom keeps what the room already points to; the tests use that
		// to step on through a sequence after its first room.
		if (rooms.Length > 0)
			right.nextRoom = rooms[0];
		// The remaining rooms go to the front of the queue in their given order, so they are
		// created before anything queued earlier.
		lc.upcomingRoomsToCreate.InsertRange(0, rooms.Skip(1));
		// heroSpawnVector is in tile units, and multiplying by lc.scale turns it into a world
		// position; the hero is then lowered by 0.25.
		hero.transform.position = right.heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		Game.Frames(20, KeyCode.D);
		// The idle frames let the passage transition finish, so the last created room is the one
		// just entered.
		Game.Frames(70);
		return lc.roomsCreated.Last();
	}

	// Builds the room as PassageFadeToBlack.LoadNewLevel does, with that many heroes.
	static LevelCreatorRoom Build(Hero hero, GameObject prefab, int heroes = 1)
	{
		List<Hero> all = hero.ui.gameInfo.heroes;
		// Each missing slot is filled with the same hero, so heroes = 3 gives a list of three in
		// which the second and third entries repeat the first.
		while (all.Count < heroes)
			all.Add(hero);
		LevelCreator lc = hero.levelCreator;
		lc.roomToCreate = Object.Instantiate(prefab).GetComponent<LevelCreatorRoom>();
		lc.CreateNewLevel();
		Game.Frames(14);
		// Trims back to the first hero, so the next Build starts from one; with heroes = 1 this
		// removes nothing.
		all.RemoveRange(1, all.Count - 1);
		return lc.roomsCreated.Last();
	}

	static List<T> All<T>(LevelCreatorRoom room) where T : Component
	{
		// Passing true also finds components on inactive objects, such as a hidden character. The
		// non-generic overload returns Component[], hence the Cast.
		return room.GetComponentsInChildren(typeof(T), true).Cast<T>().ToList();
	}

	// Stands on a floor tile of the room being built (placed at its centre, or on its floor 1.5 below).
	static bool OnFloor(LevelCreator lc, Component c)
	{
		Vector3 p = c.transform.position;
		// Cells are 3 world units. x is rounded to the nearest cell. For y, 0.51 is added before
		// flooring, so a centre at 3k gives k.51 and a floor at 3k − 1.5 gives k + 0.01, and both
		// land on cell k.
		return lc.floorVectors.Contains(new Vector2(Mathf.Round(p.x / 3), Mathf.Floor(p.y / 3 + 0.51f)));
	}

	static LevelCreatorRoomSequence Sequence(LevelCreator lc, string name)
	{
		// First throws when no sequence has that name, which fails the calling test.
		return lc.roomSequences.First(s => s.name == name);
	}

	[Fact]
	public void TheKidnappingSequenceIsWalkedThroughAndRecorded()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		// Passing the whole sequence lands the hero in its first room and queues the boss room
		// after it.
		LevelCreatorRoom scene = Enter(hero, Sequence(lc, "KidnappingRoomSequence").rooms.ToArray());
		Assert.Equal(LevelCreatorRoomPrefab.KidnappingRoom, scene.prefab);
		Assert.Equal("You entered Room 1:  The Kidnapping.", Game.LogLines(hero).Last());
		Kidnapping kidnapping = All<Kidnapping>(scene).Single();
		Assert.Same(kidnapping.ladyT.transform, kidnapping.trigger.transform.parent);
		Assert.False(hero.ui.homeTownManager.showLadyT);
		LevelCreatorRoom boss = Enter(hero);
		Assert.Equal(LevelCreatorRoomPrefab.KidnappingBoss, boss.prefab);
		// Still empty while the hero is inside the boss room; the sequence is recorded only when
		// its last room is left.
		Assert.Empty(GameInfo.global.roomSequencesCompleted);
		Assert.Equal(LevelCreatorRoomPrefab.Forest, Enter(hero).prefab);
		Assert.Equal(new[] { "KidnappingRoomSequence" }, GameInfo.global.roomSequencesCompleted);
		Assert.Empty(Game.Errors);
	}

	// Walks back out through the current room's left passage.
	static void Back(Hero hero)
	{
		LevelCreator lc = hero.levelCreator;
		// passages[0] is the left passage for the rooms whose order another test asserts as Left
		// then Right.
		hero.transform.position = lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().passages[0].heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		Game.Frames(20, KeyCode.A);
		Game.Frames(70);
	}

	// Stands at the thing and presses interact, then again every half second while it goes on.
	static void Interact(Hero hero, Component at, System.Func<bool> running)
	{
		hero.transform.position = at.transform.position;
		Game.Frames(2);
		// The i == 0 check makes the first press unconditional. Later presses happen only while
		// running() holds, capped at 40 presses of 31 frames each.
		for (int i = 0; i < 40 && (i == 0 || running()); i++)
		{
			Game.Frames(1, KeyCode.E);
			Game.Frames(30);
		}
	}

	[Fact]
	public void LadyTIsKidnappedRescuedWithMrBiggunsKeyAndTheFinaleComes()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		HomeTownManager town = hero.ui.homeTownManager;
		Kidnapping kidnapping = All<Kidnapping>(Enter(hero, Sequence(lc, "KidnappingRoomSequence").rooms.ToArray())).Single();
		// Pressing at Lady T plays the kidnapping until its cutscene stops running.
		Interact(hero, kidnapping.ladyT, () => kidnapping.isRunning);
		Assert.Contains("<color=#c9a27e>Mr Bigguns</color>:  Mrow?!", Game.LogLines(hero));
		Assert.True(town.ladyTIsCaged && !kidnapping.ladyT.gameObject.activeSelf && !kidnapping.mrBigguns.gameObject.activeSelf);
		GoGetLaxativeFromTownCC cc = All<GoGetLaxativeFromTownCC>(Enter(hero)).Single();
		Interact(hero, cc.trigger, () => cc.isRunning);
		Assert.True(town.biggunsNeedsLaxative && !cc.exclamationMark && hero.cutsceneController == null);
		// Two left walks lead from the boss room back to the home room, roomsCreated[0].
		Back(hero);
		Back(hero);
		// Pressing at the old man repeats until the hero holds the laxative.
		Interact(hero, All<OldMan1>(lc.roomsCreated[0]).Single(), () => !town.heroHasLaxativeForBigguns);
		Assert.Contains("<color=#ffffff>Old Man Mazaar</color>:  Give this elixir to him; usually does the trick.", Game.LogLines(hero));
		Enter(hero);
		Enter(hero);
		// Walking right twice returns to the boss room, where cc and its Mr Bigguns are still
		// used.
		Interact(hero, cc.mrBigguns, () => cc.mrBigguns.giveLaxativeToBiggunsCC.isRunning);
		Assert.False(town.biggunsNeedsLaxative || town.heroHasLaxativeForBigguns);
		// The frames give the small key time to reach the hero.
		Game.Frames(60);
		Assert.Equal(1, hero.smallKeys);
		// The cage is opened with the key, and the next assertion checks the key is used up.
		Interact(hero, cc.ladyT.cageUnlockTrigger.transform, () => cc.ladyT.conversation.enabled);
		Assert.True(!town.ladyTIsCaged && town.ladyTHasEscapedFromCage && town.showLadyT && town.showMrBigguns && hero.smallKeys == 0);
		Assert.Equal("<color=#ff9ee5>Lady Tallowmere</color>:  Free at last!  Thank you, hero.", Game.LogLines(hero).Last());
		// The finale is built directly instead of being walked to.
		FinaleCC finale = All<FinaleCC>(Build(hero, lc.prefabMaster.finaleRoom)).Single();
		Interact(hero, finale.ladyT.finaleTrigger.transform, () => finale.isRunning);
		Assert.Equal(6, All<Monster>(lc.roomsCreated.Last()).Count(m => m.isForFinale && m.isElite));
		All<Monster>(lc.roomsCreated.Last()).ForEach(m => m.Slay(DamageImpactType.Melee));
		// The pause lets the slain monsters finish before the closing press.
		Game.Frames(120);
		Game.Frames(1, KeyCode.E);
		Assert.Equal("<color=#ffffff>Old Man Mazaar</color>:  Well done, hero!  Drink up, drink up!", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void EachSpecialRoomPlacesWhatItsTagsSay()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		hero.coins = 100;
		hero.souls = hero.maxSouls;
		// Repeated types are counted. HydraLair lists Hydra three times, so its group demands
		// exactly three Hydra components, while an empty array checks no counts.
		var placed = new Dictionary<LevelCreatorRoomPrefab, System.Type[]> {
			{ LevelCreatorRoomPrefab.HydraLair, new[] { typeof(HydraManager), typeof(Hydra), typeof(Hydra), typeof(Hydra), typeof(TreasureChest) } },
			{ LevelCreatorRoomPrefab.CTF, new[] { typeof(FlagBanner) } },
			{ LevelCreatorRoomPrefab.JazzaLair, new[] { typeof(Jazza), typeof(TreasureChest) } },
			{ LevelCreatorRoomPrefab.KidnappingRoom, new[] { typeof(Kidnapping), typeof(QuestGiver), typeof(RhinoCat) } },
			{ LevelCreatorRoomPrefab.KidnappingBoss, new[] { typeof(GoGetLaxativeFromTownCC), typeof(QuestGiver), typeof(RhinoCat), typeof(ExclamationMark) } },
			{ LevelCreatorRoomPrefab.ScreenShotSaturday, new[] { typeof(QuestGiverApparition) } },
			{ LevelCreatorRoomPrefab.TimeFlux, new[] { typeof(Door) } },
			{ LevelCreatorRoomPrefab.Vials, new[] { typeof(LevelUpStatue) } },
			{ LevelCreatorRoomPrefab.TreasureShop, new[] { typeof(Merchant) } },
			{ LevelCreatorRoomPrefab.Finale, new[] { typeof(FinaleManager), typeof(FinaleCC), typeof(QuestGiver), typeof(OldMan1) } },
			{ LevelCreatorRoomPrefab.AttackOfTheZaeries, new System.Type[0] },
		};
		Assert.Equal(10, lc.roomSequences.Count);
		// ToList fixes the list of prefabs before building starts. A room whose prefab is missing
		// from placed makes the dictionary indexer throw, failing the test.
		foreach (LevelCreatorRoom prefab in lc.roomSequences.SelectMany(s => s.rooms).ToList())
		{
			LevelCreatorRoom room = Build(hero, prefab.gameObject);
			Assert.Same(room.gameObject, lc.currentLevelContainer);
			Assert.True(room.gameObject.activeSelf);
			Assert.Equal(new[] { LevelCreatorPassageSide.Left, LevelCreatorPassageSide.Right }, room.passages.Select(p => p.side));
			foreach (var kind in placed[room.prefab].GroupBy(t => t))
				Assert.True(kind.Count() == room.GetComponentsInChildren(kind.Key, true).Length, room.roomName + " " + kind.Key);
			// Cast<Component> lets the three differently typed lists be joined for one floor
			// check.
			foreach (Component c in All<FlagBanner>(room).Cast<Component>().Concat(All<Door>(room)).Concat(All<QuestGiverApparition>(room)))
				Assert.True(OnFloor(lc, c));
			if (room.prefab == LevelCreatorRoomPrefab.ScreenShotSaturday)
				Assert.Same(hero, All<QuestGiverApparition>(room).Single().conversation.hero);
			if (room.prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries)
				Assert.Contains(All<Zaerie>(room), z => z.monster.loots.Any(l => l.GetComponent<SmallKey>()));
			if (room.prefab == LevelCreatorRoomPrefab.KidnappingBoss)
			{
				GoGetLaxativeFromTownCC cc = All<GoGetLaxativeFromTownCC>(room).Single();
				Assert.Equal("TheCage", cc.ladyT.transform.parent.name);
				Assert.Same(cc.humanCage.transform, cc.ladyT.transform.parent.parent);
				Assert.Same(cc.mrBigguns.transform, cc.exclamationMark.transform.parent);
				Assert.Null(cc.leaperGibs.GetComponent<GibContainer>());
				Assert.True(OnFloor(lc, All<TreasureChest>(room).Single(c => c.lockedByBoss)));
			}
			if (room.prefab == LevelCreatorRoomPrefab.Finale)
			{
				FinaleCC cc = All<FinaleCC>(room).Single();
				// Spawn points are compared as raw tile cells, without the world scaling OnFloor
				// undoes.
				Assert.All(All<FinaleManager>(room).Single().monsterSpawnPoints, v => Assert.Contains(v, lc.floorVectors));
				Assert.True(cc.ladyT.finaleTrigger.activeSelf);
				Assert.False(cc.ladyT.conversation.gameObject.activeSelf);
				Assert.True(OnFloor(lc, cc.ladyT) && OnFloor(lc, cc.oldMan));
			}
		}
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheMerchantJailNeedsCoinsAndRoomsAndKeepsOffThePassageRows()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		GameObject shop = lc.prefabMaster.treasureShopRoom;
		hero.coins = 100;
		// With the default rooms-cleared count, even 100 coins places no merchant.
		Assert.Empty(All<Merchant>(Build(hero, shop)));
		// bigger rooms (more monsters) leave rows away from the passages
		lc.roomsClearedInPreviousGame = 10;
		hero.coins = 99;
		// One coin short places none, even after ten cleared rooms.
		Assert.Empty(All<Merchant>(Build(hero, shop)));
		hero.coins = 100;
		LevelCreatorRoom room = null;
		// Building is repeated up to ten times until a merchant appears. If none ever does, the
		// last build is kept and Single fails.
		for (int i = 0; i < 10 && (room == null || All<Merchant>(room).Count == 0); i++)
			room = Build(hero, shop);
		Merchant merchant = All<Merchant>(room).Single();
		Transform door = room.transform.Find("JailedMerchantDoor");
		Assert.Equal(MerchantType.Jail, merchant.type);
		// The merchant stands one cell (3 units) right of the door.
		Assert.Equal(door.position + new Vector3(3, 0, 0), merchant.transform.position);
		Vector2 cell = new Vector2(door.position.x / 3, door.position.y / 3);
		Assert.Contains(cell + new Vector2(1, 0), lc.floorVectors);
		// The door's cell is checked in tile units: the cell to its right is floor, while the
		// cells above the door, below-right of it, and two to its right are not.
		Assert.DoesNotContain(lc.floorVectors, v => v == cell + new Vector2(0, 1) || v == cell + new Vector2(1, -1) || v == cell + new Vector2(2, 0));
		// Each passage's spawn row is more than three cells above or below the door's row.
		Assert.All(room.passages, p => Assert.True(Mathf.Abs(p.heroSpawnVector.y - cell.y) > 3));
		Assert.Contains((int)cell.y, lc.pinwheelYs);
		// At least one monster carries a small key as loot.
		Assert.Contains(All<Monster>(room), m => m.loots.Any(l => l.GetComponent<SmallKey>()));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void JazzaChestsLineUpUnderTheLairPerHeroCount()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		for (int heroes = 1; heroes <= 4; heroes++)
		{
			LevelCreatorRoom room = Build(hero, lc.prefabMaster.jazzaRoom, heroes);
			Jazza jazza = All<Jazza>(room).Single();
			// Instantiated copies get their prefab's name with "(Clone)" appended, which is what
			// the lookup relies on.
			Transform lair = room.transform.Find(lc.prefabMaster.jazzaLairBackground.name + "(Clone)");
			Assert.Equal(lc.jazzaStats.health * heroes, jazza.maxHealth);
			Assert.Equal(heroes, jazza.treasureChests.Count);
			// Every chest lies 15 units (five cells) below the lair and on a floor tile.
			Assert.All(jazza.treasureChests, c => Assert.True(c.lockedByBoss && Mathf.Approximately(c.transform.position.y, lair.position.y - 15) && OnFloor(lc, c)));
			List<float> xs = jazza.treasureChests.Select(c => c.transform.position.x).ToList();
			Assert.Equal(lair.position.x, xs.Average(), 3);
			// Together with the average check, chests sit 3 apart and centred on the lair. With
			// four heroes they land at lair x −4.5, −1.5, 1.5 and 4.5.
			Assert.All(xs.Skip(1), x => Assert.Equal(3, x - xs[xs.IndexOf(x) - 1], 3));
		}
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void JazzaDriftsHurtsOnTouchAndItsChestOpensWhenTheClubSlaysIt()
	{
		Hero hero = Game.Start();
		Jazza jazza = All<Jazza>(Enter(hero, Sequence(hero.levelCreator, "JazzaRoomSequence").rooms.ToArray())).Single();
		TreasureChest chest = jazza.treasureChests[0];
		Vector3 start = jazza.transform.position;
		Game.Frames(2);
		// Two frames are enough for Jazza to move from where it was placed.
		Assert.NotEqual(start, jazza.transform.position);
		// Stopping Jazza keeps it in reach of the club swings below.
		jazza.speed = 0;
		AttackTests.EquipClub(hero);
		// Putting the hero one unit left of Jazza gives the contact time to hurt the hero during
		// the wait.
		hero.transform.position = jazza.transform.position - new Vector3(1, 0, 0);
		Game.Frames(60);
		Assert.Contains(Game.LogLines(hero), l => l.StartsWith("<color=#d80000><color=#ffffff>Jazza</color> zapped you for "));
		Game.Frames(3, KeyCode.J);
		Game.Frames(30);
		Assert.True(jazza.health < jazza.maxHealth);
		// One health left makes the next hit slay it.
		jazza.health = 1;
		Game.Frames(3, KeyCode.J);
		Game.Frames(2);
		Assert.Contains("<color=#ffffff>Jazza</color> has been slain.", Game.LogLines(hero));
		Assert.False(chest.lockedByBoss);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheHydrasShareTheirLairsChestsPerHeroCount()
	{
		Hero hero = Game.Start();
		LevelCreator lc = hero.levelCreator;
		foreach (int heroes in new[] { 1, 3 })
		{
			LevelCreatorRoom room = Build(hero, lc.prefabMaster.hydraLairRoom, heroes);
			HydraManager manager = All<HydraManager>(room).Single();
			List<TreasureChest> chests = All<TreasureChest>(room);
			Assert.Equal(heroes, chests.Count);
			Assert.Equal(new[] { 1, 2, 3 }, manager.hydras.Select(h => h.number));
			// Health is truncated after scaling; for example, a stat of 30 with 3 heroes gives
			// 59.94, stored as 59.
			Assert.All(manager.hydras, h => Assert.True(h.maxHealth == (int)(lc.hydraStats.health * heroes * 0.666f) && h.health == h.maxHealth && h.head.hydra == h));
			// Every hydra holds the same chest list as the room itself.
			Assert.All(manager.hydras, h => Assert.Equal(chests, h.treasureChests));
			Assert.Equal(new[] { -2f, 0, 2 }, manager.hydras.Select(h => h.head.headSpot.transform.localPosition.y));
			Assert.All(chests, c => Assert.True(c.lockedByBoss && OnFloor(lc, c)));
			Assert.Equal("HydraCeilingBlock", room.transform.Find("HydraCeilingBlock").name);
		}
		Assert.Empty(Game.Errors);
	}
}
