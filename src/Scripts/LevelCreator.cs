using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

[Serializable]
public class LevelCreator : MonoBehaviour
{
	public int decalLimit;
	public int roomsClearedInPreviousGame;
	public int buildNumber;
	public int numberOfTimesEnemiesHaveLevelledUp;
	public GameObject wallPrefab;
	public GameObject backgroundRoomTilePrefab;
	public GameObject doorPrefab;
	public GameObject fadeToBlackPrefab;
	public GameObject fadeToBlackCornerPrefab;
	public GameObject levelModifierPrefab;
	public GameObject smallKeyPrefab;
	public GameObject lockedBlockPrefab;
	public GameObject rockSkirtingPrefab;
	public List<Vector2> floorVectors = new List<Vector2>();
	public List<Vector2> wallVectors = new List<Vector2>();
	public List<GameObject> monsterPrefabs = new List<GameObject>();
	public float scale;
	public GameObject currentLevelContainer;
	public LevelCreatorState state;
	public List<GameObject> blockTrapPrefabs = new List<GameObject>();
	public LevelCreatorRoom roomToCreate;
	public List<Vector2> spawnableVectors = new List<Vector2>();
	public List<Vector2> passageFloorVectors = new List<Vector2>();
	public List<Vector2> passageWallVectors = new List<Vector2>();
	public GameObject passageFadeToBlackPrefab;
	public Vector2 rightMostPassageFloorVector;
	public Vector2 leftMostPassageFloorVector;
	public List<Vector2> vectorsWithHiddenSprites = new List<Vector2>();
	public GameObject containerToEnable;
	public List<LevelCreatorRoom> roomsCreated = new List<LevelCreatorRoom>();
	public LevelCreatorPassage passageHeroIsEntering;
	public Waypoint waypointHeroIsEntering;
	public Hero hero;
	public GameObject zaeriePrefab;
	public List<int> pinwheelXs = new List<int>();
	public List<int> pinwheelYs = new List<int>();
	public GameObject oldMan1Prefab;
	public GameObject levelUpVialPrefab;
	public Sprite lockedDoorDesaturatedSprite;
	public PrefabMaster prefabMaster;
	public float chanceToSpawnWaypoint;
	public MonsterStats archerStats;
	public MonsterStats conductorStats;
	public MonsterStats fireMageStats;
	public MonsterStats ogreStats;
	public MonsterStats zaerieStats;
	public MonsterStats leaperStats;
	public MonsterStats flailKnightStats;
	public MonsterStats hydraStats;
	public MonsterStats jazzaStats;
	public MonsterStats biggunsStats;
	public MonsterStats poisonTrapStats;
	public MonsterStats spikeTrapStats;
	public MonsterStats pinwheelStats;
	public bool needToSayThatEnemiesAreStronger;
	public VersionChecker versionChecker;
	public List<LevelCreatorRoom> upcomingRoomsToCreate = new List<LevelCreatorRoom>();
	public List<LevelCreatorRoomSequence> roomSequences = new List<LevelCreatorRoomSequence>();
	public List<string> weaponTagsThatTreasureChestsHaveSpawned = new List<string>();
	public List<Sprite> bigGemSpritesAvailable = new List<Sprite>();
	public List<BossBody> bossBodies = new List<BossBody>();
	public List<int> roomNumbersToLevelUpEnemyStats = new List<int>();

	[NonSerialized]
	public static float creationDelay = 0.30f;

	public virtual void LoadNewLevel()
	{
		GeneratingNewDungeon.ShowText();

		Application.LoadLevel("Dungeon-Day14");
	}

	public static LevelCreator GetLevelCreator()
	{
		// The lookup only matches a root-level object named LevelCreator, and returns null when
		// there is none.
		GameObject go = GameObject.Find("/LevelCreator");
		if (go != null)
		{
			return go.GetComponent(typeof(LevelCreator)) as LevelCreator;
		}

		return null;
	}

	public virtual void AddToCurrentLevel(GameObject go)
	{
		// A null object is ignored. Without a current container the object is moved to the scene
		// root.
		if (go)
		{
			if (currentLevelContainer)
				go.transform.parent = currentLevelContainer.transform;
			else
				go.transform.parent = null;
		}
	}

	public virtual int GetCurrentRoomNumber()
	{
		// The room number is offset by rooms cleared in a previous game. When the current
		// container is not in roomsCreated, IndexOf gives -1, so the result is one less than that
		// count.
		return roomsClearedInPreviousGame + roomsCreated.IndexOf((currentLevelContainer.GetComponent(typeof(LevelCreatorRoom))as LevelCreatorRoom));
	}

