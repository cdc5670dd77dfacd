/*
 * Exercises LevelCreator and LevelCreatorRoom: walking through passages into generated rooms and
 * back, building floor, wall, spawn and pinwheel data from tile vectors, random enemy stats that
 * grow with turned-in souls, room naming, and intro speech playback. Tests share the level reached
 * through LevelCreator.GetLevelCreator and the hero from Game.Start. Several tests overwrite
 * LevelCreator's vector lists directly so that results can be checked tile by tile. Room names are
 * read from the GUIText on the hero's roomName object through RoomName.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	static string RoomName(Hero hero)
	{
		return hero.ui.roomName.GetComponent<GUIText>().text;
	}

	// Without gravity the hero cannot ride the elevator down, so it starts at the shaft's foot, by the right passage.
	[Fact]
	public void TheHeroWalksIntoANewRoomAndBackHome()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// The passage's spawn vector is in tile units, so it is multiplied by lc.scale and then
		// lowered by 0.25.
		hero.transform.position = lc.roomsCreated[0].passages[0].heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		// D is held for 20 frames to walk right through the passage, and 70 more frames pass
		// before the level's state is checked as Idle.
		Game.Frames(20, KeyCode.D);
		Game.Frames(70);
		Assert.Equal(2, lc.roomsCreated.Count);
		LevelCreatorRoom room = lc.roomsCreated[1];
		Assert.Same(room.gameObject, lc.currentLevelContainer);
		Assert.Equal(LevelCreatorState.Idle, lc.state);
		// The new room's passages come in the order Left, then Right.
		Assert.Equal(new[] { LevelCreatorPassageSide.Left, LevelCreatorPassageSide.Right }, room.passages.Select(p => p.side));
		Assert.NotEmpty(room.GetComponentsInChildren(typeof(WallBlock), true));
		// At least one monster in the room carries a small key among its loots.
		Assert.Contains(room.GetComponentsInChildren(typeof(Monster), true).Cast<Monster>(), m => m.loots.Any(l => l.GetComponent<SmallKey>()));
		// The two spaces after the colon are part of the name format.
		Assert.Equal("Room 1:  Forest", RoomName(hero));
		Assert.Equal("You entered Room 1:  Forest.", Game.LogLines(hero).Last());
		Game.Frames(20, KeyCode.A);
		Game.Frames(60);
		Assert.Equal("You returned Home.", Game.LogLines(hero).Last());
		Assert.Equal("Home", RoomName(hero));
		Assert.False(room.gameObject.activeSelf);
		// Walking back home creates no room: the count stays at 2 and the left room is
		// deactivated.
		Assert.Equal(2, lc.roomsCreated.Count);
		Assert.Empty(Game.Errors);
	}

	// A room that asks for more things than it has free tiles places what fits and is entered all the same.
	[Fact]
	public void ARoomWithMoreRequiredObjectsThanTilesIsStillBuilt()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// The prefab's own component is edited, not an instance, so the changes reach the room
		// that is built from it.
		LevelCreatorRoom room = lc.prefabMaster.forestRoom.GetComponent<LevelCreatorRoom>();
		room.roomType = LevelCreatorRoomType.PoisonTest;	// a 4 x 3 floor, with four tiles to stand on
		// Four keys, on top of the room's own required objects, exceed its free tiles.
		room.requiredObjects.AddRange(Enumerable.Repeat(lc.prefabMaster.smallKey, 4));
		// The home passage now leads to the edited prefab, so walking right enters it.
		lc.roomsCreated[0].passages[0].nextRoom = room;
		hero.transform.position = lc.roomsCreated[0].passages[0].heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		Game.Frames(20, KeyCode.D);
		Game.Frames(70);
		Assert.Contains("You entered Room 1:  Forest.", Game.LogLines(hero));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void FloorsGetSpawnableTilesWallsAndPinwheelLanes()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		LevelCreatorRoom forest = Object.Instantiate(lc.prefabMaster.forestRoom).GetComponent<LevelCreatorRoom>();
		// Builds floorVectors and spawnableVectors from the instantiated room.
		forest.CreateFloorVectors();
		Assert.True(forest.spawnableVectors.Count >= forest.requiredObjects.Count + 2);
		// The spawnable tiles are exactly the floor tiles with no floor tile one unit lower in y,
		// kept in floor order.
		Assert.Equal(forest.floorVectors.Where(v => !forest.floorVectors.Contains(v + new Vector2(0, -1))), forest.spawnableVectors);

		// Two floor tiles, with (1,0) also a passage floor; walls are derived around them.
		lc.floorVectors = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0) };
		lc.wallVectors = new List<Vector2>();
		lc.passageFloorVectors = new List<Vector2> { new Vector2(1, 0) };
		lc.passageWallVectors = new List<Vector2>();
		// Worked: from (0,0), right hits floor (1,0) and is skipped, up gives (0,1) and left gives
		// (-1,0); from (1,0), right gives (2,0), up gives (1,1) and left hits floor.
		foreach (Vector2 floor in lc.floorVectors)
			foreach (Vector2 offset in new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0) })
				lc.AddWallVectorIfNeeded(floor, offset);
		// This adds (2,0) again, and the expected list holds it once, so duplicates are not added.
		lc.AddWallVectorIfNeeded(new Vector2(1, 0), new Vector2(1, 0));
		Assert.Equal(new[] { new Vector2(0, 1), new Vector2(-1, 0), new Vector2(2, 0), new Vector2(1, 1) }, lc.wallVectors);
		// The walls around the passage floor (1,0) are listed as passage walls as well.
		Assert.Equal(new[] { new Vector2(2, 0), new Vector2(1, 1) }, lc.passageWallVectors);

		lc.spawnableVectors = new List<Vector2> { new Vector2(2, 5), new Vector2(-4, 1), new Vector2(7, 0) };
		// Leftmost and rightmost are decided by x alone: (-4,1) has the least x and (7,0) the
		// greatest, whatever their y.
		Assert.Equal(new Vector2(-4, 1), lc.GetLeftMostSpawnableVector());
		Assert.Equal(new Vector2(7, 0), lc.GetRightMostSpawnableVector());

		// a pinwheel rides the whole floor line through its tile; a second one in that row is removed
		lc.floorVectors = Enumerable.Range(0, 5).Select(x => new Vector2(x, 2)).ToList();
		// Clearing pinwheelYs leaves row 2 free for the first pinwheel.
		lc.pinwheelYs.Clear();
		GameObject prefab = forest.requiredObjects.First(r => r.tag == "Pinwheel");
		Pinwheel first = Object.Instantiate(prefab).GetComponent<Pinwheel>();
		lc.InitialisePinwheel(first);
		// The floor row at y 2 runs from x 0 to 4; the asserted ends 0 and 12, and y 6, are those
		// tile values each times 3.
		Assert.Equal(new[] { 0f, 12f }, new[] { first.positionA.x, first.positionB.x }.OrderBy(x => x));
		Assert.Equal(6, first.positionA.y);
		Assert.Equal(new List<int> { 2 }, lc.pinwheelYs);
		Pinwheel second = Object.Instantiate(prefab).GetComponent<Pinwheel>();
		lc.InitialisePinwheel(second);
		// The second pinwheel's removal is checked after a frame, through Unity's null comparison.
		Game.Frames(1);
		Assert.True(first != null);
		Assert.True(second == null);
	}

	[Fact]
	public void EnemyStatsGrowWithSoulsAndTrapsHitForHalf()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		for (int i = 0; i < 100; i++)
		{
			// Each check loops 100 times because the values are random; with no souls turned in,
			// health is 3 to 6, or 50 when passed true, and damage is 1 to 2, or 1 when passed
			// true.
			Assert.InRange(lc.AssignRandomHealth(false), 3, 6);
			Assert.Equal(50, lc.AssignRandomHealth(true));
			Assert.InRange(lc.AssignRandomDamage(false, ElementType.Physical), 1, 2);
			Assert.Equal(1, lc.AssignRandomDamage(true, ElementType.Physical));
		}
		// Ten turned-in soul groups widen the ranges: health 78 to 336, 3050 when passed true,
		// damage 4 to 22, and 2 to 11 when passed true, which is half of each bound.
		hero.soulGroupsTurnedIn = 10;
		for (int i = 0; i < 100; i++)
		{
			Assert.InRange(lc.AssignRandomHealth(false), 78, 336);
			Assert.Equal(3050, lc.AssignRandomHealth(true));
			Assert.InRange(lc.AssignRandomDamage(false, ElementType.Physical), 4, 22);
			Assert.InRange(lc.AssignRandomDamage(true, ElementType.Physical), 2, 11);
		}
		int levels = lc.numberOfTimesEnemiesHaveLevelledUp;
		// One level-up raises spike damage from 0 to 1 and poison damage from 30 to 31 or 32.
		lc.spikeTrapStats.damage = 0;
		lc.poisonTrapStats.damage = 30;
		lc.LevelUpEnemyStats();
		Assert.Equal(levels + 1, lc.numberOfTimesEnemiesHaveLevelledUp);
		// After the level-up, the stats held by LevelCreator fall in the same ranges: archer
		// health 78 to 336, hydra health at least 3050.
		Assert.InRange(lc.archerStats.health, 78, 336);
		Assert.True(lc.hydraStats.health >= 3050);
		Assert.Equal(1, lc.spikeTrapStats.damage);
		Assert.InRange(lc.poisonTrapStats.damage, 31, 32);
		Assert.False(lc.needToSayThatEnemiesAreStronger);
		// Once roomsClearedInPreviousGame is 1, the next level-up sets
		// needToSayThatEnemiesAreStronger.
		lc.roomsClearedInPreviousGame = 1;
		lc.LevelUpEnemyStats();
		Assert.True(lc.needToSayThatEnemiesAreStronger);
	}

	[Fact]
	public void RoomsAreNumberedAfterHome()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		LevelCreatorRoom forest = Object.Instantiate(lc.prefabMaster.forestRoom).GetComponent<LevelCreatorRoom>();
		// Appending makes the forest room index 1, and it also becomes the current container.
		lc.roomsCreated.Add(forest);
		lc.currentLevelContainer = forest.gameObject;
		lc.UpdateRoomNameGUI();
		Assert.Equal("Room 1:  Forest", RoomName(hero));
		Assert.Equal("Room 1:  Forest", hero.ui.newCanvas.roomCornerInfoText.text);
		// For this name, the background's pixelInset width ends below -20.
		Assert.True(hero.ui.roomName.GetComponent<RoomNumber>().background.pixelInset.width < -20);
		lc.roomsClearedInPreviousGame = 5;
		forest.roomName = "";
		lc.UpdateRoomNameGUI();
		// The number is the room's index plus roomsClearedInPreviousGame, 1 + 5 = 6, and an empty
		// roomName drops the part after the number.
		Assert.Equal("Room 6", RoomName(hero));
		lc.currentLevelContainer = lc.roomsCreated[0].gameObject;
		lc.UpdateRoomNameGUI();
		Assert.Equal("Home", RoomName(hero));
	}

	[Fact]
	public void IntroSpeechClipsPlayInTurn()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		LevelCreatorRoom home = lc.roomsCreated[0];
		// Each clip is 4410 samples at 44100 Hz, a tenth of a second.
		AudioClip first = AudioClip.Create("first", 4410, 1, 44100, false), second = AudioClip.Create("second", 4410, 1, 44100, false);
		home.introSpeechClips.AddRange(new[] { first, second });
		lc.PlayIntroSpeechClips();
		AudioSource voice = lc.GetComponent<AudioSource>();
		Assert.Same(first, voice.clip);
		Assert.True(voice.isPlaying);
		// While speech plays, the hero's rigidbody is kinematic and the listener volume is 0.25.
		Assert.True(hero.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(0.25f, AudioListener.volume);
		Game.Frames(8);
		// After 8 frames the first clip has given way to the second, and the LevelCreator stays
		// enabled while it plays.
		Assert.Same(second, voice.clip);
		Assert.True(lc.enabled);
		Game.Frames(8);
		// Once both clips are done, the LevelCreator is disabled and the volume is back at 1.
		Assert.False(lc.enabled);
		Assert.Equal(1f, AudioListener.volume);
	}
}
