using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class RoomCreator : MonoBehaviour
{
	public LevelCreator lc;
	public Hero hero;
	public int step;
	public int totalSteps;
	public bool spawnZaeries;
	public List<int> poisonlessRows = new List<int>();
	public List<int> poisonlessCols = new List<int>();
	public GameObject roomName;
	public GameObject levelContainer;
	public int newMonstersToSpawn;
	public bool attackOfTheZaeries;
	public List<Vector2> extraFloorVectors = new List<Vector2>();
	public Vector2 spawnableVector;
	public Vector2 heroVector;
	public GameObject lockedBlock;
	public Vector2 elevatorPassageVector;
	public bool hasElevatorPassageVector;
	public GameObject leaperGibs;
	public GoGetLaxativeFromTownCC goGetLaxativeFromTownCC;
	public Vector3 keyholePosition;
	public Jazza jazza;
	public GameObject ladyT;
	public GameObject mrBigguns;
	public GameObject humanCage;
	public GameObject requiredObject;
	public Kidnapping kidnapping;
	public int shaftRow;
	public Elevator elevator;
	public ElevatorDoor elevatorDoor;
	public int col;
	public int row;
	public GameObject jazzaLairBackground;
	public GameObject jazzaLairLights;
	public TreasureChest treasureChest;
	public Vector2 topMostFloorVector;
	public OldMan1 oldMan;
	public GameObject keySparks;
	public GameObject soul;
	public SoulDoorSoul soulDoorSoul;
	public Vector2 vPos;
	public CameraPositioner vialsCameraPositioner;
	public int lwX;
	public int lwY;
	public LevelUpVial vial;
	public LilWizard wizard;
	public GameObject ps3Buttons;
	public GameObject ps3Controller;
	public ControllerButtons ps3ButtonsController;
	public ControllerSetup controllerSetup;
	public GameObject xboxButtons;
	public GameObject xboxGamepad;
	public ControllerButtons xboxButtonsController;
	public CatLady catLady;
	public PixelKittenBasket basket;
	public GameObject flag;
	public GameObject smallKey;
	public GameObject npc;
	public Door doorComponent;
	public int x;
	public PassageFadeToBlack pftb;
	public LevelCreatorPassage requiredPassage;
	public LevelCreatorRoom previousRoom;
	public LevelCreatorPassageSide previousSideRequired;
	public LevelCreatorPassage previousRoomPassage;
	public Waypoint waypoint;
	public WaypointManager waypointManager;
	public Pinwheel pinwheel;
	public Vector2 wallVector;
	public GameObject wall;
	public GameObject floorTile;
	public int totalMonsters;
	public bool smallKeyHasBeenGivenToAMonster;
	public int monstersToSpawn;
	public GameObject monster;
	public bool needToCreateKeyForJailedMerchant;
	
	public virtual void CreateRoom()
	{
		if (!lc)
		{
			hero = Hero.GetHero();
			lc = ((!hero.levelCreator) ? LevelCreator.GetLevelCreator() : hero.levelCreator);
			roomName = hero.ui.roomName;
		}
		hero.ui.cameraContainer.enabled = false;
		spawnZaeries = true;
		poisonlessRows.Clear();
		poisonlessCols.Clear();
		newMonstersToSpawn = 0;
		attackOfTheZaeries = false;
		needToCreateKeyForJailedMerchant = false;
		jazza = null;
		ladyT = null;
		mrBigguns = null;
		elevatorPassageVector = Vector2.zero;
		hasElevatorPassageVector = false;
		step = -1;
		totalSteps = 10;
		(this.GetComponent(typeof(RoomCreator)) as RoomCreator).enabled = true;
	}

	public virtual void InitWaypoint(Waypoint waypoint, Vector2 spawnVector)
	{
		waypoint.transform.parent = lc.currentLevelContainer.transform;
		lc.spawnableVectors.Remove(spawnVector);
		waypointManager = (hero.ui.GetComponent(typeof(WaypointManager)) as WaypointManager);
		if (!waypointManager.waypointA)
		{
			waypointManager.waypointA = waypoint;
			waypointManager.roomA = lc.roomToCreate;
		}
		waypoint.heroSpawnVector = spawnVector;
		(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).hasAWaypoint = true;
		lc.chanceToSpawnWaypoint = 0.33f;			
	}

	public virtual void CreateEliteChestForMonster(Monster monster, Vector2 spawnableVector)
	{
		if (monster.isElite && !hero.ui.punisher.finalPunishments.NoTreasureChests())
		{
			Vector3 spawnPosition = spawnableVector*lc.scale-new Vector2(0, 1.5f);
			TreasureChest chest = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, spawnPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
			chest.transform.parent = lc.currentLevelContainer.transform;
			chest.lockedByElite = true;
			monster.eliteChest = chest;
			chest.Init(hero);
		}
	}

	public virtual void Update()
	{
		List<int> rows = new List<int>();
		Spikes spikesComponent = null;
		hero.ui.loadingBar.SetBarSize();
		int currentStep = step;
		if (currentStep == -1)
		{
			step++;
		}
		else if (currentStep == 0)
		{
			lc.state = LevelCreatorState.CreatingLevel;
			lc.vectorsWithHiddenSprites.Clear();
			if (lc.currentLevelContainer)
			{
				lc.currentLevelContainer.SetActive(false);
			}
			lc.floorVectors = new List<Vector2>();
			lc.wallVectors = new List<Vector2>();
			lc.spawnableVectors.Clear();
			lc.pinwheelXs.Clear();
			lc.pinwheelYs.Clear();
			lc.passageFloorVectors.Clear();
			lc.passageWallVectors.Clear();
			if (lc.roomToCreate)
			{
				levelContainer = lc.roomToCreate.gameObject;
				lc.roomToCreate.transform.parent = this.transform;
			}
			lc.currentLevelContainer = levelContainer;
			lc.scale = 3;
			if (lc.roomToCreate)
			{
				if (lc.roomToCreate.monstersToSpawn.x > 0)
				{
					newMonstersToSpawn = 0+lc.roomsCreated.Count+lc.roomsClearedInPreviousGame;
					if (hero.ui.devConsole.monstersToSpawn>0) lc.roomToCreate.monstersToSpawn = new Vector2(hero.ui.devConsole.monstersToSpawn, hero.ui.devConsole.monstersToSpawn);
					else lc.roomToCreate.monstersToSpawn = new Vector2(newMonstersToSpawn, newMonstersToSpawn);
				}
				lc.roomToCreate.CreateFloorVectors();
				foreach (Vector2 floorVector0 in lc.roomToCreate.floorVectors)
				{
					lc.floorVectors.Add(floorVector0);
				}
				lc.UpdateRoomNameGUI();
			}
			if (lc.roomsCreated.Count==1) hero.ui.punisher.UpdateConversation();
			attackOfTheZaeries = (lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries;
			if (attackOfTheZaeries)
			{
				spawnZaeries = false;
				extraFloorVectors.Clear();
				foreach (Vector2 extraFloorVector in lc.floorVectors)
				{
					extraFloorVectors.Add(extraFloorVector+new Vector2(0, 1));
					extraFloorVectors.Add(extraFloorVector+new Vector2(0, 2));
					extraFloorVectors.Add(extraFloorVector+new Vector2(0, 3));
				}
				foreach (Vector2 extraFloorVector3 in extraFloorVectors)
				{
					if (!lc.floorVectors.Contains(extraFloorVector3))
					{
						lc.floorVectors.Add(extraFloorVector3);
					}
				}
				for (int i = 0; i < 10; i++)
				{
					Vector2 pillarVector = lc.floorVectors[UnityEngine.Random.Range(0, lc.floorVectors.Count)];
					if (lc.floorVectors.Contains(pillarVector+new Vector2(-1, 1))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(0, 1))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(1, 1))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(-1, 0))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(1, 0))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(-1, -1))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(0, -1))
						&& lc.floorVectors.Contains(pillarVector+new Vector2(1, -1)))
					{
						lc.floorVectors.Remove(pillarVector);
					}
				}
			}
			step++;
		}
		else if (currentStep == 1)
		{
			foreach (Vector2 floorVector2 in lc.floorVectors)
			{
				if (!lc.floorVectors.Contains(floorVector2+new Vector2(0, -1)))
				{
					lc.spawnableVectors.Add(floorVector2);
				}
			}
			step++;
		}
		else if (currentStep == 2)
		{
			if (lc.roomToCreate) heroVector = lc.GetLeftMostSpawnableVector();
			foreach (Hero hero0 in hero.ui.gameInfo.heroes)
			{
				(hero0.GetComponent<Rigidbody2D>() as Rigidbody2D).isKinematic = true;
				(hero0.GetComponent<Rigidbody2D>() as Rigidbody2D).velocity = Vector2.zero;
				hero0.transform.position = heroVector*lc.scale-new Vector2(0, 0.25f);
			}
			hero.ui.cameraContainer.transform.position = hero.transform.position;
			lc.spawnableVectors.Remove(heroVector);
			lc.passageHeroIsEntering = null;
			step++;
		}
		else if (currentStep == 3)
		{
			if (lc.roomToCreate && lc.roomToCreate.requiredObjects.Count!=0)
			{
				foreach (GameObject requiredObject0 in lc.roomToCreate.requiredObjects)
				{
					if (lc.spawnableVectors.Count == 0)
					{
						UnityEngine.Debug.LogWarning("Can't spawn "+requiredObject0.name);
						continue;
					}
					spawnableVector = lc.spawnableVectors[UnityEngine.Random.Range(0, lc.spawnableVectors.Count)];
					string tag0 = requiredObject0.tag;
					if (tag0 == "LevelUpStatue")
					{
						bool anyHeroCanLevelUp = false;
						foreach (Hero hero1 in hero.ui.gameInfo.heroes)
						{
							if (hero1.soulGroups.Count>0 || !(hero1.souls<hero1.maxSouls*0.5f))
							{
								anyHeroCanLevelUp = true;
								break;
							}
						}
						if (anyHeroCanLevelUp)
						{
							LevelUpStatue statue0 = ((GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(LevelUpStatue)) as LevelUpStatue;
							statue0.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
						}
					}
					else if (tag0 == "MerchantJailPlaceholder")
					{
						if (lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=2 && hero.coins>=100 && !hero.ui.punisher.finalPunishments.NoMerchants())
						{
							List<Vector2> leftWalls = new List<Vector2>();
							List<Vector2> viableWalls = new List<Vector2>();
							foreach (Vector2 floorVector1 in lc.floorVectors)
							{
								if (!lc.floorVectors.Contains(floorVector1+new Vector2(1, 0)))
								{
									leftWalls.Add(floorVector1);
								}
							}
							List<Vector2> extraChecks = new List<Vector2>();
							foreach (Vector2 leftWall0 in leftWalls)
							{
								extraChecks.Clear();
								extraChecks.Add(leftWall0+new Vector2(1, 0));
								extraChecks.Add(leftWall0+new Vector2(1, 1));
								extraChecks.Add(leftWall0+new Vector2(1, -1));
								extraChecks.Add(leftWall0+new Vector2(2, 0));
								extraChecks.Add(leftWall0+new Vector2(2, 1));
								extraChecks.Add(leftWall0+new Vector2(2, -1));
								extraChecks.Add(leftWall0+new Vector2(3, 0));
								bool doesNotBlockFloor0 = true;
								foreach (Vector2 extraCheck0 in extraChecks)
								{
									if (lc.floorVectors.Contains(extraCheck0))
									{
										doesNotBlockFloor0 = false;
										break;
									}
								}
								if (doesNotBlockFloor0 && !rows.Contains((int)leftWall0.y))
								{
									foreach (Vector2 passageFloorVector0 in lc.passageFloorVectors)
									{
										if (passageFloorVector0.y>leftWall0.y+3 || !(passageFloorVector0.y>=leftWall0.y-3))
										{
										}
										else
										{
											doesNotBlockFloor0 = false;
											break;
										}
									}
									if (doesNotBlockFloor0)
									{
										viableWalls.Add(leftWall0);
									}
								}
							}
							if (viableWalls.Count!=0)
							{
								Vector2 chosenWall0 = viableWalls[UnityEngine.Random.Range(0, viableWalls.Count)];
								lc.floorVectors.Add(chosenWall0+new Vector2(1, 0));
								lc.floorVectors.Add(chosenWall0+new Vector2(2, 0));
								lc.passageFloorVectors.Add(chosenWall0+new Vector2(1, 0));
								lc.passageFloorVectors.Add(chosenWall0+new Vector2(2, 0));
								lc.passageWallVectors.Add(chosenWall0+new Vector2(1, 1));
								lc.passageWallVectors.Add(chosenWall0+new Vector2(1, -1));
								lc.passageWallVectors.Add(chosenWall0+new Vector2(2, 1));
								lc.passageWallVectors.Add(chosenWall0+new Vector2(2, -1));
								lc.passageWallVectors.Add(chosenWall0+new Vector2(3, 0));
								lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (chosenWall0+new Vector2(1, 0))*lc.scale, Quaternion.identity);
								lockedBlock.name = "JailedMerchantDoor";
								lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								GameObject merchant0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.wanderingMerchant, (chosenWall0+new Vector2(2, 0))*lc.scale, Quaternion.identity);
								Vector3 merchantScale = merchant0.transform.localScale;
								merchantScale.x *= -1;
								merchant0.transform.localScale = merchantScale;
								merchant0.transform.parent = lc.currentLevelContainer.transform;
								(merchant0.GetComponent(typeof(Merchant)) as Merchant).InitWithType(MerchantType.Jail, hero);
								needToCreateKeyForJailedMerchant = true;
								lc.pinwheelYs.Add((int)chosenWall0.y);
							}
						}
					}
					else if (tag0 == "TreasureShopPlaceholder")
					{
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
					}
					else if (tag0 == "FinaleRoom")
					{
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 0));
						for (int x0 = 4; x0 <= 10; x0++)
						{
							for (int y0 = 0; y0 <= 9; y0++)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(x0, y0));
							}
						}
						lc.floorVectors.Remove(spawnableVector+new Vector2(6, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(7, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(8, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 5));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 5));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 3));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 3));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 1));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 1));
						FinaleManager manager0 = ((GameObject)Instantiate(lc.prefabMaster.finaleManager)).GetComponent(typeof(FinaleManager)) as FinaleManager;
						manager0.transform.parent = lc.currentLevelContainer.transform;
						manager0.hero = hero;
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 6));
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 6));
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 4));
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 4));
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 2));
						manager0.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 2));
						GameObject lockedBlock0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.lockedBlock, (spawnableVector+new Vector2(3, 0))*lc.scale, Quaternion.identity);
						lockedBlock0.transform.parent = lc.currentLevelContainer.transform;
						poisonlessRows.Add((int)(spawnableVector.y+10));
						poisonlessCols.Add((int)(spawnableVector.x+3));
						poisonlessCols.Add((int)(spawnableVector.x+3+3));
						poisonlessCols.Add((int)(spawnableVector.x+3+4));
						poisonlessCols.Add((int)(spawnableVector.x+3+5));
						lc.pinwheelXs.Add((int)(spawnableVector.x+0));
						lc.pinwheelXs.Add((int)(spawnableVector.x+1));
						lc.pinwheelXs.Add((int)(spawnableVector.x+2));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+3));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+4));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+5));
						lc.pinwheelYs.Add((int)(spawnableVector.y+0));
						lc.pinwheelYs.Add((int)(spawnableVector.y+10));
						FinaleCC cc0 = ((GameObject)Instantiate(lc.prefabMaster.finaleCutsceneController)).GetComponent(typeof(FinaleCC)) as FinaleCC;
						cc0.transform.parent = lc.currentLevelContainer.transform;
						QuestGiver ladyT1 = (((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (spawnableVector+new Vector2(7, 8))*lc.scale, Quaternion.identity)).GetComponent(typeof(QuestGiver))) as QuestGiver;
						ladyT1.conversation.gameObject.SetActive(false);
						ladyT1.transform.parent = lc.currentLevelContainer.transform;
						ladyT1.finaleTrigger.SetActive(true);
						(ladyT1.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						Vector3 ladyTScale = ladyT1.transform.localScale;
						ladyTScale.x = -1;
						ladyT1.transform.localScale = ladyTScale;
						ladyT1.Init(hero);
						OldMan1 oldman0 = (((GameObject)UnityEngine.Object.Instantiate(lc.oldMan1Prefab, (spawnableVector+new Vector2(6, 8))*lc.scale, Quaternion.identity)).GetComponent(typeof(OldMan1))) as OldMan1;
						oldman0.conversation.gameObject.SetActive(false);
						cc0.oldMan = oldman0;
						oldman0.transform.parent = lc.currentLevelContainer.transform;
						(oldman0.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						oldman0.Init(hero);
						cc0.ladyT = ladyT1;
					}
					else if (tag0 == "KidnappingBossRoom")
					{
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
						int x1 = 0;
						int y1 = 0;
						for (x1 = 1; x1 <= 7; x1++)
						{
							for (y1 = 0; y1 <= 1; y1++)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(x1, y1));
							}
						}
						for (x1 = 4; x1 <= 5; x1++)
						{
							for (y1 = 2; y1 <= 4; y1++)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(x1, y1));
							}
						}
						for (x1 = 4; x1 <= 13; x1++)
						{
							for (y1 = 5; y1 <= 11; y1++)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(x1, y1));
							}
						}
						lc.floorVectors.Remove(spawnableVector+new Vector2(6, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(7, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(10, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(11, 7));
						poisonlessRows.Add((int)(spawnableVector.y+8));
						poisonlessCols.Add((int)(spawnableVector.x+6));
						poisonlessCols.Add((int)(spawnableVector.x+7));
						poisonlessCols.Add((int)(spawnableVector.x+10));
						poisonlessCols.Add((int)(spawnableVector.x+11));
						lc.pinwheelXs.Add((int)(spawnableVector.x+6));
						lc.pinwheelXs.Add((int)(spawnableVector.x+7));
						lc.pinwheelXs.Add((int)(spawnableVector.x+8));
						lc.pinwheelXs.Add((int)(spawnableVector.x+9));
						lc.pinwheelXs.Add((int)(spawnableVector.x+10));
						lc.pinwheelXs.Add((int)(spawnableVector.x+11));
						lc.pinwheelYs.Add((int)(spawnableVector.y+8));
						humanCage = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.humanCage, (spawnableVector+new Vector2(8.5f, 11.5f))*lc.scale-new Vector2(0, 0.16137f), Quaternion.identity);
						humanCage.transform.parent = lc.currentLevelContainer.transform;
						mrBigguns = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.rhinoCat, (spawnableVector+new Vector2(10.75f, 8))*lc.scale, Quaternion.identity);
						mrBigguns.transform.parent = lc.currentLevelContainer.transform;
						Vector3 mrBiggunsScale = mrBigguns.transform.localScale;
						mrBiggunsScale.x *= -1;
						mrBigguns.transform.localScale = mrBiggunsScale;
						(mrBigguns.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						((mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = false;
						(mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).Init(hero);
						ExclamationMark exclamationMark0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.exclamationMark)).GetComponent(typeof(ExclamationMark)) as ExclamationMark;
						exclamationMark0.transform.parent = mrBigguns.transform;
						exclamationMark0.talkingPoint = (mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) as TalkingPoint);
						(exclamationMark0.gameObject as GameObject).SetActive(false);
						(exclamationMark0.gameObject as GameObject).SetActive(true);
						leaperGibs = (GameObject)UnityEngine.Object.Instantiate((lc.prefabMaster.leaper.GetComponent(typeof(Monster)) as Monster).gibs, (spawnableVector+new Vector2(10, 7.8f))*lc.scale, Quaternion.identity);
						(leaperGibs.GetComponent(typeof(GibContainer)) as GibContainer).hero = hero;
						leaperGibs.SetActive(true);
						UnityEngine.Object.Destroy(leaperGibs.GetComponent(typeof(GibContainer)) as GibContainer);
						leaperGibs.transform.parent = lc.currentLevelContainer.transform;
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position);
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						ladyT = UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver);
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).Init(hero);
						UnityEngine.Object.Destroy(ladyT.GetComponent<Rigidbody2D>() as Rigidbody2D);
						(ladyT.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = false;
						(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).requireLineOfSight = false;
						ladyT.transform.parent = humanCage.transform.Find("TheCage");
						ladyT.transform.localPosition = new Vector3(0, -0.22f, 0);
						ladyT.transform.localRotation = Quaternion.identity;
						((ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = false;
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).cageEscapeLandingPosition = (spawnableVector+new Vector2(6.5f, 8))*lc.scale;
						goGetLaxativeFromTownCC = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.goGetLaxativeFromTownCC.gameObject)).GetComponent(typeof(GoGetLaxativeFromTownCC)) as GoGetLaxativeFromTownCC;
						goGetLaxativeFromTownCC.transform.parent = lc.currentLevelContainer.transform;
						goGetLaxativeFromTownCC.ladyT = (ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver);
						goGetLaxativeFromTownCC.mrBigguns = (mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat);
						goGetLaxativeFromTownCC.humanCage = humanCage;
						goGetLaxativeFromTownCC.leaperGibs = leaperGibs;
						goGetLaxativeFromTownCC.exclamationMark = exclamationMark0;
						goGetLaxativeFromTownCC.trigger.transform.position = (spawnableVector+new Vector2(10.5f, 7.5f))*lc.scale;
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
						{
							TreasureChest chest0 = null;
							Vector2 pos0 = default(Vector2);
							for (int i0 = 0; i0 < hero.ui.gameInfo.heroes.Count; i0++)
							{
								pos0 = (spawnableVector+new Vector2(12-i0, 6)-new Vector2(0, 1.5f))*lc.scale;
								chest0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos0, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
								chest0.transform.parent = lc.currentLevelContainer.transform;
								chest0.lockedByBoss = true;
								chest0.Init(hero);
							}
						}
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "KidnappingScene")
					{
						spawnableVector = lc.GetRightMostSpawnableVector();
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 0));
						ladyT = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (spawnableVector+new Vector2(2, 0))*lc.scale, Quaternion.identity);
						ladyT.transform.parent = lc.currentLevelContainer.transform;
						(ladyT.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x-10);
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).Init(hero);
						mrBigguns = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.rhinoCat, (spawnableVector+new Vector2(1, 0))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity);
						mrBigguns.transform.parent = lc.currentLevelContainer.transform;
						(mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).Init(hero);
						kidnapping = ((GameObject)UnityEngine.Object.Instantiate((lc.prefabMaster.kidnappingCutsceneController as GameObject))).GetComponent(typeof(Kidnapping)) as Kidnapping;
						kidnapping.transform.parent = lc.currentLevelContainer.transform;
						kidnapping.trigger.transform.parent = ladyT.transform;
						kidnapping.trigger.transform.localPosition = Vector3.zero;
						kidnapping.ladyT = (ladyT.GetComponent(typeof(NPC)) as NPC);
						kidnapping.mrBigguns = (mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat);
						hero.ui.homeTownManager.showLadyT = false;
						hero.ui.homeTownManager.showMrBigguns = false;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "ElevatorShaft")
					{
						spawnableVector = lc.GetRightMostSpawnableVector();
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(4, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						shaftRow = 0;
						while (shaftRow>-20)
						{
							lc.floorVectors.Add(spawnableVector+new Vector2(2, shaftRow));
							lc.floorVectors.Add(spawnableVector+new Vector2(3, shaftRow));
							lc.floorVectors.Add(spawnableVector+new Vector2(4, shaftRow));
							shaftRow--;
						}
						elevator = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.elevator, (spawnableVector+new Vector2(3, -1))*lc.scale+new Vector2(0, 1), Quaternion.identity)).GetComponent(typeof(Elevator)) as Elevator;
						elevator.transform.parent = lc.currentLevelContainer.transform;
						elevatorDoor = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.elevatorDoor, (spawnableVector+new Vector2(1, 0))*lc.scale+new Vector2(1.222f, 0), Quaternion.identity)).GetComponent(typeof(ElevatorDoor)) as ElevatorDoor;
						Vector3 topDoorAngles = elevatorDoor.transform.localEulerAngles;
						topDoorAngles.z = 270;
						elevatorDoor.transform.localEulerAngles = topDoorAngles;
						elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
						elevatorDoor.InitOpen();
						elevator.topDoor = elevatorDoor;
						elevatorDoor = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.elevatorDoor, (spawnableVector+new Vector2(5, -18))*lc.scale+new Vector2(-1.222f, 0), Quaternion.identity)).GetComponent(typeof(ElevatorDoor)) as ElevatorDoor;
						Vector3 bottomDoorAngles = elevatorDoor.transform.localEulerAngles;
						bottomDoorAngles.z = 270;
						elevatorDoor.transform.localEulerAngles = bottomDoorAngles;
						elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
						elevatorDoor.InitClosed();
						elevator.bottomDoor = elevatorDoor;
						elevatorPassageVector = spawnableVector+new Vector2(5, -18);
						lc.floorVectors.Add(elevatorPassageVector);
						hasElevatorPassageVector = true;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "JazzaLair")
					{
						jazza = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazza, (spawnableVector+new Vector2(5, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(Jazza)) as Jazza;
						jazza.hero = hero;
						jazza.transform.parent = lc.currentLevelContainer.transform;
						jazza.baseDamage = lc.jazzaStats.damage;
						jazza.maxHealth = lc.jazzaStats.health*hero.ui.gameInfo.heroes.Count;
						jazza.health = jazza.maxHealth;
						spawnableVector = lc.GetRightMostSpawnableVector();
						for (col = 4; col<8; col++)
						{
							lc.floorVectors.Add(spawnableVector+new Vector2(col, 5));
						}
						col = 2;
						while (col<10)
						{
							row = 3;
							while (row<5)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(col, row));
								if (col>=4 && col<=7)
								{
									jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col, row))*lc.scale);
									if (row==3 && col==4)
									{
										jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col-1, row))*lc.scale);
									}
									else if (row==3 && col==7)
									{
										jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col+1, row))*lc.scale);
									}
								}
								row++;
							}
							col++;
						}
						col = 1;
						while (col<11)
						{
							row = -1;
							while (row<3)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(col, row));
								if (col>=2 && col<=9)
								{
									jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col, row))*lc.scale);
								}
								row++;
							}
							col++;
						}
						col = 2;
						while (col<10)
						{
							row = -2;
							while (row>-4)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(col, row));
								if (col>=4 && col<=7)
								{
									jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col, row))*lc.scale);
									if (row==-2 && col==4)
									{
										jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col-1, row))*lc.scale);
									}
									else if (row==-2 && col==7)
									{
										jazza.CreateWaypointAtPosition((spawnableVector+new Vector2(col+1, row))*lc.scale);
									}
								}
								row--;
							}
							col++;
						}
						for (col = 4; col<8; col++)
						{
							lc.floorVectors.Add(spawnableVector+new Vector2(col, -4));
						}
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
						{
							TreasureChest chest1 = null;
							Vector2 pos1 = default(Vector2);
							int i1 = 0;
							switch (hero.ui.gameInfo.heroes.Count)
							{
								case 1:
									pos1 = (spawnableVector+new Vector2(5.5f, -3)-new Vector2(0, 1.5f))*lc.scale;
									chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos1, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
									chest1.transform.parent = lc.currentLevelContainer.transform;
									chest1.lockedByBoss = true;
									jazza.treasureChests.Add(chest1);
									chest1.Init(hero);
									break;
								case 2:
									i1 = 0;
									while (i1<2)
									{
										pos1 = (spawnableVector+new Vector2(5+i1, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos1, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i1++;
									}
									break;
								case 3:
									i1 = 0;
									while (i1<3)
									{
										pos1 = (spawnableVector+new Vector2(4.5f+i1, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos1, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i1++;
									}
									break;
								case 4:
									i1 = 0;
									while (i1<4)
									{
										pos1 = (spawnableVector+new Vector2(4+i1, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos1, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i1++;
									}
									break;

							}
						}
						jazzaLairBackground = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazzaLairBackground, (spawnableVector+new Vector2(5.5f, 0.5f))*lc.scale, Quaternion.identity);
						Vector3 backgroundAngles = jazzaLairBackground.transform.localEulerAngles;
						backgroundAngles.z = UnityEngine.Random.Range(0f, 360f);
						jazzaLairBackground.transform.localEulerAngles = backgroundAngles;
						jazzaLairBackground.transform.parent = lc.currentLevelContainer.transform;
						jazzaLairLights = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazzaLairLights, (spawnableVector+new Vector2(5.5f, 0.5f))*lc.scale, Quaternion.identity);
						jazzaLairLights.transform.parent = lc.currentLevelContainer.transform;
						jazza.transform.position = jazza.waypoints[UnityEngine.Random.Range(0, jazza.waypoints.Count)].transform.position;
						jazza.SetNewTargetPosition();
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "TreasureChest")
					{
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) if ((lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=3 && !(lc.roomsCreated[lc.roomsCreated.Count-1]).containsATreasureChest) || (lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=2 && !(UnityEngine.Random.Range(0, 1f)>0.666f)))
						{
							treasureChest = ((GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
							treasureChest.Init(hero);
							treasureChest.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
							if (!lc.floorVectors.Contains(spawnableVector-new Vector2(1, 0)) && lc.floorVectors.Contains(spawnableVector+new Vector2(1, 0)))
							{
								Vector3 chestScale = treasureChest.sprites.transform.localScale;
								chestScale.x *= -1;
								treasureChest.sprites.transform.localScale = chestScale;
							}
						}
					}
					else if (tag0 == "VialsArea")
					{
						topMostFloorVector = lc.GetTopMostFloorVector();
						lc.floorVectors.Add(topMostFloorVector+new Vector2(0, 1));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(0, 2));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(0, 3));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(1, 3));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(2, 3));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(3, 3));
						oldMan = ((GameObject)UnityEngine.Object.Instantiate(lc.oldMan1Prefab, (topMostFloorVector+new Vector2(2, 3))*lc.scale, Quaternion.identity)).GetComponent(typeof(OldMan1)) as OldMan1;
						oldMan.Init(hero);
						oldMan.transform.parent = lc.currentLevelContainer.transform;
						Vector3 oldManScale = oldMan.transform.localScale;
						oldManScale.x = -1;
						oldMan.transform.localScale = oldManScale;
						lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (topMostFloorVector+new Vector2(3, 3))*lc.scale, Quaternion.identity);
						lockedBlock.name = "Soul Door";
						lockedBlock.transform.parent = lc.currentLevelContainer.transform;
						((lockedBlock.transform.Find("InteractionTrigger") as Transform).gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = false;
						(lockedBlock.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = lc.lockedDoorDesaturatedSprite;
						Vector3 soulDoorPosition = lockedBlock.transform.position;
						soulDoorPosition.y += 2.66f;
						lockedBlock.transform.position = soulDoorPosition;
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 3));
						LevelUpStatue statue1 = ((GameObject)UnityEngine.Object.Instantiate((hero.ui.prefabMaster.levelUpStatue as GameObject), (topMostFloorVector+new Vector2(4, 3))*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(LevelUpStatue)) as LevelUpStatue;
						statue1.transform.parent = lc.currentLevelContainer.transform;
						lc.floorVectors.Add(topMostFloorVector+new Vector2(0, 4));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(0, 5));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(1, 5));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(2, 5));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(3, 5));
						catLady = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.catLady, (topMostFloorVector+new Vector2(2, 5))*lc.scale+new Vector2(0, 0), Quaternion.identity)).GetComponent(typeof(CatLady)) as CatLady;
						catLady.hero = hero;
						catLady.transform.parent = lc.currentLevelContainer.transform;
						basket = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.pixelKittenBasket, (topMostFloorVector+new Vector2(3, 5))*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(PixelKittenBasket)) as PixelKittenBasket;
						basket.transform.parent = lc.currentLevelContainer.transform;
						basket.Init(hero);
						catLady.basket = basket;
						foreach (Component buttons0 in lc.currentLevelContainer.GetComponentsInChildren(typeof(ControllerButtons))) (buttons0 as ControllerButtons).Init(hero);
						for (int x0 = -3; x0 <= 3; x0++)
						{
							for (int j0 = -1; j0 <= 1; j0++)
							{
								lc.floorVectors.Add(topMostFloorVector+new Vector2(x0, j0));
							}
						}
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(-3, -1));
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(3, -1));
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(-1, 0));
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(0, 0));
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(0, 0));
						lc.floorVectors.Remove(topMostFloorVector+new Vector2(1, 0));
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(2, 0));
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(3, 0));
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(4, 0));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 0));
						Vector2 p0 = topMostFloorVector+new Vector2(0, 1);
						Waypoint wp0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.waypoint, p0*lc.scale, Quaternion.identity)).GetComponent(typeof(Waypoint)) as Waypoint;
						InitWaypoint(wp0, p0);
						GameObject key0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.smallKey, (topMostFloorVector+new Vector2(-1, 1))*lc.scale-new Vector2(0, 1.1225f), Quaternion.identity);
						(key0.GetComponent(typeof(SmallKey)) as SmallKey).Init(hero);
						key0.transform.parent = lc.currentLevelContainer.transform;
						(key0.GetComponent<Rigidbody2D>() as Rigidbody2D).fixedAngle = true;
						(key0.GetComponent<AudioSource>() as AudioSource).volume = 0;
						QuestGiver fortuneTeller0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (topMostFloorVector+new Vector2(1, 1))*lc.scale, Quaternion.identity)).GetComponent(typeof(QuestGiver)) as QuestGiver;
						fortuneTeller0.Init(hero);
						fortuneTeller0.transform.parent = lc.currentLevelContainer.transform;
						Vector3 fortuneTellerScale = fortuneTeller0.transform.localScale;
						fortuneTellerScale.x = 1;
						fortuneTeller0.transform.localScale = fortuneTellerScale;
						hero.ui.homeTownManager.ladyT = fortuneTeller0;
						if (!hero.mobileButtonArea)
						{
							GameObject vsyncTerminal0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.vsyncTerminal, (topMostFloorVector+new Vector2(0, -1))*lc.scale, Quaternion.identity);
							vsyncTerminal0.transform.parent = lc.currentLevelContainer.transform;
						}
						int punisherX = hero.mobileButtonArea?0:1;
						Punisher punisher0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.punisher, (topMostFloorVector+new Vector2(punisherX, -1))*lc.scale, Quaternion.identity)).GetComponent(typeof(Punisher)) as Punisher;
						punisher0.transform.parent = lc.currentLevelContainer.transform;
						hero.ui.punisher = punisher0;
						punisher0.Init(hero);
						if (GameObject.FindWithTag("SHOW_VERSIONIA"))
						{
							GameObject versionia0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.versionia, (topMostFloorVector+new Vector2(-1, -1))*lc.scale, Quaternion.identity);
							versionia0.transform.parent = lc.currentLevelContainer.transform;
						}
						RhinoCat rhino0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.mrBigguns, (topMostFloorVector+new Vector2(-2, -1))*lc.scale, Quaternion.identity)).GetComponent(typeof(RhinoCat)) as RhinoCat;
						rhino0.transform.parent = lc.currentLevelContainer.transform;
						Vector3 rhinoScale = rhino0.transform.localScale;
						rhinoScale.x *= -1;
						rhino0.transform.localScale = rhinoScale;
						hero.ui.homeTownManager.mrBigguns = rhino0;
						rhino0.Init(hero);
						GameObject jailedMerchant0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.wanderingMerchant, (topMostFloorVector+new Vector2(2, -1))*lc.scale, Quaternion.identity);
						jailedMerchant0.transform.parent = lc.currentLevelContainer.transform;
						Vector3 homeMerchantScale = jailedMerchant0.transform.localScale;
						homeMerchantScale.x = -1;
						jailedMerchant0.transform.localScale = homeMerchantScale;
						(jailedMerchant0.GetComponent(typeof(Merchant)) as Merchant).InitWithType(MerchantType.Home, hero);
						hero.homeTownMerchant = (jailedMerchant0.GetComponent(typeof(Merchant)) as Merchant);
						GameObject blocker0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.lockedBlock, (topMostFloorVector+new Vector2(4, 0))*lc.scale, Quaternion.identity);
						blocker0.transform.parent = lc.currentLevelContainer.transform;
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 0));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(5, 0));
						GameObject guard0 = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.guard, (topMostFloorVector+new Vector2(9, -18))*lc.scale, Quaternion.identity);
						guard0.transform.parent = lc.currentLevelContainer.transform;
						GibContainer gibToSit0 = lc.prefabMaster.commonGibContainers[UnityEngine.Random.Range(0, lc.prefabMaster.commonGibContainers.Count)];
						gibToSit0 = ((GameObject)UnityEngine.Object.Instantiate(gibToSit0.gameObject, (topMostFloorVector+new Vector2(9.75f, -18))*lc.scale, Quaternion.identity)).GetComponent(typeof(GibContainer)) as GibContainer;
						gibToSit0.transform.parent = lc.currentLevelContainer.transform;
						gibToSit0.hero = hero;
						GameObject gibToSitObj0 = gibToSit0.gameObject;
						(gibToSitObj0.GetComponent<AudioSource>() as AudioSource).volume = 0;
						gibToSitObj0.SetActive(true);
						UnityEngine.Object.Destroy(gibToSitObj0.GetComponent(typeof(GibContainer)) as GibContainer);
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit0.transform.position);
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit0.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit0.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit0.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit0.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						(guard0.GetComponent(typeof(ObjectAlwaysFacesObject)) as ObjectAlwaysFacesObject).targetObject = gibToSitObj0;
						Component[] gibs0 = gibToSitObj0.GetComponentsInChildren(typeof(Gib), true);
						for (int i2 = 0; i2 < gibs0.Length; i2++)
						{
							(gibs0[i2].GetComponent(typeof(Gib)) as Gib).DestroyParticleSystems();
						}
						lc.SetUpcomingRoomsFromRandomSequence();
					}
					else if (tag0 == "FlagBanner")
					{
						flag = (GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale, Quaternion.identity);
						flag.transform.parent = lc.currentLevelContainer.transform;
						(flag.GetComponent(typeof(FlagBanner)) as FlagBanner).Init(hero);
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "SmallKey")
					{
						smallKey = (GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale+new Vector2(0, -1.114462f), Quaternion.identity);
						(smallKey.GetComponent<Rigidbody2D>() as Rigidbody2D).fixedAngle = true;
						(smallKey.GetComponent<AudioSource>() as AudioSource).volume = 0;
						smallKey.transform.parent = lc.currentLevelContainer.transform;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "NPC")
					{
						npc = (GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale, Quaternion.identity);
						npc.transform.parent = lc.currentLevelContainer.transform;
						Vector3 npcScale = npc.transform.localScale;
						npcScale.x *= -1;
						npc.transform.localScale = npcScale;
						lc.spawnableVectors.Remove(spawnableVector);
						if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.Encampment) if (npc.GetComponent(typeof(QuestGiver)) as QuestGiver) hero.ui.homeTownManager.ladyT = (npc.GetComponent(typeof(QuestGiver)) as QuestGiver); else if (npc.GetComponent(typeof(RhinoCat)) as RhinoCat) hero.ui.homeTownManager.mrBigguns = (npc.GetComponent(typeof(RhinoCat)) as RhinoCat);
						QuestGiverApparition apparition0 = (QuestGiverApparition)npc.GetComponent(typeof(QuestGiverApparition));
						if (apparition0) if (hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies() || ChallengeManager.Get().currentChallenge.type==ChallengeType.OneHundredHealthChallenge) UnityEngine.Object.Destroy(npc); else apparition0.Init(hero);
					}
					else if (tag0 == "Door")
					{
						doorComponent = ((GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Door)) as Door;
						doorComponent.transform.parent = lc.currentLevelContainer.transform;
						Vector3 doorPosition = doorComponent.transform.position;
						doorPosition.y -= 0.1121213f;
						doorComponent.transform.position = doorPosition;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (tag0 == "Passage")
					{
						requiredPassage = UnityEngine.Object.Instantiate(requiredObject0).GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage;
						requiredPassage.transform.parent = lc.currentLevelContainer.transform;
						(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).passages.Add(requiredPassage);
						if (requiredPassage.createSisterPassageFromPreviousRoom)
						{
							previousRoom = lc.roomsCreated[lc.roomsCreated.Count-1];
							requiredPassage.nextRoom = previousRoom;
							previousSideRequired = (requiredPassage.side!=LevelCreatorPassageSide.Left)?LevelCreatorPassageSide.Left:LevelCreatorPassageSide.Right;
							foreach (LevelCreatorPassage passage0 in previousRoom.passages)
							{
								if (passage0.side==previousSideRequired)
								{
									requiredPassage.sisterPassage = passage0;
									requiredPassage.nextLevelContainer = requiredPassage.nextRoom.gameObject;
									(requiredPassage.sisterPassage.GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage).sisterPassage = requiredPassage;
									(requiredPassage.sisterPassage.GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage).nextLevelContainer = lc.currentLevelContainer;
									break;
								}
							}
							lc.passageHeroIsEntering = requiredPassage;
						}
						switch (requiredPassage.side)
						{
							case LevelCreatorPassageSide.Right:
								Vector2 rightMostFloorVector0 = default(Vector2);
								bool isFirst0 = false;
								foreach (Vector2 floorVector3 in lc.floorVectors)
								{
									if ((!isFirst0 || !(floorVector3.x <= (rightMostFloorVector0).x)))
									{
										rightMostFloorVector0 = floorVector3;
										isFirst0 = true;
									}
								}
								if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.HydraLair) rightMostFloorVector0 += new Vector2(0, 2);
								if (hasElevatorPassageVector) rightMostFloorVector0 = elevatorPassageVector;
								lc.passageFloorVectors.Add(rightMostFloorVector0);
								lc.pinwheelYs.Add((int)rightMostFloorVector0.y);
								for (x = 0; x < 3; x++)
								{
									lc.floorVectors.Add(rightMostFloorVector0+new Vector2(1+x, 0));
									lc.passageFloorVectors.Add(rightMostFloorVector0+new Vector2(1+x, 0));
								}
								lc.rightMostPassageFloorVector = rightMostFloorVector0+new Vector2(3, 0);
								LevelCreatorRoom roomToCreate0 = null;
								if (lc.upcomingRoomsToCreate.Count==0) lc.SetUpcomingRoomsFromRandomSequence();
								roomToCreate0 = lc.upcomingRoomsToCreate[0];
								lc.upcomingRoomsToCreate.RemoveAt(0);
								requiredPassage.nextRoom = roomToCreate0;
								pftb = ((GameObject)UnityEngine.Object.Instantiate(lc.passageFadeToBlackPrefab, (rightMostFloorVector0+new Vector2(2, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(PassageFadeToBlack)) as PassageFadeToBlack;
								pftb.gameObject.name = "PassageFadeToBlack Right";
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 rightFadeAngles = pftb.transform.localEulerAngles;
								rightFadeAngles.z = 270;
								pftb.transform.localEulerAngles = rightFadeAngles;
								pftb.passage = requiredPassage;
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, 1));
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, 0));
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, -1));
								requiredPassage.heroSpawnVector = rightMostFloorVector0+new Vector2(1, 0);
								requiredPassage.fadeToBlack = pftb;
								if (requiredPassage.startLocked)
								{
									lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (rightMostFloorVector0+new Vector2(1, 0))*lc.scale, Quaternion.identity);
									lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								}
								InvisibleCoinWall icw0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.invisibleCoinWall, (rightMostFloorVector0+new Vector2(1, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(InvisibleCoinWall)) as InvisibleCoinWall;
								icw0.sideOfRoom = "right";
								icw0.transform.parent = lc.currentLevelContainer.transform;
								rows.Add((int)rightMostFloorVector0.y);
								break;
							case LevelCreatorPassageSide.Left:
								Vector2 leftMostFloorVector0 = default(Vector2);
								bool isFirst1 = false;
								foreach (Vector2 floorVector4 in lc.floorVectors)
								{
									if ((!isFirst1 || !(floorVector4.x >= (leftMostFloorVector0).x)))
									{
										leftMostFloorVector0 = floorVector4;
										isFirst1 = true;
									}
								}
								lc.passageFloorVectors.Add(leftMostFloorVector0);
								for (x = 0; x < 3; x++)
								{
									lc.floorVectors.Add(leftMostFloorVector0-new Vector2(1+x, 0));
									lc.passageFloorVectors.Add(leftMostFloorVector0-new Vector2(1+x, 0));
								}
								lc.leftMostPassageFloorVector = leftMostFloorVector0-new Vector2(3, 0);
								lc.pinwheelYs.Add((int)lc.leftMostPassageFloorVector.y);
								pftb = ((GameObject)UnityEngine.Object.Instantiate(lc.passageFadeToBlackPrefab, (leftMostFloorVector0-new Vector2(2, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(PassageFadeToBlack)) as PassageFadeToBlack;
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 leftFadeAngles = pftb.transform.localEulerAngles;
								leftFadeAngles.z = 90;
								pftb.transform.localEulerAngles = leftFadeAngles;
								foreach (Hero hero2 in hero.ui.gameInfo.heroes)
								{
									hero2.soulPassagePoint = pftb.soulPoint;
								}
								pftb.passage = requiredPassage;
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, 1));
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, 0));
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, -1));
								requiredPassage.heroSpawnVector = leftMostFloorVector0-new Vector2(1, 0);
								requiredPassage.fadeToBlack = pftb;
								InvisibleCoinWall icw1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.invisibleCoinWall, (leftMostFloorVector0-new Vector2(1, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(InvisibleCoinWall)) as InvisibleCoinWall;
								icw1.sideOfRoom = "left";
								Vector3 coinWallScale = icw1.transform.localScale;
								coinWallScale.x *= -1;
								icw1.transform.localScale = coinWallScale;
								icw1.transform.parent = lc.currentLevelContainer.transform;
								break;

						}
					}
					else if (tag0 == "Waypoint")
					{
						if (lc.roomsCreated.Count==1 && lc.roomsClearedInPreviousGame==0)
						{
						}
						else
						{
							waypoint = ((GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Waypoint)) as Waypoint;
							InitWaypoint(waypoint, spawnableVector);
						}
					}
					else if (tag0 == "Pinwheel")
					{
						pinwheel = UnityEngine.Object.Instantiate(requiredObject0).GetComponent(typeof(Pinwheel)) as Pinwheel;
						lc.InitialisePinwheel(pinwheel);
					}
					else if (tag0 == "HydraLair")
					{
						spawnZaeries = false;
						spawnableVector = lc.GetRightMostSpawnableVector();
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(4, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(4, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(4, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(5, -1));
						lc.floorVectors.Add(spawnableVector+new Vector2(5, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(5, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(5, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(6, -1));
						lc.floorVectors.Add(spawnableVector+new Vector2(6, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(6, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(6, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(7, -1));
						lc.floorVectors.Add(spawnableVector+new Vector2(7, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(7, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(7, 2));
						lc.floorVectors.Add(spawnableVector+new Vector2(8, -1));
						lc.floorVectors.Add(spawnableVector+new Vector2(8, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(8, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(8, 2));
						List<TreasureChest> chests0 = new List<TreasureChest>();
						TreasureChest chest2 = null;
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
						{
							Vector2 pos2 = default(Vector2);
							for (int i4 = 0; i4 < hero.ui.gameInfo.heroes.Count; i4++)
							{
								pos2 = (spawnableVector+new Vector2(3-i4, 1)-new Vector2(0, 1.5f))*lc.scale;
								chest2 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, pos2, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
								chest2.transform.parent = lc.currentLevelContainer.transform;
								chest2.lockedByBoss = true;
								chest2.Init(hero);
								chests0.Add(chest2);
							}
						}
						HydraLairRoom room0 = (lc.roomToCreate.GetComponent(typeof(HydraLairRoom)) as HydraLairRoom);
						GameObject topBlocker0 = (GameObject)UnityEngine.Object.Instantiate(room0.wallBlockPrefab, (spawnableVector+new Vector2(5, 3))*lc.scale, Quaternion.identity);
						topBlocker0.name = "HydraCeilingBlock";
						Vector3 blockerScale = topBlocker0.transform.localScale;
						blockerScale.x = 5.25f;
						topBlocker0.transform.localScale = blockerScale;
						(topBlocker0.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).enabled = false;
						topBlocker0.transform.parent = lc.currentLevelContainer.transform;
						GameObject grimeContainer0 = (GameObject)UnityEngine.Object.Instantiate(room0.grimeContainerPrefab, (spawnableVector+new Vector2(4, -1))*lc.scale, Quaternion.identity);
						grimeContainer0.transform.parent = lc.currentLevelContainer.transform;
						GameObject grimeOnBlocks0 = (GameObject)UnityEngine.Object.Instantiate(room0.grimeOnBlocksPrefab, (spawnableVector+new Vector2(4, -1))*lc.scale+new Vector2(0.75f, 0), Quaternion.identity);
						Vector3 leftGrimeAngles = grimeOnBlocks0.transform.localEulerAngles;
						leftGrimeAngles.z = 270;
						grimeOnBlocks0.transform.localEulerAngles = leftGrimeAngles;
						grimeOnBlocks0.transform.parent = lc.currentLevelContainer.transform;
						grimeOnBlocks0 = (GameObject)UnityEngine.Object.Instantiate(room0.grimeOnBlocksPrefab, (spawnableVector+new Vector2(9, -1))*lc.scale-new Vector2(0.75f, 0), Quaternion.identity);
						Vector3 rightGrimeAngles = grimeOnBlocks0.transform.localEulerAngles;
						rightGrimeAngles.z = 90;
						grimeOnBlocks0.transform.localEulerAngles = rightGrimeAngles;
						grimeOnBlocks0.transform.parent = lc.currentLevelContainer.transform;
						grimeOnBlocks0 = (GameObject)UnityEngine.Object.Instantiate(room0.grimeOnBlocksPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(1.5f, 0.75f), Quaternion.identity);
						Vector3 bottomGrimeScale = grimeOnBlocks0.transform.localScale;
						bottomGrimeScale.x = 12;
						grimeOnBlocks0.transform.localScale = bottomGrimeScale;
						grimeOnBlocks0.transform.parent = lc.currentLevelContainer.transform;
						GameObject splashCreatorObj0 = ((GameObject)Instantiate(room0.splashCreatorPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity));
						splashCreatorObj0.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterBubbles0 = ((GameObject)Instantiate(room0.waterBubblesPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale+new Vector2(7.018991f, -4.224271f), Quaternion.identity));
						waterBubbles0.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterContainer0 = ((GameObject)Instantiate(room0.waterContainerPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity));
						waterContainer0.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterPopper0 = ((GameObject)Instantiate(room0.waterSurfacePoppingPrefab, (spawnableVector+new Vector2(6, 0))*lc.scale+new Vector2(1.5f, -1.5f), Quaternion.identity));
						waterPopper0.transform.parent = lc.currentLevelContainer.transform;
						GameObject blackFader0 = ((GameObject)Instantiate(room0.fadeToBlackPrefab, (spawnableVector+new Vector2(5, -1))*lc.scale, Quaternion.identity));
						Vector3 leftFaderAngles = blackFader0.transform.localEulerAngles;
						leftFaderAngles.z = -270;
						blackFader0.transform.localEulerAngles = leftFaderAngles;
						blackFader0.transform.parent = lc.currentLevelContainer.transform;
						blackFader0 = ((GameObject)Instantiate(room0.fadeToBlackPrefab, (spawnableVector+new Vector2(8, -1))*lc.scale, Quaternion.identity));
						Vector3 rightFaderAngles = blackFader0.transform.localEulerAngles;
						rightFaderAngles.z = 270;
						blackFader0.transform.localEulerAngles = rightFaderAngles;
						blackFader0.transform.parent = lc.currentLevelContainer.transform;
						blackFader0 = ((GameObject)Instantiate(room0.fadeToBlackPrefab, (spawnableVector+new Vector2(6, -1))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
						Vector3 bottomFaderAngles = blackFader0.transform.localEulerAngles;
						bottomFaderAngles.z = 180;
						blackFader0.transform.localEulerAngles = bottomFaderAngles;
						Vector3 bottomFaderScale = blackFader0.transform.localScale;
						bottomFaderScale.x = 12;
						blackFader0.transform.localScale = bottomFaderScale;
						blackFader0.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterDamageTrigger0 = ((GameObject)Instantiate(room0.waterDamageTriggerPrefab, (spawnableVector+new Vector2(6, -1))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
						Vector3 triggerAngles = waterDamageTrigger0.transform.localEulerAngles;
						triggerAngles.z = -180;
						waterDamageTrigger0.transform.localEulerAngles = triggerAngles;
						waterDamageTrigger0.transform.parent = lc.currentLevelContainer.transform;
						(waterDamageTrigger0.GetComponent(typeof(HydraWaterDamageTrigger)) as HydraWaterDamageTrigger).damage = lc.hydraStats.damage;
						GameObject waterGlow0 = (GameObject)Instantiate(room0.waterGlowPrefab, (spawnableVector+new Vector2(6, 0))*lc.scale+new Vector2(1.5f, -1.432495f), Quaternion.identity);
						waterGlow0.transform.parent = lc.currentLevelContainer.transform;
						HydraManager manager0 = ((GameObject)Instantiate(room0.managerPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(HydraManager)) as HydraManager;
						manager0.transform.parent = lc.currentLevelContainer.transform;
						float healthAverage0 = 0.666f;
						Hydra hydra0 = null;
						hydra0 = ((GameObject)Instantiate(room0.hydraPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(-0.87f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra0.hero = hero;
						hydra0.number = 1;
						hydra0.head.hydra = hydra0;
						hydra0.baseDamage = lc.hydraStats.damage;
						hydra0.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage0);
						hydra0.health = hydra0.maxHealth;
						hydra0.transform.parent = lc.currentLevelContainer.transform;
						Vector3 firstHeadSpotPosition = hydra0.head.headSpot.transform.localPosition;
						firstHeadSpotPosition.y -= 2;
						hydra0.head.headSpot.transform.localPosition = firstHeadSpotPosition;
						foreach (TreasureChest chest3 in chests0)
						{
							hydra0.treasureChests.Add(chest3);
						}
						manager0.hydras[0] = hydra0;
						hydra0 = ((GameObject)Instantiate(room0.hydraPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(1.5f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra0.hero = hero;
						hydra0.number = 2;
						hydra0.head.hydra = hydra0;
						hydra0.baseDamage = lc.hydraStats.damage;
						hydra0.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage0);
						hydra0.health = hydra0.maxHealth;
						hydra0.transform.parent = lc.currentLevelContainer.transform;
						foreach (TreasureChest chest4 in chests0)
						{
							hydra0.treasureChests.Add(chest4);
						}
						manager0.hydras[1] = hydra0;
						hydra0 = ((GameObject)Instantiate(room0.hydraPrefab, (spawnableVector+new Vector2(7, -2))*lc.scale+new Vector2(0.8f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra0.hero = hero;
						hydra0.number = 3;
						hydra0.head.hydra = hydra0;
						hydra0.baseDamage = lc.hydraStats.damage;
						hydra0.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage0);
						hydra0.health = hydra0.maxHealth;
						hydra0.transform.parent = lc.currentLevelContainer.transform;
						Vector3 thirdHeadSpotPosition = hydra0.head.headSpot.transform.localPosition;
						thirdHeadSpotPosition.y += 2;
						hydra0.head.headSpot.transform.localPosition = thirdHeadSpotPosition;
						foreach (TreasureChest chest5 in chests0)
						{
							hydra0.treasureChests.Add(chest5);
						}
						manager0.hydras[2] = hydra0;
						manager0.Init(hero);
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else
					{
						GameObject monster1 = (GameObject)UnityEngine.Object.Instantiate(requiredObject0, spawnableVector*lc.scale, Quaternion.identity);
						Monster monsterComponent0 = (monster1.GetComponent(typeof(Monster)) as Monster);
						if (monsterComponent0)
						{
							Monster.InitMonster(monsterComponent0, hero, true);
							CreateEliteChestForMonster(monsterComponent0, spawnableVector);
						}
						monster1.transform.parent = lc.currentLevelContainer.transform;
						lc.spawnableVectors.Remove(spawnableVector);
					}
				}
			}
			step++;
		}
		else if (currentStep == 4)
		{
			foreach (Vector2 floorVector5 in lc.floorVectors)
			{
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(0, 1));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(1, 1));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(1, 0));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(1, -1));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(0, -1));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(-1, -1));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(-1, 0));
				lc.AddWallVectorIfNeeded(floorVector5, new Vector2(-1, 1));
			}
			step++;
		}
		else if (currentStep == 5)
		{
			foreach (Vector2 wallVector0 in lc.wallVectors)
			{
				wall = (GameObject)UnityEngine.Object.Instantiate(lc.wallPrefab, new Vector3(wallVector0.x*lc.scale, wallVector0.y*lc.scale, 0), Quaternion.identity);
				wall.transform.parent = lc.currentLevelContainer.transform;
				if (lc.vectorsWithHiddenSprites.Contains(wallVector0)) (wall.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).enabled = false;
				WallBlock wallComponent0 = (wall.GetComponent(typeof(WallBlock)) as WallBlock);
				if (lc.wallVectors.Contains(wallVector0+new Vector2(0, 1))) wallComponent0.boxColliders[1].enabled = true;
				if (lc.wallVectors.Contains(wallVector0+new Vector2(1, 0))) wallComponent0.boxColliders[2].enabled = true;
				if (lc.wallVectors.Contains(wallVector0+new Vector2(0, -1))) wallComponent0.boxColliders[3].enabled = true;
				if (lc.wallVectors.Contains(wallVector0+new Vector2(-1, 0))) wallComponent0.boxColliders[4].enabled = true;
			}
			step++;
		}
		else if (currentStep == 6)
		{
			foreach (Vector2 floorVector6 in lc.floorVectors)
			{
				floorTile = (GameObject)UnityEngine.Object.Instantiate(lc.backgroundRoomTilePrefab, new Vector3(floorVector6.x*lc.scale, floorVector6.y*lc.scale, 0), Quaternion.identity);
				floorTile.transform.parent = lc.currentLevelContainer.transform;
			}
			step++;
		}
		else if (currentStep == 7)
		{
			if (lc.roomToCreate && lc.roomToCreate.monstersToSpawn!=Vector2.zero && !attackOfTheZaeries)
			{
				totalMonsters = 0;
				smallKeyHasBeenGivenToAMonster = false;
				if (hero.ui.devConsole.monstersToSpawn>0) monstersToSpawn = hero.ui.devConsole.monstersToSpawn;
				else
				{
					monstersToSpawn = lc.roomsCreated.Count+lc.roomsClearedInPreviousGame;
					if (hero.ui.punisher.finalPunishments.RoomsContainDoubleEnemies()) monstersToSpawn *= 2;
				}
				while (totalMonsters<monstersToSpawn && lc.spawnableVectors.Count!=0)
				{
					monster = lc.monsterPrefabs[UnityEngine.Random.Range(0, lc.monsterPrefabs.Count)];
					if (monster.tag == "Pinwheel") lc.InitialisePinwheel((UnityEngine.Object.Instantiate(monster).GetComponent(typeof(Pinwheel)) as Pinwheel)); else
					{
						Vector2 monsterVector = lc.spawnableVectors[UnityEngine.Random.Range(0, lc.spawnableVectors.Count)];
						Monster monsterComponent1 = (((GameObject)UnityEngine.Object.Instantiate(monster, monsterVector*lc.scale-new Vector2(0, 0.25f), Quaternion.identity)).GetComponent(typeof(Monster)) as Monster);
						Monster.InitMonster(monsterComponent1, hero, true);
						monsterComponent1.transform.parent = lc.currentLevelContainer.transform;
						CreateEliteChestForMonster(monsterComponent1, monsterVector);
						lc.spawnableVectors.Remove(monsterVector);
						totalMonsters += 1;
						Vector3 monsterPosition = monsterComponent1.transform.position;
						monsterPosition.x += UnityEngine.Random.Range(-0.5f, 0.5f);
						monsterComponent1.transform.position = monsterPosition;
						if (!smallKeyHasBeenGivenToAMonster && lc.roomToCreate.giveSmallKeyToRandomMonster)
						{
							lc.GiveSmallKeyToMonster(monsterComponent1);
							smallKeyHasBeenGivenToAMonster = true;
						}
						else if (needToCreateKeyForJailedMerchant)
						{
							lc.GiveSmallKeyToMonster(monsterComponent1);
							needToCreateKeyForJailedMerchant = false;
						}
					}
				}
			}
			step++;
		}
		else if (currentStep == 8)
		{
			foreach (Vector2 wallVector1 in lc.wallVectors)
			{
				GameObject s0 = null;
				GameObject c0 = null;
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(0, 1)))
				{
					s0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector1*lc.scale+new Vector2(0, 2), Quaternion.identity));
					Vector3 angles = s0.transform.localEulerAngles;
					angles.z = 180;
					s0.transform.localEulerAngles = angles;
					s0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(1, 1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(0, 1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(1, 0)))
				{
					c0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector1*lc.scale+new Vector2(2, 2), Quaternion.identity));
					Vector3 angles = c0.transform.localEulerAngles;
					angles.z = 270;
					c0.transform.localEulerAngles = angles;
					c0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(1, 0)))
				{
					s0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector1*lc.scale+new Vector2(2, 0), Quaternion.identity));
					Vector3 angles = s0.transform.localEulerAngles;
					angles.z = 90;
					s0.transform.localEulerAngles = angles;
					s0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(1, -1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(1, 0)) && !lc.wallVectors.Contains(wallVector1+new Vector2(0, -1)))
				{
					c0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector1*lc.scale+new Vector2(2, -2), Quaternion.identity));
					Vector3 angles = c0.transform.localEulerAngles;
					angles.z = 180;
					c0.transform.localEulerAngles = angles;
					c0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(0, -1)))
				{
					s0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector1*lc.scale+new Vector2(0, -2), Quaternion.identity));
					Vector3 angles = s0.transform.localEulerAngles;
					angles.z = 0;
					s0.transform.localEulerAngles = angles;
					s0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(-1, -1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(0, -1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(-1, 0)))
				{
					c0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector1*lc.scale+new Vector2(-2, -2), Quaternion.identity));
					Vector3 angles = c0.transform.localEulerAngles;
					angles.z = 90;
					c0.transform.localEulerAngles = angles;
					c0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(-1, 0)))
				{
					s0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector1*lc.scale+new Vector2(-2, 0), Quaternion.identity));
					Vector3 angles = s0.transform.localEulerAngles;
					angles.z = 270;
					s0.transform.localEulerAngles = angles;
					s0.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector1+new Vector2(-1, 1)) && !lc.wallVectors.Contains(wallVector1+new Vector2(-1, 0)) && !lc.wallVectors.Contains(wallVector1+new Vector2(0, 1)))
				{
					c0 = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector1*lc.scale+new Vector2(-2, 2), Quaternion.identity));
					Vector3 angles = c0.transform.localEulerAngles;
					angles.z = 0;
					c0.transform.localEulerAngles = angles;
					c0.transform.parent = lc.currentLevelContainer.transform;
				}
			}
			step++;
		}
		else if (currentStep == 9)
		{
			if (lc.roomToCreate && lc.roomToCreate.spawnTraps)
			{
				GameObject spike0 = null;
				GameObject spikes0 = null;
				List<int> rows0 = new List<int>();
				foreach (Vector2 passageFloorVector1 in lc.passageFloorVectors)
				{
					if (!rows0.Contains((int)passageFloorVector1.y))
					{
						rows0.Add((int)passageFloorVector1.y);
					}
				}
				bool trapShouldBeCreated0 = false;
				foreach (Vector2 wallVector2 in lc.wallVectors)
				{
					if (!lc.passageWallVectors.Contains(wallVector2))
					{
						spikes0 = null;
						#region top
						trapShouldBeCreated0 = lc.TrapShouldBeCreated();
						if (lc.floorVectors.Contains(wallVector2+new Vector2(0, -1))) if (trapShouldBeCreated0 || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) spike0 = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated0) spike0 = lc.GetRandomBlockTrap();
							string tag1 = spike0.tag;
							if (tag1 == "Spikes")
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(0, -1.5f), Quaternion.identity));
								Vector3 angles = spikes0.transform.localEulerAngles;
								angles.z = 180;
								spikes0.transform.localEulerAngles = angles;
								Vector3 scale = spikes0.transform.localScale;
								scale.x = -1;
								spikes0.transform.localScale = scale;
								(spikes0.GetComponent(typeof(Spikes)) as Spikes).damage = lc.spikeTrapStats.damage;
							}
							else if (tag1 == "PoisonTrap") if (!poisonlessCols.Contains((int)wallVector2.x))
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(0, -1.312637f), Quaternion.identity));
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (spikes0) spikes0.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region left
						trapShouldBeCreated0 = lc.TrapShouldBeCreated();
						if (lc.floorVectors.Contains(wallVector2+new Vector2(-1, 0))) if (trapShouldBeCreated0 || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) spike0 = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated0) spike0 = lc.GetRandomBlockTrap();
							string tag1 = spike0.tag;
							if (tag1 == "Spikes")
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(-1.5f, 0), Quaternion.identity));
								Vector3 angles = spikes0.transform.localEulerAngles;
								angles.z = 90;
								spikes0.transform.localEulerAngles = angles;
								Vector3 scale = spikes0.transform.localScale;
								scale.x = -1;
								spikes0.transform.localScale = scale;
								spikesComponent = (spikes0.GetComponent(typeof(Spikes)) as Spikes);
								spikesComponent.damage = lc.spikeTrapStats.damage;
								spikesComponent.facingWest = true;
							}
							else if (tag1 == "PoisonTrap") if (!rows0.Contains((int)wallVector2.y) && !poisonlessRows.Contains((int)wallVector2.y))
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(-1.312637f, 0), Quaternion.identity));
								Vector3 angles = spikes0.transform.localEulerAngles;
								angles.z = 270;
								spikes0.transform.localEulerAngles = angles;
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (spikes0) spikes0.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region right
						trapShouldBeCreated0 = lc.TrapShouldBeCreated();
						if (lc.floorVectors.Contains(wallVector2+new Vector2(1, 0))) if (trapShouldBeCreated0 || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) spike0 = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated0) spike0 = lc.GetRandomBlockTrap();
							string tag2 = spike0.tag;
							if (tag2 == "Spikes")
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
								Vector3 angles = spikes0.transform.localEulerAngles;
								angles.z = 270;
								spikes0.transform.localEulerAngles = angles;
								spikesComponent = (spikes0.GetComponent(typeof(Spikes)) as Spikes);
								spikesComponent.damage = lc.spikeTrapStats.damage;
								spikesComponent.facingEast = true;
							}
							else if (tag2 == "PoisonTrap") if (!rows0.Contains((int)wallVector2.y) && !poisonlessRows.Contains((int)wallVector2.y))
							{
								spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(1.312637f, 0), Quaternion.identity));
								Vector3 angles = spikes0.transform.localEulerAngles;
								angles.z = 90;
								spikes0.transform.localEulerAngles = angles;
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(spikes0.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (spikes0) spikes0.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region bottom
						if (attackOfTheZaeries && lc.floorVectors.Contains(wallVector2+new Vector2(0, 1)))
						{
							spike0 = lc.blockTrapPrefabs[0];
							spikes0 = ((GameObject)UnityEngine.Object.Instantiate(spike0, wallVector2*lc.scale+new Vector2(0, 1.5f), Quaternion.identity));
							Vector3 angles = spikes0.transform.localEulerAngles;
							angles.z = 0;
							spikes0.transform.localEulerAngles = angles;
							Vector3 scale = spikes0.transform.localScale;
							scale.x = 1;
							spikes0.transform.localScale = scale;
							(spikes0.GetComponent(typeof(Spikes)) as Spikes).damage = lc.spikeTrapStats.damage;
							spikes0.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
					}
				}
				Monster zaerie0 = null;
				if (spawnZaeries)
				{
					foreach (Vector2 floorVector7 in lc.floorVectors)
					{
						if (!lc.wallVectors.Contains(floorVector7-new Vector2(0, 1)) && lc.WeShouldSpawnAZaerie())
						{
							zaerie0 = ((GameObject)UnityEngine.Object.Instantiate(lc.zaeriePrefab, floorVector7*lc.scale, Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
							zaerie0.transform.parent = lc.currentLevelContainer.transform;
							Monster.InitMonster((zaerie0.GetComponent(typeof(Monster)) as Monster), hero, true);
						}
					}
				}
				if (attackOfTheZaeries)
				{
					List<Monster> zaeries0 = new List<Monster>();
					foreach (Vector2 floorVector8 in lc.floorVectors)
					{
						if (!lc.wallVectors.Contains(floorVector8-new Vector2(0, 1)) && !(UnityEngine.Random.Range(0, 1f)>0.3f))
						{
							zaerie0 = ((GameObject)UnityEngine.Object.Instantiate(lc.zaeriePrefab, floorVector8*lc.scale, Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
							zaeries0.Add(zaerie0);
							zaerie0.transform.parent = lc.currentLevelContainer.transform;
							Monster.InitMonster((zaerie0.GetComponent(typeof(Monster)) as Monster), hero, true);
						}
					}
					lc.GiveSmallKeyToMonster(zaeries0[UnityEngine.Random.Range(0, zaeries0.Count)]);
				}
			}
			step++;
		}
		else if (currentStep == 10)
		{
			lc.roomsCreated.Add(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom);
			lc.roomToCreate.transform.parent = this.transform;
			if (lc.passageHeroIsEntering) lc.PositionHeroOnPassage();
			if (jazza) jazza.Init(hero);
			lc.UpdateRoomNameGUI();
			if (hero.ui.roomName.GetComponent<GUIText>().text != "Home")
			{
				CombatLog combatLog = hero.ui.combatLog;
				combatLog.AddEntry(string.Empty);
				combatLog.AddEntryWithTextures("You entered "+hero.ui.roomName.GetComponent<GUIText>().text+".", combatLog.wallTexture, combatLog.heroTexture, combatLog.wallTexture);
			}
			UnityEngine.Debug.Log("Entered "+hero.ui.roomName.GetComponent<GUIText>().text+".");
			foreach (Hero hero3 in hero.ui.gameInfo.heroes)
			{
				hero3.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			hero.ui.loadingBar.Invoke("Hide", 0.1f);
			hero.ui.cameraContainer.enabled = true;
			Challenge challenge = ChallengeManager.Get().currentChallenge;
			if (challenge.type == ChallengeType.DoubleSpeedChallenge) TimeScaleHelper.SetTimeScale(1);
			if (challenge.type != ChallengeType.None)
			{
				int roomsReached = hero.levelCreator.roomsClearedInPreviousGame+hero.levelCreator.roomsCreated.Count-2;
				bool needsSaving = false;
				if (roomsReached+1 > challenge.highestRoomReached) needsSaving = true;
				if (challenge.highestRoomReached < roomsReached+1) challenge.highestRoomReached = roomsReached+1;
				if (challenge.timeAchieved == 0 && challenge.highestRoomReached == 30)
				{
					ChallengeManager.Get().currentChallenge.timeAchieved = LocalAchievementManager.GetUnixTimestampFromDateTime(DateTime.Now);
					needsSaving = true;
				}
				if (needsSaving) ChallengeManager.Get().SaveToDisk(hero);
			}
			UpdateChallengeInfo(hero);
			if (challenge.highestRoomReached >= 30)
			{
				GUIText challengeText = hero.ui.challengeInfo.GetComponent(typeof(GUIText)) as GUIText;
				challengeText.text = challenge.title+": <color="+Coin.fontColor+">Complete!</color>";
				RoomNumber challengeNumber = hero.ui.challengeInfo.GetComponent(typeof(RoomNumber)) as RoomNumber;
				Rect challengeInset = challengeNumber.background.pixelInset;
				challengeInset.width = -(challengeText.GetScreenRect().width+20);
				challengeNumber.background.pixelInset = challengeInset;
			}
			TimeScaleHelper.SetTimeScale(1);
			lc.FinishCreatingRoomAndReveal();
			UnityEngine.Object.Destroy(this.GetComponent(typeof(RoomCreator)) as RoomCreator);
		}
	}

	public static void UpdateChallengeInfo(Hero hero)
	{
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.None)
		{
			GUIText challengeText = hero.ui.challengeInfo.GetComponent(typeof(GUIText)) as GUIText;
			RoomNumber challengeNumber = hero.ui.challengeInfo.GetComponent(typeof(RoomNumber)) as RoomNumber;
			challengeText.text = ChallengeManager.Get().currentChallenge.title;
			Rect challengeInset = challengeNumber.background.pixelInset;
			challengeInset.width = -(challengeText.GetScreenRect().width+20);
			challengeNumber.background.pixelInset = challengeInset;
			Vector2 challengeOffset = challengeText.pixelOffset;
			challengeOffset.y = -19;
			challengeText.pixelOffset = challengeOffset;
			challengeInset = challengeNumber.background.pixelInset;
			challengeInset.y = -10;
			challengeNumber.background.pixelInset = challengeInset;
			GUIText roomNameText = hero.ui.roomName.GetComponent(typeof(GUIText)) as GUIText;
			Vector2 roomNameOffset = roomNameText.pixelOffset;
			roomNameOffset.y = -52;
			roomNameText.pixelOffset = roomNameOffset;
			RoomNumber roomNameNumber = hero.ui.roomName.GetComponent(typeof(RoomNumber)) as RoomNumber;
			Rect roomNameInset = roomNameNumber.background.pixelInset;
			roomNameInset.y = -43;
			roomNameNumber.background.pixelInset = roomNameInset;
			if (!hero.ui.challengeInfo.gameObject.activeSelf) hero.ui.challengeInfo.gameObject.SetActive(true);
		}
	}
}