	/// <summary>
	/// Worked example: with 2 soul groups held or turned in and a roll of 5, the base is 10 + 2 * 5
	/// = 20, so damage is ceil(20 * 0.1–0.2), giving 2 to 4. A trap halves this with floor, so 3
	/// becomes 1. The result is never below 1. UnityEngine.Random.Range with ints excludes the
	/// upper bound, so the per-soul roll is 3 to 10.
	/// </summary>
	public virtual int AssignRandomDamage(bool forTrap, ElementType element)
	{
		float randomnessMultiplier = UnityEngine.Random.Range(0.25f, 0.75f);
		// Grab max health
		int heroMaxHealth = hero.maxHealth;
		// Overwrite this as per the new system for calculating enemy health
		heroMaxHealth = 10;
		// Add to it based on number of souls gathered
		heroMaxHealth += ((hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range(3, 11));

		// % of health the enemy will make as the damage
		int enemyHealthDamagePerc = Mathf.CeilToInt(heroMaxHealth * UnityEngine.Random.Range(0.1f, 0.2f));

		// If the damage is for a trap then reduce it in half
		if (forTrap)
			enemyHealthDamagePerc = Mathf.FloorToInt(enemyHealthDamagePerc * 0.5f);

		// Ensure a minimum of 1 damage
		if (enemyHealthDamagePerc < 1)
			enemyHealthDamagePerc = 1;
		
		return enemyHealthDamagePerc;
	}

	public virtual int AssignRandomHealth(bool forBoss)
	{
		// The int Range excludes its maximum, so each soul group adds 3 to 6 for normal enemies
		// and always exactly 6 for bosses. With no souls the bonus is 1. A normal enemy then gets
		// ceil(2.5–5.5) = 3 to 6 health, and a boss gets 50. With 2 souls and a roll of 4, the
		// bonus is 9: 23 to 50 health normally, or 450 for a boss.
		int heroHealthBonus = 1 + ((hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range((forBoss ? 6 : 3), 7+0));
		if (heroHealthBonus < 1)
			heroHealthBonus = 1;
	
		int returnValue;
		// If for a boss, then multiply the health by a ridiculous amount
		if (forBoss)
			returnValue = heroHealthBonus * 50;
		else
			returnValue = (int)Mathf.Ceil((heroHealthBonus * UnityEngine.Random.Range(2.5f, 5.5f)));
		
		// Make sure we have a minimum of 3 health
		if (returnValue < 3)
			returnValue = 3;

		return returnValue;
	}

	public virtual void LevelUpEnemyStats()
	{
		// Every stat takes the larger of its current value plus a step and a fresh roll, so
		// repeated level-ups never lower a stat. Each call rolls the dice again for every monster
		// type.
		++numberOfTimesEnemiesHaveLevelledUp;
		// Increase a random amount
		archerStats.health = Mathf.Max(archerStats.health + 1, AssignRandomHealth(false));
		archerStats.damage = Mathf.Max(archerStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
		
		conductorStats.health = Mathf.Max(conductorStats.health + 1, AssignRandomHealth(false));
		conductorStats.damage = Mathf.Max(conductorStats.damage + 1, AssignRandomDamage(false, ElementType.Lightning));
		
		fireMageStats.health = Mathf.Max(fireMageStats.health + 1, AssignRandomHealth(false));
		fireMageStats.damage = Mathf.Max(fireMageStats.damage + 1, AssignRandomDamage(false, ElementType.Fire));
		
		leaperStats.health = Mathf.Max(leaperStats.health + 1, AssignRandomHealth(false));
		leaperStats.damage = Mathf.Max(leaperStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
		
		flailKnightStats.health = Mathf.Max(flailKnightStats.health + 1, AssignRandomHealth(false));
		flailKnightStats.damage = Mathf.Max(flailKnightStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
		
		ogreStats.health = Mathf.Max(ogreStats.health + 1, AssignRandomHealth(false));
		ogreStats.damage = Mathf.Max(ogreStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));
		
		// Zaeries are really powerful and gain a lot of health and damage
		zaerieStats.health = Mathf.Max(zaerieStats.health + 1, Mathf.FloorToInt(AssignRandomHealth(false) * 0.33f));
		// Zaeries get a third of a normal roll, floored for health and ceiled for damage. The
		// clamps below keep them at 3 or more health and 1 or more damage even when the third
		// rounds down.
		zaerieStats.damage = Mathf.Max(zaerieStats.damage + 1, Mathf.CeilToInt(AssignRandomDamage(false, ElementType.Physical) * 0.33f));
		if (zaerieStats.damage < 1)
			zaerieStats.damage = 1;
		if (zaerieStats.health < 3)
			zaerieStats.health = 3;
		
		hydraStats.health = Mathf.Max(hydraStats.health + 1, AssignRandomHealth(true));
		hydraStats.damage = Mathf.Max(hydraStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));
		
		// Bosses increase in health a lot but damage doesn't increase as much
		jazzaStats.health = Mathf.Max(jazzaStats.health + 4, AssignRandomHealth(true));
		// Unlike the others, Jazza's damage has no +1 step, so it can stay unchanged across a
		// level-up when the roll is lower.
		jazzaStats.damage = Mathf.Max(jazzaStats.damage, AssignRandomDamage(false, ElementType.Lightning));
		
		biggunsStats.health = Mathf.Max(biggunsStats.health + 3, AssignRandomHealth(true));
		biggunsStats.damage = Mathf.Max(biggunsStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));

		// All three rolls are made before any trap stat is written. A trap whose current damage is
		// below 1 is reset to exactly 1 and does not take the rolled value.
		int tempPoisonTrapDamage = Mathf.Max((poisonTrapStats.damage + UnityEngine.Random.Range(1, 3)), AssignRandomDamage(true, ElementType.Acid));
		int tempSpikeTrapDamage = Mathf.Max((spikeTrapStats.damage + UnityEngine.Random.Range(1, 3)), AssignRandomDamage(true, ElementType.Physical));
		int tempPinwheelTrapDamage = Mathf.Max((pinwheelStats.damage + UnityEngine.Random.Range(1, 3)), AssignRandomDamage(true, ElementType.Physical));
		poisonTrapStats.damage = poisonTrapStats.damage >= 1 ? tempPoisonTrapDamage : 1;
		spikeTrapStats.damage = spikeTrapStats.damage >= 1 ? tempSpikeTrapDamage: 1;
		pinwheelStats.damage = pinwheelStats.damage >= 1 ? tempPinwheelTrapDamage : 1;

		// Say that enemies are stronger if they have just been levelled
		if(roomsCreated.Count + roomsClearedInPreviousGame > 1)
			needToSayThatEnemiesAreStronger = true;
	}

	public virtual void Awake()
	{
		hero = Hero.GetHero();
		numberOfTimesEnemiesHaveLevelledUp = 0;
		prefabMaster = PrefabMaster.GetPrefabMaster();
		
		GameObject checker = GameObject.FindGameObjectWithTag("VersionChecker");
		if (checker)
			versionChecker = (VersionChecker)checker.GetComponent(typeof(VersionChecker));
		else
			versionChecker = (VersionChecker)((GameObject)Instantiate(prefabMaster.versionChecker)).GetComponent(typeof(VersionChecker));
		versionChecker.transform.parent = transform;

		// This runs before the room is created, so the first room already uses levelled stats.
		LevelUpEnemyStats();

		bool playerPrefsSaveNeeded = false;
		// Audio
		if(PlayerPrefs.GetInt("enableMusic") == 0)
			PlayerPrefs.SetInt("enableMusic", 1);
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 here means "never set" and defaults
		// to on. -1 is the stored value for sound effects switched off.
		if(PlayerPrefs.GetInt("enableSoundEffects") == 0)
			PlayerPrefs.SetInt("enableSoundEffects", 1);
		// Turn off the sound effects using audiolistener
		else if(PlayerPrefs.GetInt("enableSoundEffects") == -1)
			AudioListener.volume = 0;
		
		// Make sure that the character automatically equips any better loot when picking it up (feature that was added in a later version - after an initial release had gone out)
		// if the player has played this game before, then bfuse they've been given the update with this feature
		if(!PlayerPrefs.HasKey("AutoEquipBetterLoot"))
		{
			PlayerPrefs.SetInt("AutoEquipBetterLoot", 1);
			playerPrefsSaveNeeded = true;
		}

		if(!PlayerPrefs.HasKey("ChosenItemComparisonAttributeType"))
		{
			PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", (int)EquipmentAttributeType.INTERNAL_TotalAttributePoints);
			playerPrefsSaveNeeded = true;
		}
		
		// This is a one-off flag. DecalLimitNotches is only written here, so decalLimit below
		// depends on this block having run at least once.
		if (PlayerPrefs.GetInt("Version303_Initialised") == 0)
		{
			PlayerPrefs.SetInt("Version303_Initialised", 1);
			if(hero.mobileButtonArea != null)
				// mobile default to 6
				PlayerPrefs.SetInt("DecalLimitNotches", 6);
			else
				//PC default to 8
				PlayerPrefs.SetInt("DecalLimitNotches", 8);
			playerPrefsSaveNeeded = true;
		}
		
		if(!PlayerPrefs.HasKey("AutomaticallySelectControllerIfDetected"))
		{
			PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected", 1);			
			playerPrefsSaveNeeded = true;
		}
		
		if(!PlayerPrefs.HasKey("UpDownNavigatesWeaponWheel"))
		{
			PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel", -1);
			playerPrefsSaveNeeded = true;
		}
		
		if(!PlayerPrefs.HasKey("AntiAliasingAmount"))
		{
			PlayerPrefs.SetInt("AntiAliasingAmount", 0);
			QualitySettings.antiAliasing = 0;
			playerPrefsSaveNeeded = true;
		}
		else
			QualitySettings.antiAliasing = PlayerPrefs.GetInt("AntiAliasingAmount");
		
		if(!PlayerPrefs.HasKey("Hero0_AllowVibration"))
		{
			PlayerPrefs.SetInt("Hero0_AllowVibration", 1);
			PlayerPrefs.SetInt("Hero1_AllowVibration", 1);
			PlayerPrefs.SetInt("Hero2_AllowVibration", 1);
			PlayerPrefs.SetInt("Hero3_AllowVibration", 1);
			playerPrefsSaveNeeded = true;
		}
		
		if (playerPrefsSaveNeeded)
			PlayerPrefs.Save();
		
		// Each notch allows 50 decals, for example 6 notches give 300 and 8 give 400.
		decalLimit = PlayerPrefs.GetInt("DecalLimitNotches") * 50;
		state = LevelCreatorState.Idle;
		// The level is built after a delay rather than inside Awake.
		Invoke ("CreateNewLevel", creationDelay);
	}

	public virtual Vector2 GetTopMostFloorVector()
	{
		// An empty floorVectors returns (0, 0). On ties the first vector in the list wins. The two
		// spawnable lookups below behave the same way.
		Vector2 returnVector = new Vector2();
		bool anyVectorHasBeenEncountered = false;
		foreach(Vector2 vector in floorVectors)
		{
			if(!anyVectorHasBeenEncountered || vector.y > returnVector.y)
				{
					returnVector = vector;
					anyVectorHasBeenEncountered = true;
				}
		}

		return returnVector;
	}

	public virtual Vector2 GetLeftMostSpawnableVector()
	{
		Vector2 returnVector = new Vector2();
		bool anyVectorHasBeenEncountered = false;
		foreach(Vector2 vector in spawnableVectors)
		{
			if(!anyVectorHasBeenEncountered || vector.x < returnVector.x)
			{
				returnVector = vector;
				anyVectorHasBeenEncountered = true;
			}
		}

		return returnVector;
	}
	
	public virtual Vector2 GetRightMostSpawnableVector()
	{
		Vector2 returnVector = new Vector2();
		bool anyVectorHasBeenEncountered = false;
		foreach(Vector2 vector in spawnableVectors)
		{
			if(!anyVectorHasBeenEncountered || vector.x > returnVector.x)
			{
				returnVector = vector;
				anyVectorHasBeenEncountered = true;
			}
		}
		
		return returnVector;
	}

	
	public virtual void PositionHeroOnPassage()
	{
		// Fix the issue of getting attacked if you enter at the same time
		(hero.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D).velocity = Vector2.zero;

		Vector3 heroScale = hero.transform.localScale;
		// The hero faces left (x scale -1) when entering on the right side and faces right
		// otherwise.
		heroScale.x = passageHeroIsEntering.side != LevelCreatorPassageSide.Right ? 1 : -1;
		hero.transform.localScale = heroScale;
		// The spawn tile is converted to world units with scale and dropped 0.25 below it. The
		// camera is snapped to the hero so it does not pan across, and the other heroes are
		// stacked on the same spot.
		hero.transform.position = new Vector3((passageHeroIsEntering.heroSpawnVector.x * scale), (passageHeroIsEntering.heroSpawnVector.y * scale), 0) - new Vector3(0, 0.25f, 0);
		hero.ui.cameraContainer.transform.position = hero.transform.position;

		Hero otherHero;
		foreach(object obj in hero.ui.gameInfo.heroes)
		{
			otherHero = (Hero)obj;
			if(otherHero != hero)
			{
				// Fix the issue of getting attacked if you enter at the same time
				(otherHero.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D).velocity = Vector2.zero;
				otherHero.transform.position = hero.transform.position;
			}
		}
	}

	public virtual void PositionHeroOnWaypoint()
	{
		// Fix the issue of getting attacked if you enter at the same time
		(hero.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D).velocity = Vector2.zero;

		hero.transform.position = new Vector3((waypointHeroIsEntering.heroSpawnVector.x * scale), (waypointHeroIsEntering.heroSpawnVector.y * scale), 0) - new Vector3(0, 0.25f, 0);
		hero.ui.cameraContainer.transform.position = hero.transform.position;

		Hero otherHero;
		foreach(object obj in hero.ui.gameInfo.heroes)
		{
			otherHero = (Hero)obj;
			if(otherHero != hero)
			{
				// Fix the issue of getting attacked if you enter at the same time
				(otherHero.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D).velocity = Vector2.zero;
				otherHero.transform.position = hero.transform.position;
			}
		}
	}

	public virtual void SwitchLevel()
	{
		Hero otherHero = null;
		foreach(object obj in hero.ui.gameInfo.heroes)
		{
			otherHero = (Hero)obj;
			// Heroes are kept on layer 22 during the switch and returned to 13 at the end.
			otherHero.gameObject.layer = 22;
		}

		currentLevelContainer.SetActive(false);
		currentLevelContainer = containerToEnable;
		containerToEnable = null;
		// This must come after currentLevelContainer is reassigned because it reads the new room.
		// The combat log line below reads the text it sets.
		UpdateRoomNameGUI();
		currentLevelContainer.SetActive(true);

		// Position hero
		if(passageHeroIsEntering)
			PositionHeroOnPassage();
		else if(waypointHeroIsEntering)
			PositionHeroOnWaypoint();
		else
		{
			Debug.LogError("Hero is not set to enter a passage nor waypoint!");
			return;
		}

		// Re-enable the fade-to-black trigger as soon as the teleport is complete
		if(passageHeroIsEntering)
			((BoxCollider2D)((passageHeroIsEntering.fadeToBlack).GetComponent(typeof(BoxCollider2D)))).enabled = true;
		else if(waypointHeroIsEntering)
		{
			hero.ui.vm.PlaySoundEffect(waypointHeroIsEntering.arrivalSound);
			foreach(object obj in hero.ui.gameInfo.heroes)
			{
				otherHero = (Hero)obj;
				((HeroIsWaypointing)otherHero.GetComponent(typeof(HeroIsWaypointing))).isDeparting = false;
				((HeroIsWaypointing)otherHero.GetComponent(typeof(HeroIsWaypointing))).enabled = true;
				// Start the 1.5 sec timer
				otherHero.timeFinishedWaypointing = Time.time;
			}
		}

		// Say we've arrived
		hero.ui.combatLog.AddEntry(string.Empty);
		// "Home" reads as "You returned Home." and any other room reads as "You returned to
		// <name>."
		hero.ui.combatLog.AddEntryWithTextures((hero.ui.roomName.GetComponent<GUIText>().text == "Home" ? "You returned " : "You returned to ") + hero.ui.roomName.GetComponent<GUIText>().text + ".", hero.ui.combatLog.wallTexture, null, null);

		// Now that we've fully switched over to the new level, reveal the room
		RevealRoom();

		foreach(object obj in hero.ui.gameInfo.heroes)
		{
			otherHero = (Hero)obj;
			otherHero.gameObject.layer = 13;
		}
	}

	public virtual void RevealRoomInAMoment()
	{
		// Show the room
		Invoke ("RevealRoom", 0.25f);
	}

	public virtual void ApplyHomeTownManagerSettings()
	{
		// Apply HomeTownManager's settings (if required)
		if(((LevelCreatorRoom)(currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)))).prefab == LevelCreatorRoomPrefab.Encampment)
		{
			HomeTownManager manager = hero.ui.homeTownManager;
			if(manager.ladyT)
			{
				if(manager.showLadyT != manager.ladyT.gameObject.activeSelf)
					manager.ladyT.gameObject.SetActive(manager.showLadyT);
			}

			if(manager.mrBigguns)
			{
				if(manager.showMrBigguns != manager.mrBigguns.gameObject.activeSelf)
					manager.mrBigguns.gameObject.SetActive(manager.showMrBigguns);
			}
		}
	}

	public virtual void RevealRoom()
	{
		MyUI ui = hero.ui;
		// A QUICK_RESTART object means the game is resuming a save. It suppresses the overlay
		// fade, the music start and the big room text, and it changes the first-room setup below.
		GameObject quickRestart = GameObject.FindWithTag("QUICK_RESTART");

		// Remove the black overlay which hides the level while it's loading
		if(!quickRestart)
			ui.bigBlackScreenOverlay.HideOverlay(hero);

		// Allow the hero to control the next room
		state = LevelCreatorState.Idle;
		
		// Make sure it's visible
		if(!currentLevelContainer.activeSelf)
		{
			currentLevelContainer.SetActive(true);
		}
		
		// Apply HomeTownManager's settings (if required)
		ApplyHomeTownManagerSettings();

		// Allow hero to move again
		if(hero.GetComponent<Rigidbody2D>().isKinematic == true)
			hero.GetComponent<Rigidbody2D>().isKinematic = false;
		
		// Play music if we're not just quick resuming
		if(!quickRestart && !currentLevelContainer.GetComponent<AudioSource>().isPlaying)
		{
			currentLevelContainer.GetComponent<AudioSource>().enabled = true;
			hero.ui.vm.PlayMusic(currentLevelContainer.GetComponent<AudioSource>());
		}
		
		// Show room number/name
		if (!quickRestart)
			ui.bigRoomText.Show();

		// The player has cleared a room and so it should become eligible for submitting speedrun scores
		List<int> scoreAndTimeDetails;
		if(hero.CanSubmitAchievements())
		{
			scoreAndTimeDetails = new List<int> ();
			scoreAndTimeDetails.Add(1);
			scoreAndTimeDetails.Add(Mathf.FloorToInt(Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
			// The count minus one is the room number being reached. For example, 8 rooms created
			// plus 3 cleared before gives room 10. Slot 0 of the list holds the tier (1 for 10
			// rooms up to 6 for 60 rooms). Slot 1 holds the whole seconds played, including time
			// from the saved game.
			if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 10)
			{
				ui.achievementHelper.SendMessage("Reached10Rooms");
				ui.achievementHelper.SendMessage("Submit10RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 1;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 20)
			{
				ui.achievementHelper.SendMessage("Reached20Rooms");
				ui.achievementHelper.SendMessage("Submit20RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 2;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 30)
			{
				ui.achievementHelper.SendMessage("Reached30Rooms");
				ui.achievementHelper.SendMessage("Submit30RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 3;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 40)
			{
				ui.achievementHelper.SendMessage("Reached40Rooms");
				ui.achievementHelper.SendMessage("Submit40RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 4;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 50)
			{
				ui.achievementHelper.SendMessage("Reached50Rooms");
				ui.achievementHelper.SendMessage("Submit50RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 5;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
			else if (roomsCreated.Count + roomsClearedInPreviousGame - 1 == 60)
			{
				ui.achievementHelper.SendMessage("Reached60Rooms");
				ui.achievementHelper.SendMessage("Submit60RoomChallenge", (Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
				scoreAndTimeDetails[0] = 6;
				ui.achievementHelper.SendMessage("SubmitSpeedrunScore", scoreAndTimeDetails);
			}
		}

		// Only the first room of a session restores saved state, either by replaying the
		// quick-restart snapshot or by loading the saved game.
		if (roomsCreated.Count == 1)
		{
			if (quickRestart)
			{
				// Say instructions
				ui.punisher.UpdateConversation();
				
				// Kill the first key now
				UnityEngine.Object.Destroy(UnityEngine.GameObject.FindWithTag("SmallKey"));
				
				// Disable the first trigger of the locked block
				LockedBlockTrigger lockedBlock = (LockedBlockTrigger)UnityEngine.GameObject.FindGameObjectsWithTag("LockedBlock")[1].GetComponent(typeof(LockedBlockTrigger));
				((BoxCollider2D)lockedBlock.GetComponent(typeof(BoxCollider2D))).enabled = false;

				// Reposition the locked block to where it was when the game was saved to reflect what the hero may have destroyed at the time
				lockedBlock.transform.parent.position = new Vector3(lockedBlock.transform.parent.position.x, lockedBlock.transform.parent.position.y + 2.66f, lockedBlock.transform.parent.position.z);

				// Destroy now the amount of kittens the character had destroyed at the time they saved
				int kittensToKill = ((QuickRestart)quickRestart.GetComponent(typeof(QuickRestart))).kittensToKill;
				((PixelKittenBasket)UnityEngine.GameObject.FindWithTag("PixelKittenBasket").GetComponent(typeof(PixelKittenBasket))).DestroyKittensFromResumingGame(kittensToKill);
				// Update hero stats based on the kittens destroyed
				foreach(object obj in hero.ui.gameInfo.heroes)
				{
					Hero heroObject = (Hero)obj;
					heroObject.kittensSacrificed = kittensToKill;
					// Each sacrificed kitten adds 10 max health, so 3 kittens give +30. Health is
					// then refilled to the new maximum.
					heroObject.maxHealth += (kittensToKill * 10);
					heroObject.health = heroObject.maxHealth;
				}

				// Move the Elevator to the exact position as where the character left it before
				Elevator elevatorObject = (Elevator)UnityEngine.GameObject.FindWithTag("Elevator").GetComponent(typeof(Elevator));
				elevatorObject.transform.position = elevatorObject.buttonPanel.elevatorTargetPosition;
				elevatorObject.topDoor.playSound = false;
				elevatorObject.topDoor.Close();
				elevatorObject.bottomDoor.playSound = false;
				elevatorObject.bottomDoor.Open();
				elevatorObject.isUp = false;

				// Reposition character to the outside of the elevator passage
				GameObject[] allPassages = GameObject.FindGameObjectsWithTag("PassageFadeToBlack");
				for(int i = 0, j=allPassages.Length; i < j; i++)
				{
					if(allPassages[i].name == "PassageFadeToBlack Right")
					{
						foreach(object obj in hero.ui.gameInfo.heroes)
						{
							Hero heroObject = (Hero)obj;
							// All heroes are placed 1.5 units to the right of the right-hand
							// passage trigger, outside the elevator passage.
							heroObject.transform.position = allPassages[i].transform.position + (Vector3)(new Vector2(1.5f, 0.0f));
						}
						break;
					}
				}
			}
			else
				GameSaver.global.LoadGame();
		}

		// Reposition active souls in case the last room wasn't visited before it was saved
		((LevelCreatorRoom)(currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)))).RepositionActiveSouls();

		// Re-enable Merchant's Tent just in case they decided to enter it during the process of loading the new level (again - mostly an issue with PC due to menu navigation being possible while level loads)
		hero.homeTownMerchant.needToReinit = true;
		// Toggling the object off and on re-runs its OnDisable and OnEnable, which performs the
		// reinitialisation flagged above.
		hero.homeTownMerchant.gameObject.SetActive(false);
		hero.homeTownMerchant.gameObject.SetActive(true);
	}

	public virtual void PlayIntroSpeechClips()
	{
		LevelCreatorRoom room = currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom;
		if(room.introSpeechClips.Count != 0)
		{
			// The hero is frozen while the speech plays. RevealRoom clears isKinematic again.
			hero.GetComponent<Rigidbody2D> ().isKinematic = true;
			AudioListener.volume = 0.25f;
			this.GetComponent<AudioSource>().clip = room.introSpeechClips[0];
			// The listener is ducked to 0.25 but this source ignores listener volume, so the
			// speech stays at full volume over other sound.
			GetComponent<AudioSource>().ignoreListenerVolume = true;
			hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource> ());
			// The volume is restored after the first clip plus 0.15 s. This component is enabled
			// so that Update can chain the remaining clips.
			hero.Invoke("RestoreAudioListenerVolume", GetComponent<AudioSource> ().clip.length + 0.15f);
			((LevelCreator)GetComponent(typeof(LevelCreator))).enabled = true;
		}
	}

	public virtual void Update()
	{
		if(!GetComponent<AudioSource>().isPlaying)
		{
			if(!currentLevelContainer)
				((LevelCreator)this.GetComponent(typeof(LevelCreator))).enabled = false;
			else
			{
				LevelCreatorRoom room = (LevelCreatorRoom)currentLevelContainer.GetComponent(typeof(LevelCreatorRoom));
				// When the current clip is not in the list, IndexOf returns -1, so the first clip
				// plays next. With an empty list, -1 equals Count - 1 and the component simply
				// disables itself.
				int index = room.introSpeechClips.IndexOf(this.GetComponent<AudioSource>().clip);
				if(index == room.introSpeechClips.Count - 1)
					((LevelCreator)this.GetComponent(typeof(LevelCreator))).enabled = false;
				else
				{
					this.GetComponent<AudioSource>().clip = room.introSpeechClips[index + 1];
					hero.ui.vm.PlaySoundEffect(this.GetComponent<AudioSource>());
				}
			}
		}
		
	}

	public virtual void UpdateRoomNameGUI()
	{
		// Set the room name in the heads up display
		if(currentLevelContainer != null)
		{
			// Update what room the unity app should save depending on whether it's finished creating
			LevelCreatorRoom creatorRoom = ((LevelCreatorRoom)currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)));
			// Index 0 (the first room) and rooms not in roomsCreated get no "Room N" prefix, only
			// their name.
			int indexOfThisRoom = roomsCreated.IndexOf (creatorRoom);
			string roomNumberAndName = null;
			if(indexOfThisRoom > 0)
			{
				// Concatenating onto null yields just the right-hand text. For example, with 5
				// rooms cleared before and index 2, this gives "Room 7".
				roomNumberAndName = roomNumberAndName + ("Room " + GetCurrentRoomNumber());
				if(creatorRoom.roomName.Length != 0)
					roomNumberAndName = roomNumberAndName + ":  ";
			}
			roomNumberAndName = roomNumberAndName + (creatorRoom.roomName);
			hero.ui.newCanvas.roomCornerInfoText.text = roomNumberAndName;
			hero.ui.roomName.GetComponent<GUIText>().text = roomNumberAndName;

			// Update the name's background size according to its size and position
			float roomNumberXOffset = -(hero.ui.roomName.GetComponent<GUIText>().GetScreenRect().width + 20);

			Rect backgroundInset = ((RoomNumber)(hero.ui.roomName.GetComponent(typeof(RoomNumber)))).background.pixelInset;
			backgroundInset.width = roomNumberXOffset;
			((RoomNumber)(hero.ui.roomName.GetComponent(typeof(RoomNumber)))).background.pixelInset = backgroundInset;
		}
	}

	public virtual bool PreviousRoomHasAWaypoint()
	{
		return roomsCreated.Count != 0 && roomsCreated[roomsCreated.Count-1].hasAWaypoint;
	}

	public virtual void SetUpcomingRoomsFromRandomSequence()
	{
		// The first room, or running out of sequences, queues four forest rooms. Otherwise one
		// sequence is picked at random and removed, so no sequence is used twice in a run, and its
		// rooms are appended in order.
		if(roomSequences.Count == 0 || roomsCreated.Count == 0)
		{
			for(int i = 0; i < 4; i++)
				upcomingRoomsToCreate.Add((LevelCreatorRoom)(prefabMaster.forestRoom.GetComponent(typeof(LevelCreatorRoom))));
		}
		else
		{
			LevelCreatorRoomSequence roomSequence = roomSequences[UnityEngine.Random.Range(0, roomSequences.Count)];
			roomSequences.Remove(roomSequence);
			foreach(object obj in roomSequence.rooms)
			{
				upcomingRoomsToCreate.Add((LevelCreatorRoom)obj);
			}
		}
	}

	public virtual void CreateNewLevel()
	{
		// Move hero to a different layer
		hero.gameObject.layer = 22;

		// Prepre for RoomCreator
		RoomCreator newRoomCreator = (RoomCreator)gameObject.AddComponent(typeof(RoomCreator));
		hero.ui.loadingBar.roomCreator = newRoomCreator;
		newRoomCreator.CreateRoom();
		
		// Move hero back to the main camera
		hero.gameObject.layer = 13;
	}

	public virtual void FinishCreatingRoomAndReveal()
	{
		// If the room has intro speech, then play it
		if(roomToCreate.introSpeechClips.Count != 0)
			PlayIntroSpeechClips();

		RevealRoom();
	}

	public virtual bool WeShouldSpawnAZaerie()
	{
		// There is roughly a 4% chance.
		if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.04f)
			return false;

		return true;
	}

	public virtual void InitialisePinwheel(Pinwheel pinwheel)
	{
		pinwheel.Init(hero);
		pinwheel.transform.parent = currentLevelContainer.transform;
		pinwheel.damage = pinwheelStats.damage;

		// First get a random floor vector
		Vector2 newCoords = floorVectors[UnityEngine.Random.Range(0, floorVectors.Count)];

		// Then get the possible randomised directions to attempt to travel in
		List<Vector2> possibleVectors = new List<Vector2>();
		if(floorVectors.Contains(newCoords + new Vector2(0.0f, 1.0f)))
			possibleVectors.Add(new Vector2(0.0f, 1.0f));
		if(floorVectors.Contains(newCoords + new Vector2(1.0f, 0.0f)))
			possibleVectors.Add(new Vector2(1.0f, 0.0f));
		if(floorVectors.Contains(newCoords + new Vector2(0.0f, -1.0f)))
			possibleVectors.Add(new Vector2(0.0f, -1.0f));
		if(floorVectors.Contains(newCoords + new Vector2(-1.0f, 0.0f)))
			possibleVectors.Add(new Vector2(-1.0f, 0.0f));

		// Then pick a random one
		Vector2 randomVector = possibleVectors[UnityEngine.Random.Range(0, possibleVectors.Count)];
			
		// Ray forwards
		Vector2 oppositeCoordsA = newCoords;
		// Walk along the chosen axis until the next tile is not floor. The last floor tile reached
		// becomes one end of the pinwheel's path, scaled to world units.
		bool breakOutOfLoopA = false;
		while (!breakOutOfLoopA)
		{
			if(floorVectors.Contains(oppositeCoordsA + randomVector))
				oppositeCoordsA += randomVector;
			else
			{
				pinwheel.positionA = oppositeCoordsA * scale;
				breakOutOfLoopA = true;
			}
		}
		// Do it again but now in the opposite direction
		Vector2 oppositeCoordsB = newCoords;
		bool breakOutOfLoopB = false;
		while (!breakOutOfLoopB)
		{
			if(floorVectors.Contains(oppositeCoordsB - randomVector))
				oppositeCoordsB -= randomVector;
			else
			{
				pinwheel.positionB = oppositeCoordsB * scale;
				breakOutOfLoopB = true;
			}
		}

		// Keep track of where the pinwheel will travel so we can ensure they don't overlap in the same row/col
		if(oppositeCoordsA.x == oppositeCoordsB.x)
		{
			if(pinwheelXs.Contains((int)oppositeCoordsA.x))
				// Because it's already in a row, delete it because it'll be breaking patterns to have it there
				UnityEngine.Object.Destroy (pinwheel.gameObject);
			else
				pinwheelXs.Add((int)oppositeCoordsA.x);
		}
		else if(oppositeCoordsA.y == oppositeCoordsB.y)
		{
			if(pinwheelYs.Contains((int)oppositeCoordsA.y))
				// Because it's already in a row, delete it because it'll be breaking patterns to have it there
				UnityEngine.Object.Destroy (pinwheel.gameObject);
			else
				pinwheelYs.Add((int)oppositeCoordsA.y);
		}
	}

	public virtual void GiveSmallKeyToMonster(Monster monster)
	{
		monster.AddLoot((GameObject)UnityEngine.Object.Instantiate(smallKeyPrefab, monster.gameObject.transform.position, Quaternion.identity));
	}

	public virtual void AddWallVectorIfNeeded(Vector2 baseFloorVector, Vector2 offset)
	{
		// Calculate where we need a wall vector
		Vector2 newVector = baseFloorVector + offset;

		// Add a new wall if there's not already a wall or floor object there
		if (!floorVectors.Contains(newVector) && !wallVectors.Contains(newVector))
		{
			// A tile is never listed twice, and never as a wall where a floor already is. It
			// becomes a passage wall only when the floor tile it borders is itself a passage
			// floor.
			wallVectors.Add(newVector);

			// If the vector is in a passage, also add it to the passage vectors
			if(passageFloorVectors.Contains(baseFloorVector) && !passageWallVectors.Contains(newVector))
				passageWallVectors.Add(newVector);
		}
	}

	public virtual bool TrapShouldBeCreated()
	{
		// There is roughly a 33% chance.
		return (UnityEngine.Random.Range(0.0f, 1.0f) > 0.33f ? false : true);
	}

	public virtual GameObject GetRandomBlockTrap()
	{
		return blockTrapPrefabs[UnityEngine.Random.Range (0, blockTrapPrefabs.Count)];
	}

	public virtual bool VectorsIntersect(Vector2 a, Vector2 b)
	{
		// This is true when the two points share a row or a column, not when two segments cross.
		bool atLeastOneVectorComponentIsTheSame = (a.x == b.x);
		if (atLeastOneVectorComponentIsTheSame == false)
		{
			atLeastOneVectorComponentIsTheSame = a.y == b.y;
		}

		return atLeastOneVectorComponentIsTheSame;
	}
}
