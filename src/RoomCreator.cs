/*
 * Builds one room of the level on a grid, spread over several frames. CreateRoom resets the
 * per-room state and enables this component. Each Update call then runs one numbered step: laying
 * out floor cells and the cells objects stand on, placing the heroes, spawning the room's required
 * objects, then walls, floor tiles, monsters, edge fades and traps, and finally registering the
 * room and destroying this component. Grid cells are Vector2 coordinates held in lists on lc and
 * turned into world positions by multiplying by lc.scale. Later steps read what earlier steps
 * wrote: walls come from the final floor list, and traps and monsters come from the spawnable and
 * wall lists. UpdateChallengeInfo positions the challenge title and room name labels and can also
 * be called on its own.
 */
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
	/// <summary>
	/// Current build step. CreateRoom sets it to -1, and each Update runs the branch for the
	/// current value and then advances it, one step per frame. Step 10 ends the build by destroying
	/// this component.
	/// </summary>
	public int step;
	/// <summary>
	/// Set to 10 by CreateRoom, the number of the last step; this class only writes it.
	/// </summary>
	public int totalSteps;
	/// <summary>
	/// Controls whether step 9 scatters zaeries over cells that have no wall below them. CreateRoom
	/// turns it on. The treasure shop, finale, kidnapping boss and hydra layouts and the
	/// attack-of-the-zaeries room turn it off.
	/// </summary>
	public bool spawnZaeries;
	/// <summary>
	/// Rows and columns where step 9 places no poison traps. The finale and kidnapping boss layouts
	/// fill them and CreateRoom clears them. Columns are checked only for ceiling traps and rows
	/// only for side traps.
	/// </summary>
	public List<int> poisonlessRows = new List<int>();
	public List<int> poisonlessCols = new List<int>();
	public GameObject roomName;
	public GameObject levelContainer;
	/// <summary>
	/// Monster count written into roomToCreate.monstersToSpawn in step 0 when the room asks for
	/// monsters.
	/// </summary>
	public int newMonstersToSpawn;
	/// <summary>
	/// Set in step 0 when the room prefab is AttackOfTheZaeries. It makes the layout taller, forces
	/// the first block trap prefab, adds floor spikes, and replaces normal monster spawning with a
	/// zaerie swarm.
	/// </summary>
	public bool attackOfTheZaeries;
	/// <summary>
	/// Scratch list for the attack-of-the-zaeries layout: the cells one, two and three rows above
	/// every base floor cell.
	/// </summary>
	public List<Vector2> extraFloorVectors = new List<Vector2>();
	/// <summary>
	/// Cell picked for the current required object in step 3. Several branches replace it with the
	/// rightmost spawnable cell, and from that point the branch measures its offsets from the
	/// replacement.
	/// </summary>
	public Vector2 spawnableVector;
	/// <summary>
	/// Cell the heroes are placed on in step 2. It is removed from the spawnable cells so that
	/// nothing else spawns on top of them.
	/// </summary>
	public Vector2 heroVector;
	public GameObject lockedBlock;
	/// <summary>
	/// Bottom exit of an elevator shaft. While hasElevatorPassageVector is set, a right-side
	/// passage starts from this cell instead of the rightmost floor cell.
	/// </summary>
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
	/// <summary>
	/// Row counter for the elevator shaft loop. It is kept as a field, but it is only meaningful
	/// inside that loop.
	/// </summary>
	public int shaftRow;
	public Elevator elevator;
	public ElevatorDoor elevatorDoor;
	/// <summary>
	/// col and row are loop counters for laying out the Jazza lair. They keep their last values
	/// after the loops end.
	/// </summary>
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
	/// <summary>
	/// Number of monsters placed so far by the step 7 loop. Pinwheel picks do not count.
	/// </summary>
	public int totalMonsters;
	/// <summary>
	/// Ensures the room's random small key goes to only one monster in step 7.
	/// </summary>
	public bool smallKeyHasBeenGivenToAMonster;
	/// <summary>
	/// Target monster count for step 7. It comes from the dev console when that is above zero;
	/// otherwise it is the rooms built so far plus the rooms cleared in the previous game, doubled
	/// under the double-enemies punishment.
	/// </summary>
	public int monstersToSpawn;
	public GameObject monster;
	/// <summary>
	/// Set when a jailed merchant is placed in step 3. Step 7 clears it after giving one monster
	/// the small key for the jail.
	/// </summary>
	public bool needToCreateKeyForJailedMerchant;
	
	/// <summary>
	/// Starts building a new room. It resets the per-room state and enables this component, so the
	/// work continues in Update one step per frame.
	/// </summary>
	public virtual void CreateRoom()
	{
		// The lookup runs only while lc is unset, so hero, lc and roomName are resolved on the
		// first call and reused on later calls.
		if (!lc)
		{
			hero = Hero.GetHero();
			// Uses the hero's own levelCreator when it has one and falls back to
			// LevelCreator.GetLevelCreator otherwise.
			lc = ((!hero.levelCreator) ? LevelCreator.GetLevelCreator() : hero.levelCreator);
			roomName = hero.ui.roomName;
		}
		// Camera following stays off while the room is built; step 10 turns it back on.
		hero.ui.cameraContainer.enabled = false;
		spawnZaeries = true;
		poisonlessRows.Clear();
		poisonlessCols.Clear();
		newMonstersToSpawn = 0;
		attackOfTheZaeries = false;
		needToCreateKeyForJailedMerchant = false;
		// References to the previous room's Jazza, Lady T and Mr Bigguns are dropped. Step 10 only
		// initialises jazza if step 3 spawned a new one.
		jazza = null;
		ladyT = null;
		mrBigguns = null;
		elevatorPassageVector = Vector2.zero;
		hasElevatorPassageVector = false;
		// -1 makes the first Update only advance to step 0, so building starts one frame after
		// this call. The RoomCreator on this object is then enabled so that Unity starts calling
		// Update.
		step = -1;
		totalSteps = 10;
		(this.GetComponent(typeof(RoomCreator)) as RoomCreator).enabled = true;
	}

	/// <summary>
	/// Registers a placed waypoint with the room and with the WaypointManager on the hero's UI. It
	/// is used both for Waypoint required objects and for the home waypoint in the vials area.
	/// </summary>
	public virtual void InitWaypoint(Waypoint waypoint, Vector2 spawnVector)
	{
		waypoint.transform.parent = lc.currentLevelContainer.transform;
		// Taking the cell out of the spawnable list stops later objects and monsters from
		// appearing on the waypoint.
		lc.spawnableVectors.Remove(spawnVector);
		waypointManager = (hero.ui.GetComponent(typeof(WaypointManager)) as WaypointManager);
		// Only the first waypoint placed while waypointA is empty becomes waypointA, together with
		// the room being built. Later waypoints leave it alone.
		if (!waypointManager.waypointA)
		{
			waypointManager.waypointA = waypoint;
			waypointManager.roomA = lc.roomToCreate;
		}
		waypoint.heroSpawnVector = spawnVector;
		(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).hasAWaypoint = true;
		// Each placed waypoint resets lc.chanceToSpawnWaypoint to 0.33.
		lc.chanceToSpawnWaypoint = 0.33f;			
	}

	/// <summary>
	/// Gives an elite monster a treasure chest at its spawn cell, unless a final punishment forbids
	/// chests. Monsters that are not elite get nothing.
	/// </summary>
	public virtual void CreateEliteChestForMonster(Monster monster, Vector2 spawnableVector)
	{
		if (monster.isElite && !hero.ui.punisher.finalPunishments.NoTreasureChests())
		{
			// The chest sits at the monster's cell in world units, 1.5 lower. For example, cell
			// (4, 2) with scale 3 gives (12, 4.5).
			TreasureChest chest = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, spawnableVector*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
			chest.transform.parent = lc.currentLevelContainer.transform;
			chest.lockedByElite = true;
			// The monster keeps a reference to its chest, and the chest is flagged as locked by an
			// elite.
			monster.eliteChest = chest;
			chest.Init(hero);
		}
	}

	/// <summary>
	/// Runs one build step per frame, chosen by step. Each branch ends by advancing step, and the
	/// last branch destroys this component, so Update stops after step 10.
	/// </summary>
	public virtual void Update()
	{
		// rows is rebuilt every frame and filled only in step 3, by right-side passages. The
		// jailed-merchant check therefore only sees rows of passages handled earlier in the same
		// required-object loop.
		List<int> rows = new List<int>();
		Spikes spikesComponent = null;
		// The loading bar is refreshed every frame while the room is being built.
		hero.ui.loadingBar.SetBarSize();
		// step is read once, so each frame runs exactly one branch even though that branch
		// advances step.
		int currentStep = step;
		if (currentStep == -1)
		{
			step++;
		}
		else if (currentStep == 0)
		{
			// Step 0 resets lc's per-room lists and turns the room prefab's floor layout into
			// lc.floorVectors.
			lc.state = LevelCreatorState.CreatingLevel;
			lc.vectorsWithHiddenSprites.Clear();
			// The previous room's container is hidden rather than destroyed.
			if (lc.currentLevelContainer)
			{
				lc.currentLevelContainer.SetActive(false);
			}
			// Floor and wall lists get new instances instead of Clear, so anything still holding
			// the old lists keeps the old contents.
			lc.floorVectors = new List<Vector2>();
			lc.wallVectors = new List<Vector2>();
			lc.spawnableVectors.Clear();
			lc.pinwheelXs.Clear();
			lc.pinwheelYs.Clear();
			lc.passageFloorVectors.Clear();
			lc.passageWallVectors.Clear();
			// The room prefab becomes the level container and is parented under this object. If
			// roomToCreate is null, the container stays whatever levelContainer already held.
			if (lc.roomToCreate)
			{
				levelContainer = lc.roomToCreate.gameObject;
				lc.roomToCreate.transform.parent = this.transform;
			}
			lc.currentLevelContainer = levelContainer;
			// Grid-to-world factor used by every placement below; for example, cell (2, 5) becomes
			// world (6, 15).
			lc.scale = 3;
			if (lc.roomToCreate)
			{
				// Only rooms that ask for monsters get their count overwritten. Both components
				// become the dev console count when it is above zero. Otherwise they become rooms
				// created plus rooms cleared in the previous game: with 4 created and 2 cleared,
				// the result is (6, 6).
				if (lc.roomToCreate.monstersToSpawn.x > 0)
				{
					newMonstersToSpawn = 0+lc.roomsCreated.Count+lc.roomsClearedInPreviousGame;
					if (hero.ui.devConsole.monstersToSpawn>0) lc.roomToCreate.monstersToSpawn = new Vector2(hero.ui.devConsole.monstersToSpawn, hero.ui.devConsole.monstersToSpawn);
					else lc.roomToCreate.monstersToSpawn = new Vector2(newMonstersToSpawn, newMonstersToSpawn);
				}
				lc.roomToCreate.CreateFloorVectors();
				foreach (Vector2 floorVector in lc.roomToCreate.floorVectors)
				{
					lc.floorVectors.Add(floorVector);
				}
				// The room name label is updated here and again in step 10.
				lc.UpdateRoomNameGUI();
			}
			// roomsCreated does not yet include this room, because step 10 adds it. A count of 1
			// therefore means this is the second room built.
			if (lc.roomsCreated.Count==1) hero.ui.punisher.UpdateConversation();
			attackOfTheZaeries = (lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries;
			if (attackOfTheZaeries)
			{
				spawnZaeries = false;
				extraFloorVectors.Clear();
				// Every base floor cell is extended three cells upward; for example, (5, 2) adds
				// (5, 3), (5, 4) and (5, 5). The Contains check drops cells that are already floor
				// when the lists are merged.
				foreach (Vector2 baseFloorVector in lc.floorVectors)
				{
					extraFloorVectors.Add(baseFloorVector+new Vector2(0, 1));
					extraFloorVectors.Add(baseFloorVector+new Vector2(0, 2));
					extraFloorVectors.Add(baseFloorVector+new Vector2(0, 3));
				}
				foreach (Vector2 extraFloorVector in extraFloorVectors)
				{
					if (!lc.floorVectors.Contains(extraFloorVector))
					{
						lc.floorVectors.Add(extraFloorVector);
					}
				}
				// Ten random picks. A picked cell whose eight neighbours are all floor is removed,
				// leaving a one-cell gap inside open floor. Cells on an edge fail the test and
				// stay, and a cell can be picked more than once.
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
			// Step 1 marks a floor cell as spawnable when the cell directly below it is not floor.
			// With floor at (3, 1) and (3, 2), only (3, 1) qualifies. Every later placement draws
			// from these cells.
			foreach (Vector2 floorVector in lc.floorVectors)
			{
				if (!lc.floorVectors.Contains(floorVector+new Vector2(0, -1)))
				{
					lc.spawnableVectors.Add(floorVector);
				}
			}
			step++;
		}
		else if (currentStep == 2)
		{
			// Without a roomToCreate, heroVector keeps the value it had for the previous room.
			if (lc.roomToCreate) heroVector = lc.GetLeftMostSpawnableVector();
			// All heroes are frozen as kinematic, stopped, and placed on the same cell, 0.25 below
			// its world centre. Step 10 makes them dynamic again.
			foreach (Hero thisHero in hero.ui.gameInfo.heroes)
			{
				thisHero.GetComponent<Rigidbody2D>().isKinematic = true;
				thisHero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				thisHero.transform.position = heroVector*lc.scale-new Vector2(0, 0.25f);
			}
			hero.ui.cameraContainer.transform.position = hero.transform.position;
			lc.spawnableVectors.Remove(heroVector);
			// Cleared before step 3, so only a passage of this room that links back to the
			// previous room can set it again for step 10 to use.
			lc.passageHeroIsEntering = null;
			step++;
		}
		else if (currentStep == 3)
		{
			// Step 3 spawns each of the room's required objects in list order. Each one draws a
			// random spawnable cell first, and branches are chosen by the object's tag.
			if (lc.roomToCreate && lc.roomToCreate.requiredObjects.Count!=0)
			{
				foreach (GameObject requiredObject in lc.roomToCreate.requiredObjects)
				{
					// When the spawnable cells run out, the object is skipped with a warning
					// instead of being placed.
					if (lc.spawnableVectors.Count == 0)
					{
						UnityEngine.Debug.LogWarning("Can't spawn "+requiredObject.name);
						continue;
					}
					spawnableVector = lc.spawnableVectors[UnityEngine.Random.Range(0, lc.spawnableVectors.Count)];
					string requiredTag = requiredObject.tag;
					if (requiredTag == "LevelUpStatue")
					{
						// A statue appears only if some hero has a soul group or has at least half
						// its maximum souls. With maxSouls 10, 5 souls qualifies and 4 does not.
						bool anyHeroCanLevelUp = false;
						foreach (Hero thisHero in hero.ui.gameInfo.heroes)
						{
							if (thisHero.soulGroups.Count>0 || !(thisHero.souls<thisHero.maxSouls*0.5f))
							{
								anyHeroCanLevelUp = true;
								break;
							}
						}
						if (anyHeroCanLevelUp)
						{
							LevelUpStatue statue = ((GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(LevelUpStatue)) as LevelUpStatue;
							statue.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
						}
					}
					else if (requiredTag == "MerchantJailPlaceholder")
					{
						// A merchant jail needs at least two rooms built or cleared before this
						// one, a hero with 100 or more coins, and no punishment that forbids
						// merchants.
						if (lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=2 && hero.coins>=100 && !hero.ui.punisher.finalPunishments.NoMerchants())
						{
							List<Vector2> leftWalls = new List<Vector2>();
							List<Vector2> viableWalls = new List<Vector2>();
							// Collects floor cells with no floor directly to their right, which is
							// the right-hand end of each run of floor.
							foreach (Vector2 floorVector in lc.floorVectors)
							{
								if (!lc.floorVectors.Contains(floorVector+new Vector2(1, 0)))
								{
									leftWalls.Add(floorVector);
								}
							}
							List<Vector2> extraChecks = new List<Vector2>();
							// A candidate is kept when none of the seven cells the jail and its
							// walls would use is floor, its row is not a passage row in rows, and
							// no passage floor cell lies within three rows of it.
							foreach (Vector2 leftWall in leftWalls)
							{
								extraChecks.Clear();
								extraChecks.Add(leftWall+new Vector2(1, 0));
								extraChecks.Add(leftWall+new Vector2(1, 1));
								extraChecks.Add(leftWall+new Vector2(1, -1));
								extraChecks.Add(leftWall+new Vector2(2, 0));
								extraChecks.Add(leftWall+new Vector2(2, 1));
								extraChecks.Add(leftWall+new Vector2(2, -1));
								extraChecks.Add(leftWall+new Vector2(3, 0));
								bool doesNotBlockFloor = true;
								foreach (Vector2 extraCheck in extraChecks)
								{
									if (lc.floorVectors.Contains(extraCheck))
									{
										doesNotBlockFloor = false;
										break;
									}
								}
								if (doesNotBlockFloor && !rows.Contains((int)leftWall.y))
								{
									foreach (Vector2 passageFloorVector in lc.passageFloorVectors)
									{
										// A passage cell is ignored only when it is more than
										// three rows above or below. For a candidate in row 5,
										// passage cells in rows 2 to 8 reject it.
										if (passageFloorVector.y>leftWall.y+3 || !(passageFloorVector.y>=leftWall.y-3))
										{
										}
										else
										{
											doesNotBlockFloor = false;
											break;
										}
									}
									if (doesNotBlockFloor)
									{
										viableWalls.Add(leftWall);
									}
								}
							}
							if (viableWalls.Count!=0)
							{
								// The jail is carved as two floor cells to the right of the chosen
								// cell, enclosed by five recorded wall cells.
								Vector2 chosenWall = viableWalls[UnityEngine.Random.Range(0, viableWalls.Count)];
								lc.floorVectors.Add(chosenWall+new Vector2(1, 0));
								lc.floorVectors.Add(chosenWall+new Vector2(2, 0));
								// The cells are also recorded as passage floor and passage walls.
								// Step 9 then places no traps on those walls and no side poison
								// traps in this row.
								lc.passageFloorVectors.Add(chosenWall+new Vector2(1, 0));
								lc.passageFloorVectors.Add(chosenWall+new Vector2(2, 0));
								lc.passageWallVectors.Add(chosenWall+new Vector2(1, 1));
								lc.passageWallVectors.Add(chosenWall+new Vector2(1, -1));
								lc.passageWallVectors.Add(chosenWall+new Vector2(2, 1));
								lc.passageWallVectors.Add(chosenWall+new Vector2(2, -1));
								lc.passageWallVectors.Add(chosenWall+new Vector2(3, 0));
								// The locked block fills the first jail cell and the merchant
								// stands in the second, mirrored on x.
								lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (chosenWall+new Vector2(1, 0))*lc.scale, Quaternion.identity);
								lockedBlock.name = "JailedMerchantDoor";
								lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								GameObject merchant = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.wanderingMerchant, (chosenWall+new Vector2(2, 0))*lc.scale, Quaternion.identity);
								Vector3 merchantScale = merchant.transform.localScale;
								merchantScale.x *= -1;
								merchant.transform.localScale = merchantScale;
								merchant.transform.parent = lc.currentLevelContainer.transform;
								(merchant.GetComponent(typeof(Merchant)) as Merchant).InitWithType(MerchantType.Jail, hero);
								// Step 7 reads this flag and gives the key for the jail to a
								// spawned monster.
								needToCreateKeyForJailedMerchant = true;
								lc.pinwheelYs.Add((int)chosenWall.y);
							}
						}
					}
					else if (requiredTag == "TreasureShopPlaceholder")
					{
						// The treasure shop branch only moves spawnableVector to the rightmost
						// spawnable cell and turns zaeries off. Nothing is instantiated for it
						// here.
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
					}
					else if (requiredTag == "FinaleRoom")
					{
						// Builds the finale chamber to the right of the rightmost spawnable cell.
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
						// A three-cell corridor leads from the rightmost cell to the chamber. The
						// locked block placed below sits at its third cell.
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 0));
						// The chamber is a 7 by 10 block: columns 4 to 10 and rows 0 to 9,
						// relative to the rightmost cell.
						for (int x0 = 4; x0 <= 10; x0++)
						{
							for (int y0 = 0; y0 <= 9; y0++)
							{
								lc.floorVectors.Add(spawnableVector+new Vector2(x0, y0));
							}
						}
						// Three cells of row 7 and six cells in columns 5 and 9 are taken out of
						// the block.
						lc.floorVectors.Remove(spawnableVector+new Vector2(6, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(7, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(8, 7));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 5));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 5));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 3));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 3));
						lc.floorVectors.Remove(spawnableVector+new Vector2(5, 1));
						lc.floorVectors.Remove(spawnableVector+new Vector2(9, 1));
						FinaleManager finaleManager = ((GameObject)Instantiate(lc.prefabMaster.finaleManager)).GetComponent(typeof(FinaleManager)) as FinaleManager;
						finaleManager.transform.parent = lc.currentLevelContainer.transform;
						finaleManager.hero = hero;
						// Each monster spawn point is one row above one of the six cells removed
						// from columns 5 and 9.
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 6));
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 6));
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 4));
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 4));
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(5, 2));
						finaleManager.monsterSpawnPoints.Add(spawnableVector+new Vector2(9, 2));
						GameObject finaleLockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.lockedBlock, (spawnableVector+new Vector2(3, 0))*lc.scale, Quaternion.identity);
						finaleLockedBlock.transform.parent = lc.currentLevelContainer.transform;
						// No poison traps go in the row just above the chamber's top row, or in
						// the corridor end column and columns 6 to 8.
						poisonlessRows.Add((int)(spawnableVector.y+10));
						poisonlessCols.Add((int)(spawnableVector.x+3));
						poisonlessCols.Add((int)(spawnableVector.x+3+3));
						poisonlessCols.Add((int)(spawnableVector.x+3+4));
						poisonlessCols.Add((int)(spawnableVector.x+3+5));
						// Pinwheel columns and rows cover the corridor and the chamber's middle
						// columns, plus the floor row and the row above the chamber.
						lc.pinwheelXs.Add((int)(spawnableVector.x+0));
						lc.pinwheelXs.Add((int)(spawnableVector.x+1));
						lc.pinwheelXs.Add((int)(spawnableVector.x+2));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+3));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+4));
						lc.pinwheelXs.Add((int)(spawnableVector.x+3+5));
						lc.pinwheelYs.Add((int)(spawnableVector.y+0));
						lc.pinwheelYs.Add((int)(spawnableVector.y+10));
						FinaleCC finaleCC = ((GameObject)Instantiate(lc.prefabMaster.finaleCutsceneController)).GetComponent(typeof(FinaleCC)) as FinaleCC;
						finaleCC.transform.parent = lc.currentLevelContainer.transform;
						// Lady T stands at column 7, row 8. Her conversation is hidden, the finale
						// trigger is shown, and she is turned to face left.
						QuestGiver finaleLadyT = (((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (spawnableVector+new Vector2(7, 8))*lc.scale, Quaternion.identity)).GetComponent(typeof(QuestGiver))) as QuestGiver;
						finaleLadyT.conversation.gameObject.SetActive(false);
						finaleLadyT.transform.parent = lc.currentLevelContainer.transform;
						finaleLadyT.finaleTrigger.SetActive(true);
						(finaleLadyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						Vector3 ladyTScale = finaleLadyT.transform.localScale;
						ladyTScale.x = -1;
						finaleLadyT.transform.localScale = ladyTScale;
						finaleLadyT.Init(hero);
						// The old man stands beside her at column 6 with his conversation hidden.
						// Both are handed to the finale cutscene controller.
						OldMan1 finaleOldMan = (((GameObject)UnityEngine.Object.Instantiate(lc.oldMan1Prefab, (spawnableVector+new Vector2(6, 8))*lc.scale, Quaternion.identity)).GetComponent(typeof(OldMan1))) as OldMan1;
						finaleOldMan.conversation.gameObject.SetActive(false);
						finaleCC.oldMan = finaleOldMan;
						finaleOldMan.transform.parent = lc.currentLevelContainer.transform;
						(finaleOldMan.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						finaleOldMan.Init(hero);
						finaleCC.ladyT = finaleLadyT;
					}
					else if (requiredTag == "KidnappingBossRoom")
					{
						// Builds the kidnapping boss room to the right of the rightmost spawnable
						// cell.
						spawnableVector = lc.GetRightMostSpawnableVector();
						spawnZaeries = false;
						int x1 = 0;
						int y1 = 0;
						// Layout: a two-row corridor at columns 1 to 7, a shaft at columns 4 and 5
						// rows 2 to 4, and a chamber at columns 4 to 13 rows 5 to 11. Four cells
						// of row 7 are then removed.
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
						// Row 8 sits just above the removed cells, and the four columns match
						// them, so no poison traps go there.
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
						// The cage hangs at column 8.5, row 11.5, at the top of the chamber.
						humanCage = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.humanCage, (spawnableVector+new Vector2(8.5f, 11.5f))*lc.scale-new Vector2(0, 0.16137f), Quaternion.identity);
						humanCage.transform.parent = lc.currentLevelContainer.transform;
						// Mr Bigguns is mirrored with facing disabled, and his conversation
						// collider is turned off.
						mrBigguns = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.rhinoCat, (spawnableVector+new Vector2(10.75f, 8))*lc.scale, Quaternion.identity);
						mrBigguns.transform.parent = lc.currentLevelContainer.transform;
						Vector3 mrBiggunsScale = mrBigguns.transform.localScale;
						mrBiggunsScale.x *= -1;
						mrBigguns.transform.localScale = mrBiggunsScale;
						(mrBigguns.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
						((mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = false;
						(mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).Init(hero);
						// The exclamation mark is parented to Mr Bigguns and pointed at his
						// TalkingPoint child.
						ExclamationMark exclamationMark = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.exclamationMark)).GetComponent(typeof(ExclamationMark)) as ExclamationMark;
						exclamationMark.transform.parent = mrBigguns.transform;
						exclamationMark.talkingPoint = (mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) as TalkingPoint);
						// Toggling off and on makes Unity run the object's enable callbacks again,
						// now after talkingPoint has been assigned.
						exclamationMark.gameObject.SetActive(false);
						exclamationMark.gameObject.SetActive(true);
						// Copies the leaper monster's gibs and activates them with the hero set.
						leaperGibs = (GameObject)UnityEngine.Object.Instantiate((lc.prefabMaster.leaper.GetComponent(typeof(Monster)) as Monster).gibs, (spawnableVector+new Vector2(10, 7.8f))*lc.scale, Quaternion.identity);
						(leaperGibs.GetComponent(typeof(GibContainer)) as GibContainer).hero = hero;
						leaperGibs.SetActive(true);
						// Unity defers Destroy to the end of the frame, so the GibContainer is
						// removed after activation has run. The pieces then stay as scenery.
						UnityEngine.Object.Destroy(leaperGibs.GetComponent(typeof(GibContainer)) as GibContainer);
						leaperGibs.transform.parent = lc.currentLevelContainer.transform;
						// One blood splat at the gibs and four around them: two within 1 unit
						// sideways and up to 2 units below, and two within 3 units either way.
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position);
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						hero.ui.prefabMaster.CreateBloodSplat(leaperGibs.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						// Lady T is caged: her rigidbody is removed, her box collider is disabled,
						// line of sight is no longer required, and she is parented under TheCage
						// at local (0, -0.22).
						ladyT = UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver);
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).Init(hero);
						UnityEngine.Object.Destroy(ladyT.GetComponent<Rigidbody2D>());
						(ladyT.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = false;
						(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).requireLineOfSight = false;
						ladyT.transform.parent = humanCage.transform.Find("TheCage");
						ladyT.transform.localPosition = new Vector3(0, -0.22f, 0);
						ladyT.transform.localRotation = Quaternion.identity;
						((ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = false;
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).cageEscapeLandingPosition = (spawnableVector+new Vector2(6.5f, 8))*lc.scale;
						// The cutscene controller receives Lady T, Mr Bigguns, the cage, the gibs
						// and the exclamation mark. Its trigger is moved to column 10.5, row 7.5.
						goGetLaxativeFromTownCC = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.goGetLaxativeFromTownCC.gameObject)).GetComponent(typeof(GoGetLaxativeFromTownCC)) as GoGetLaxativeFromTownCC;
						goGetLaxativeFromTownCC.transform.parent = lc.currentLevelContainer.transform;
						goGetLaxativeFromTownCC.ladyT = (ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver);
						goGetLaxativeFromTownCC.mrBigguns = (mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat);
						goGetLaxativeFromTownCC.humanCage = humanCage;
						goGetLaxativeFromTownCC.leaperGibs = leaperGibs;
						goGetLaxativeFromTownCC.exclamationMark = exclamationMark;
						goGetLaxativeFromTownCC.trigger.transform.position = (spawnableVector+new Vector2(10.5f, 7.5f))*lc.scale;
						// One boss-locked chest per hero, stepping left from column 12 on row 6;
						// three heroes get columns 12, 11 and 10. The 1.5 is subtracted before
						// scaling, so at scale 3 it lowers the chest by 4.5 world units.
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
						{
							TreasureChest chest0 = null;
							Vector2 chestPosition = default(Vector2);
							for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
							{
								chestPosition = (spawnableVector+new Vector2(12-i, 6)-new Vector2(0, 1.5f))*lc.scale;
								chest0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
								chest0.transform.parent = lc.currentLevelContainer.transform;
								chest0.lockedByBoss = true;
								chest0.Init(hero);
							}
						}
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "KidnappingScene")
					{
						// Extends three floor cells to the right of the rightmost spawnable cell
						// for the kidnapping cutscene.
						spawnableVector = lc.GetRightMostSpawnableVector();
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 0));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 0));
						// Lady T stands on the second new cell and flips toward a point 10 units
						// to her left.
						ladyT = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (spawnableVector+new Vector2(2, 0))*lc.scale, Quaternion.identity);
						ladyT.transform.parent = lc.currentLevelContainer.transform;
						(ladyT.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x-10);
						(ladyT.GetComponent(typeof(QuestGiver)) as QuestGiver).Init(hero);
						// Mr Bigguns stands on the first new cell, shifted 1.5 world units to the
						// right.
						mrBigguns = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.rhinoCat, (spawnableVector+new Vector2(1, 0))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity);
						mrBigguns.transform.parent = lc.currentLevelContainer.transform;
						(mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat).Init(hero);
						// The cutscene trigger is moved onto Lady T, and both characters are
						// handed to the controller.
						kidnapping = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.kidnappingCutsceneController)).GetComponent(typeof(Kidnapping)) as Kidnapping;
						kidnapping.transform.parent = lc.currentLevelContainer.transform;
						kidnapping.trigger.transform.parent = ladyT.transform;
						kidnapping.trigger.transform.localPosition = Vector3.zero;
						kidnapping.ladyT = (ladyT.GetComponent(typeof(NPC)) as NPC);
						kidnapping.mrBigguns = (mrBigguns.GetComponent(typeof(RhinoCat)) as RhinoCat);
						// The home town stops showing Lady T and Mr Bigguns.
						hero.ui.homeTownManager.showLadyT = false;
						hero.ui.homeTownManager.showMrBigguns = false;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "ElevatorShaft")
					{
						// Builds an elevator shaft to the right of the rightmost spawnable cell.
						spawnableVector = lc.GetRightMostSpawnableVector();
						lc.floorVectors.Add(spawnableVector+new Vector2(2, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(3, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(4, 1));
						lc.floorVectors.Add(spawnableVector+new Vector2(1, 0));
						shaftRow = 0;
						// The shaft is three cells wide, at columns 2 to 4, and runs from row 0
						// down to row -19, twenty rows in all.
						while (shaftRow>-20)
						{
							lc.floorVectors.Add(spawnableVector+new Vector2(2, shaftRow));
							lc.floorVectors.Add(spawnableVector+new Vector2(3, shaftRow));
							lc.floorVectors.Add(spawnableVector+new Vector2(4, shaftRow));
							shaftRow--;
						}
						// The elevator starts at the top of the shaft, column 3, row -1, raised 1
						// world unit.
						elevator = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.elevator, (spawnableVector+new Vector2(3, -1))*lc.scale+new Vector2(0, 1), Quaternion.identity)).GetComponent(typeof(Elevator)) as Elevator;
						elevator.transform.parent = lc.currentLevelContainer.transform;
						// The top door is rotated and starts open. The bottom door, at column 5
						// row -18, is rotated the same way and starts closed.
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
						// Marks the bottom exit. A right-side Passage handled later in this loop
						// starts from this cell, so the shaft must precede the passage in
						// requiredObjects for the exit to be used.
						elevatorPassageVector = spawnableVector+new Vector2(5, -18);
						lc.floorVectors.Add(elevatorPassageVector);
						hasElevatorPassageVector = true;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "JazzaLair")
					{
						// Jazza is placed first relative to the random spawnableVector.
						// spawnableVector is then replaced by the rightmost spawnable cell for the
						// lair, and Jazza is moved onto a waypoint once the lair exists.
						jazza = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazza, (spawnableVector+new Vector2(5, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(Jazza)) as Jazza;
						jazza.hero = hero;
						jazza.transform.parent = lc.currentLevelContainer.transform;
						jazza.baseDamage = lc.jazzaStats.damage;
						// Health scales with the number of heroes; for example, base 500 with two
						// heroes gives 1000.
						jazza.maxHealth = lc.jazzaStats.health*hero.ui.gameInfo.heroes.Count;
						jazza.health = jazza.maxHealth;
						spawnableVector = lc.GetRightMostSpawnableVector();
						// The lair is built in bands relative to the rightmost cell: row 5 at
						// columns 4 to 7, rows 3 and 4 at columns 2 to 9, rows -1 to 2 at columns
						// 1 to 10, rows -2 and -3 at columns 2 to 9, and row -4 at columns 4 to 7.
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
								// Waypoints cover columns 4 to 7 of this band. Row 3 also gets
								// waypoints at columns 3 and 8, so (3, 3) and (8, 3) are added
								// beside (4, 3) and (7, 3).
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
								// In the widest band, waypoints cover columns 2 to 9, one column
								// in from each end.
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
									// The lower band mirrors the upper one: row -2 also gets
									// waypoints at columns 3 and 8.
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
							Vector2 chestPosition = default(Vector2);
							int i = 0;
							// Boss chests line up on row -3, centred on column 5.5: one at 5.5,
							// two at 5 and 6, three at 4.5 to 6.5, four at 4 to 7. Any other hero
							// count gets no chests. Each chest is registered with Jazza.
							switch (hero.ui.gameInfo.heroes.Count)
							{
								case 1:
									chestPosition = (spawnableVector+new Vector2(5.5f, -3)-new Vector2(0, 1.5f))*lc.scale;
									chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
									chest1.transform.parent = lc.currentLevelContainer.transform;
									chest1.lockedByBoss = true;
									jazza.treasureChests.Add(chest1);
									chest1.Init(hero);
									break;
								case 2:
									i = 0;
									while (i<2)
									{
										chestPosition = (spawnableVector+new Vector2(5+i, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i++;
									}
									break;
								case 3:
									i = 0;
									while (i<3)
									{
										chestPosition = (spawnableVector+new Vector2(4.5f+i, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i++;
									}
									break;
								case 4:
									i = 0;
									while (i<4)
									{
										chestPosition = (spawnableVector+new Vector2(4+i, -3)-new Vector2(0, 1.5f))*lc.scale;
										chest1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
										chest1.transform.parent = lc.currentLevelContainer.transform;
										chest1.lockedByBoss = true;
										jazza.treasureChests.Add(chest1);
										chest1.Init(hero);
										i++;
									}
									break;

							}
						}
						// The background gets a random rotation. The lights share its position at
						// the lair's centre.
						jazzaLairBackground = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazzaLairBackground, (spawnableVector+new Vector2(5.5f, 0.5f))*lc.scale, Quaternion.identity);
						Vector3 backgroundAngles = jazzaLairBackground.transform.localEulerAngles;
						backgroundAngles.z = UnityEngine.Random.Range(0f, 360f);
						jazzaLairBackground.transform.localEulerAngles = backgroundAngles;
						jazzaLairBackground.transform.parent = lc.currentLevelContainer.transform;
						jazzaLairLights = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.jazzaLairLights, (spawnableVector+new Vector2(5.5f, 0.5f))*lc.scale, Quaternion.identity);
						jazzaLairLights.transform.parent = lc.currentLevelContainer.transform;
						// Moves Jazza onto a random waypoint created above and gives it a first
						// target. Jazza.Init waits until step 10.
						jazza.transform.position = jazza.waypoints[UnityEngine.Random.Range(0, jazza.waypoints.Count)].transform.position;
						jazza.SetNewTargetPosition();
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "TreasureChest")
					{
						// A chest is placed only when punishments allow chests and either at least
						// three rooms were built or cleared and the last built room had no chest,
						// or at least two were and a random roll of up to 0.666 succeeds.
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) if ((lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=3 && !(lc.roomsCreated[lc.roomsCreated.Count-1]).containsATreasureChest) || (lc.roomsCreated.Count+lc.roomsClearedInPreviousGame>=2 && !(UnityEngine.Random.Range(0, 1f)>0.666f)))
						{
							treasureChest = ((GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
							treasureChest.Init(hero);
							treasureChest.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove(spawnableVector);
							// The chest sprite is mirrored when the cell to its left is not floor
							// but the cell to its right is, as at the left end of a floor run.
							if (!lc.floorVectors.Contains(spawnableVector-new Vector2(1, 0)) && lc.floorVectors.Contains(spawnableVector+new Vector2(1, 0)))
							{
								Vector3 chestScale = treasureChest.sprites.transform.localScale;
								chestScale.x *= -1;
								treasureChest.sprites.transform.localScale = chestScale;
							}
						}
					}
					else if (requiredTag == "VialsArea")
					{
						// Builds the home area around the topmost floor cell.
						topMostFloorVector = lc.GetTopMostFloorVector();
						// A column rises three cells above the topmost cell and turns right into a
						// ledge at row 3 for the old man.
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
						// The soul door is a locked block renamed, with its interaction trigger
						// disabled and a desaturated sprite, raised 2.66 world units.
						lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (topMostFloorVector+new Vector2(3, 3))*lc.scale, Quaternion.identity);
						lockedBlock.name = "Soul Door";
						lockedBlock.transform.parent = lc.currentLevelContainer.transform;
						(lockedBlock.transform.Find("InteractionTrigger").gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = false;
						(lockedBlock.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = lc.lockedDoorDesaturatedSprite;
						Vector3 soulDoorPosition = lockedBlock.transform.position;
						soulDoorPosition.y += 2.66f;
						lockedBlock.transform.position = soulDoorPosition;
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 3));
						LevelUpStatue statue = ((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.levelUpStatue, (topMostFloorVector+new Vector2(4, 3))*lc.scale-new Vector2(0, 1.5f), Quaternion.identity)).GetComponent(typeof(LevelUpStatue)) as LevelUpStatue;
						statue.transform.parent = lc.currentLevelContainer.transform;
						// The column continues to row 5 and turns right into a second ledge for
						// the cat lady and her basket.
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
						// Initialises every ControllerButtons under the room container, including
						// any that came with the room prefab.
						foreach (Component buttons in lc.currentLevelContainer.GetComponentsInChildren(typeof(ControllerButtons))) (buttons as ControllerButtons).Init(hero);
						// Fills a 7 by 3 block around the topmost cell (columns -3 to 3, rows -1
						// to 1), then removes two bottom corners and three middle cells of row 0.
						// List.Remove drops one copy per call, so (0, 0) is removed twice.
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
						// Three cells to the right on row 0 are made spawnable, and (4, 0) becomes
						// floor.
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(2, 0));
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(3, 0));
						lc.spawnableVectors.Add(topMostFloorVector+new Vector2(4, 0));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 0));
						// The home waypoint is one row above the topmost cell and goes through
						// InitWaypoint like any other.
						Vector2 waypointVector = topMostFloorVector+new Vector2(0, 1);
						Waypoint homeWaypoint = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.waypoint, waypointVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Waypoint)) as Waypoint;
						InitWaypoint(homeWaypoint, waypointVector);
						// The key lies one cell up and one left. Its rotation is fixed and its
						// sound is muted.
						GameObject key = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.smallKey, (topMostFloorVector+new Vector2(-1, 1))*lc.scale-new Vector2(0, 1.1225f), Quaternion.identity);
						(key.GetComponent(typeof(SmallKey)) as SmallKey).Init(hero);
						key.transform.parent = lc.currentLevelContainer.transform;
						key.GetComponent<Rigidbody2D>().fixedAngle = true;
						key.GetComponent<AudioSource>().volume = 0;
						// The fortune teller becomes the home town's Lady T.
						QuestGiver fortuneTeller = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.questGiver, (topMostFloorVector+new Vector2(1, 1))*lc.scale, Quaternion.identity)).GetComponent(typeof(QuestGiver)) as QuestGiver;
						fortuneTeller.Init(hero);
						fortuneTeller.transform.parent = lc.currentLevelContainer.transform;
						Vector3 fortuneTellerScale = fortuneTeller.transform.localScale;
						fortuneTellerScale.x = 1;
						fortuneTeller.transform.localScale = fortuneTellerScale;
						hero.ui.homeTownManager.ladyT = fortuneTeller;
						if (!hero.mobileButtonArea)
						{
							GameObject vsyncTerminal = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.vsyncTerminal, (topMostFloorVector+new Vector2(0, -1))*lc.scale, Quaternion.identity);
							vsyncTerminal.transform.parent = lc.currentLevelContainer.transform;
						}
						// Without mobile buttons, the vsync terminal takes column 0 of row -1 and
						// the punisher moves to column 1; with them, the punisher takes column 0.
						int punisherX = hero.mobileButtonArea?0:1;
						Punisher punisher = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.punisher, (topMostFloorVector+new Vector2(punisherX, -1))*lc.scale, Quaternion.identity)).GetComponent(typeof(Punisher)) as Punisher;
						punisher.transform.parent = lc.currentLevelContainer.transform;
						// Replaces hero.ui.punisher. Later branches and steps read
						// finalPunishments from this object.
						hero.ui.punisher = punisher;
						punisher.Init(hero);
						// The versionia object appears only when an object tagged SHOW_VERSIONIA
						// exists in the scene.
						if (GameObject.FindWithTag("SHOW_VERSIONIA"))
						{
							GameObject versionia = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.versionia, (topMostFloorVector+new Vector2(-1, -1))*lc.scale, Quaternion.identity);
							versionia.transform.parent = lc.currentLevelContainer.transform;
						}
						// Mr Bigguns is mirrored and registered with the home town manager.
						RhinoCat rhino = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.mrBigguns, (topMostFloorVector+new Vector2(-2, -1))*lc.scale, Quaternion.identity)).GetComponent(typeof(RhinoCat)) as RhinoCat;
						rhino.transform.parent = lc.currentLevelContainer.transform;
						Vector3 rhinoScale = rhino.transform.localScale;
						rhinoScale.x *= -1;
						rhino.transform.localScale = rhinoScale;
						hero.ui.homeTownManager.mrBigguns = rhino;
						rhino.Init(hero);
						// The home merchant faces left and is stored on the hero as
						// homeTownMerchant.
						GameObject homeMerchant = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.wanderingMerchant, (topMostFloorVector+new Vector2(2, -1))*lc.scale, Quaternion.identity);
						homeMerchant.transform.parent = lc.currentLevelContainer.transform;
						Vector3 homeMerchantScale = homeMerchant.transform.localScale;
						homeMerchantScale.x = -1;
						homeMerchant.transform.localScale = homeMerchantScale;
						(homeMerchant.GetComponent(typeof(Merchant)) as Merchant).InitWithType(MerchantType.Home, hero);
						hero.homeTownMerchant = (homeMerchant.GetComponent(typeof(Merchant)) as Merchant);
						// A locked block fills (4, 0), and floor extends to (5, 0) beyond it.
						GameObject blocker = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.lockedBlock, (topMostFloorVector+new Vector2(4, 0))*lc.scale, Quaternion.identity);
						blocker.transform.parent = lc.currentLevelContainer.transform;
						lc.floorVectors.Add(topMostFloorVector+new Vector2(4, 0));
						lc.floorVectors.Add(topMostFloorVector+new Vector2(5, 0));
						// A guard at column 9, row -18 stares at a random set of gibs beside it.
						// The gibs are muted and activated, stripped of their GibContainer,
						// splattered with blood, and their Gib children, including inactive ones,
						// lose their particle systems.
						GameObject guard = (GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.guard, (topMostFloorVector+new Vector2(9, -18))*lc.scale, Quaternion.identity);
						guard.transform.parent = lc.currentLevelContainer.transform;
						GibContainer gibToSit = lc.prefabMaster.commonGibContainers[UnityEngine.Random.Range(0, lc.prefabMaster.commonGibContainers.Count)];
						gibToSit = ((GameObject)UnityEngine.Object.Instantiate(gibToSit.gameObject, (topMostFloorVector+new Vector2(9.75f, -18))*lc.scale, Quaternion.identity)).GetComponent(typeof(GibContainer)) as GibContainer;
						gibToSit.transform.parent = lc.currentLevelContainer.transform;
						gibToSit.hero = hero;
						GameObject gibToSitObj = gibToSit.gameObject;
						gibToSitObj.GetComponent<AudioSource>().volume = 0;
						gibToSitObj.SetActive(true);
						UnityEngine.Object.Destroy(gibToSitObj.GetComponent(typeof(GibContainer)) as GibContainer);
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit.transform.position);
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit.transform.position+new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						hero.ui.prefabMaster.CreateBloodSplat(gibToSit.transform.position+new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
						(guard.GetComponent(typeof(ObjectAlwaysFacesObject)) as ObjectAlwaysFacesObject).targetObject = gibToSitObj;
						Component[] gibs = gibToSitObj.GetComponentsInChildren(typeof(Gib), true);
						for (int i = 0; i < gibs.Length; i++)
						{
							(gibs[i].GetComponent(typeof(Gib)) as Gib).DestroyParticleSystems();
						}
						// Refills the queue of upcoming rooms after the home area is built.
						lc.SetUpcomingRoomsFromRandomSequence();
					}
					else if (requiredTag == "FlagBanner")
					{
						flag = (GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale, Quaternion.identity);
						flag.transform.parent = lc.currentLevelContainer.transform;
						(flag.GetComponent(typeof(FlagBanner)) as FlagBanner).Init(hero);
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "SmallKey")
					{
						// The key sits just under 1.115 world units below the cell centre, with
						// fixed rotation and muted audio.
						smallKey = (GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale+new Vector2(0, -1.114462f), Quaternion.identity);
						smallKey.GetComponent<Rigidbody2D>().fixedAngle = true;
						smallKey.GetComponent<AudioSource>().volume = 0;
						smallKey.transform.parent = lc.currentLevelContainer.transform;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "NPC")
					{
						// The NPC is mirrored on x.
						npc = (GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale, Quaternion.identity);
						npc.transform.parent = lc.currentLevelContainer.transform;
						Vector3 npcScale = npc.transform.localScale;
						npcScale.x *= -1;
						npc.transform.localScale = npcScale;
						lc.spawnableVectors.Remove(spawnableVector);
						// In an Encampment room, a QuestGiver NPC becomes the home town Lady T, or
						// else a RhinoCat NPC becomes Mr Bigguns.
						if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.Encampment) if (npc.GetComponent(typeof(QuestGiver)) as QuestGiver) hero.ui.homeTownManager.ladyT = (npc.GetComponent(typeof(QuestGiver)) as QuestGiver); else if (npc.GetComponent(typeof(RhinoCat)) as RhinoCat) hero.ui.homeTownManager.mrBigguns = (npc.GetComponent(typeof(RhinoCat)) as RhinoCat);
						QuestGiverApparition apparition = (QuestGiverApparition)npc.GetComponent(typeof(QuestGiverApparition));
						// An apparition is destroyed under the no-hearts punishment or the
						// one-hundred-health challenge, and initialised otherwise.
						if (apparition) if (hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies() || ChallengeManager.Get().currentChallenge.type==ChallengeType.OneHundredHealthChallenge) UnityEngine.Object.Destroy(npc); else apparition.Init(hero);
					}
					else if (requiredTag == "Door")
					{
						// The door is lowered about 0.112 world units from the cell centre.
						doorComponent = ((GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Door)) as Door;
						doorComponent.transform.parent = lc.currentLevelContainer.transform;
						Vector3 doorPosition = doorComponent.transform.position;
						doorPosition.y -= 0.1121213f;
						doorComponent.transform.position = doorPosition;
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else if (requiredTag == "Passage")
					{
						// The passage is added to this room's passage list before its floor is
						// laid.
						requiredPassage = UnityEngine.Object.Instantiate(requiredObject).GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage;
						requiredPassage.transform.parent = lc.currentLevelContainer.transform;
						(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom).passages.Add(requiredPassage);
						// For a passage that leads back, the last built room's passage on the
						// opposite side is found, and the two are linked both ways.
						if (requiredPassage.createSisterPassageFromPreviousRoom)
						{
							previousRoom = lc.roomsCreated[lc.roomsCreated.Count-1];
							requiredPassage.nextRoom = previousRoom;
							// A Left passage looks for a Right passage in the previous room, and
							// any other side looks for a Left one.
							previousSideRequired = (requiredPassage.side!=LevelCreatorPassageSide.Left)?LevelCreatorPassageSide.Left:LevelCreatorPassageSide.Right;
							foreach (LevelCreatorPassage passage in previousRoom.passages)
							{
								if (passage.side==previousSideRequired)
								{
									requiredPassage.sisterPassage = passage;
									requiredPassage.nextLevelContainer = requiredPassage.nextRoom.gameObject;
									(requiredPassage.sisterPassage.GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage).sisterPassage = requiredPassage;
									(requiredPassage.sisterPassage.GetComponent(typeof(LevelCreatorPassage)) as LevelCreatorPassage).nextLevelContainer = lc.currentLevelContainer;
									break;
								}
							}
							// Step 10 places the heroes on this passage.
							lc.passageHeroIsEntering = requiredPassage;
						}
						switch (requiredPassage.side)
						{
							case LevelCreatorPassageSide.Right:
								// Finds the floor cell with the largest x. Ties keep the first one
								// in list order.
								Vector2 rightMostFloorVector = default(Vector2);
								bool rightMostFound = false;
								foreach (Vector2 floorVector in lc.floorVectors)
								{
									if ((!rightMostFound || !(floorVector.x <= (rightMostFloorVector).x)))
									{
										rightMostFloorVector = floorVector;
										rightMostFound = true;
									}
								}
								// In a HydraLair room the exit is raised two rows. An elevator
								// exit overrides both.
								if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.HydraLair) rightMostFloorVector += new Vector2(0, 2);
								if (hasElevatorPassageVector) rightMostFloorVector = elevatorPassageVector;
								lc.passageFloorVectors.Add(rightMostFloorVector);
								lc.pinwheelYs.Add((int)rightMostFloorVector.y);
								// Extends three floor cells to the right. From (10, 4), it adds
								// (11, 4) to (13, 4); rightMostPassageFloorVector becomes (13, 4)
								// and the hero spawn cell becomes (11, 4).
								for (x = 0; x < 3; x++)
								{
									lc.floorVectors.Add(rightMostFloorVector+new Vector2(1+x, 0));
									lc.passageFloorVectors.Add(rightMostFloorVector+new Vector2(1+x, 0));
								}
								lc.rightMostPassageFloorVector = rightMostFloorVector+new Vector2(3, 0);
								LevelCreatorRoom roomToCreate = null;
								// The next room is taken from the front of the upcoming queue,
								// which is refilled when empty.
								if (lc.upcomingRoomsToCreate.Count==0) lc.SetUpcomingRoomsFromRandomSequence();
								roomToCreate = lc.upcomingRoomsToCreate[0];
								lc.upcomingRoomsToCreate.RemoveAt(0);
								requiredPassage.nextRoom = roomToCreate;
								// The fade sits on the middle passage cell, rotated 270.
								pftb = ((GameObject)UnityEngine.Object.Instantiate(lc.passageFadeToBlackPrefab, (rightMostFloorVector+new Vector2(2, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(PassageFadeToBlack)) as PassageFadeToBlack;
								pftb.gameObject.name = "PassageFadeToBlack Right";
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 rightFadeAngles = pftb.transform.localEulerAngles;
								rightFadeAngles.z = 270;
								pftb.transform.localEulerAngles = rightFadeAngles;
								pftb.passage = requiredPassage;
								// The wall column just past the passage end, rows one above to one
								// below, is listed so that step 5 hides those wall sprites.
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, 1));
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, 0));
								lc.vectorsWithHiddenSprites.Add(lc.rightMostPassageFloorVector+new Vector2(1, -1));
								requiredPassage.heroSpawnVector = rightMostFloorVector+new Vector2(1, 0);
								requiredPassage.fadeToBlack = pftb;
								// A locked passage gets a locked block on its first cell.
								if (requiredPassage.startLocked)
								{
									lockedBlock = (GameObject)UnityEngine.Object.Instantiate(lc.lockedBlockPrefab, (rightMostFloorVector+new Vector2(1, 0))*lc.scale, Quaternion.identity);
									lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								}
								InvisibleCoinWall icw0 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.invisibleCoinWall, (rightMostFloorVector+new Vector2(1, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(InvisibleCoinWall)) as InvisibleCoinWall;
								icw0.sideOfRoom = "right";
								icw0.transform.parent = lc.currentLevelContainer.transform;
								// Records the exit row for the jailed-merchant check later in this
								// loop.
								rows.Add((int)rightMostFloorVector.y);
								break;
							case LevelCreatorPassageSide.Left:
								// Finds the floor cell with the smallest x. Ties keep the first
								// one in list order.
								Vector2 leftMostFloorVector = default(Vector2);
								bool leftMostFound = false;
								foreach (Vector2 floorVector in lc.floorVectors)
								{
									if ((!leftMostFound || !(floorVector.x >= (leftMostFloorVector).x)))
									{
										leftMostFloorVector = floorVector;
										leftMostFound = true;
									}
								}
								lc.passageFloorVectors.Add(leftMostFloorVector);
								// Extends three floor cells to the left. From (0, 4), it adds (-1,
								// 4) to (-3, 4) and sets leftMostPassageFloorVector to (-3, 4).
								for (x = 0; x < 3; x++)
								{
									lc.floorVectors.Add(leftMostFloorVector-new Vector2(1+x, 0));
									lc.passageFloorVectors.Add(leftMostFloorVector-new Vector2(1+x, 0));
								}
								lc.leftMostPassageFloorVector = leftMostFloorVector-new Vector2(3, 0);
								// This is the same row as the exit, and it is added as a pinwheel
								// row.
								lc.pinwheelYs.Add((int)lc.leftMostPassageFloorVector.y);
								pftb = ((GameObject)UnityEngine.Object.Instantiate(lc.passageFadeToBlackPrefab, (leftMostFloorVector-new Vector2(2, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(PassageFadeToBlack)) as PassageFadeToBlack;
								pftb.transform.parent = lc.currentLevelContainer.transform;
								Vector3 leftFadeAngles = pftb.transform.localEulerAngles;
								leftFadeAngles.z = 90;
								pftb.transform.localEulerAngles = leftFadeAngles;
								// Every hero's soul passage point is set to this fade's soul
								// point.
								foreach (Hero thisHero in hero.ui.gameInfo.heroes)
								{
									thisHero.soulPassagePoint = pftb.soulPoint;
								}
								pftb.passage = requiredPassage;
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, 1));
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, 0));
								lc.vectorsWithHiddenSprites.Add(lc.leftMostPassageFloorVector+new Vector2(-1, -1));
								requiredPassage.heroSpawnVector = leftMostFloorVector-new Vector2(1, 0);
								requiredPassage.fadeToBlack = pftb;
								// The left coin wall is mirrored on x to face into the room.
								InvisibleCoinWall icw1 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.invisibleCoinWall, (leftMostFloorVector-new Vector2(1, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(InvisibleCoinWall)) as InvisibleCoinWall;
								icw1.sideOfRoom = "left";
								Vector3 coinWallScale = icw1.transform.localScale;
								coinWallScale.x *= -1;
								icw1.transform.localScale = coinWallScale;
								icw1.transform.parent = lc.currentLevelContainer.transform;
								break;

						}
					}
					else if (requiredTag == "Waypoint")
					{
						// roomsCreated excludes this room, so no waypoint is placed in the second
						// room of a game that starts with no cleared rooms.
						if (lc.roomsCreated.Count==1 && lc.roomsClearedInPreviousGame==0)
						{
						}
						else
						{
							waypoint = ((GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Waypoint)) as Waypoint;
							InitWaypoint(waypoint, spawnableVector);
						}
					}
					else if (requiredTag == "Pinwheel")
					{
						// A pinwheel is handed to lc.InitialisePinwheel instead of being placed on
						// spawnableVector.
						pinwheel = UnityEngine.Object.Instantiate(requiredObject).GetComponent(typeof(Pinwheel)) as Pinwheel;
						lc.InitialisePinwheel(pinwheel);
					}
					else if (requiredTag == "HydraLair")
					{
						spawnZaeries = false;
						spawnableVector = lc.GetRightMostSpawnableVector();
						// Carves the pool to the right of the rightmost spawnable cell: columns 1
						// to 4 at rows 0 to 2, and columns 5 to 8 at rows -1 to 2.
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
						List<TreasureChest> chests = new List<TreasureChest>();
						TreasureChest chest2 = null;
						// One boss-locked chest per hero, stepping left from column 3 on row 1,
						// with the 1.5 drop applied before scaling.
						if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
						{
							Vector2 chestPosition = default(Vector2);
							for (int i = 0; i < hero.ui.gameInfo.heroes.Count; i++)
							{
								chestPosition = (spawnableVector+new Vector2(3-i, 1)-new Vector2(0, 1.5f))*lc.scale;
								chest2 = ((GameObject)UnityEngine.Object.Instantiate(lc.prefabMaster.treasureChest, chestPosition, Quaternion.identity)).GetComponent(typeof(TreasureChest)) as TreasureChest;
								chest2.transform.parent = lc.currentLevelContainer.transform;
								chest2.lockedByBoss = true;
								chest2.Init(hero);
								chests.Add(chest2);
							}
						}
						// The hydra room's prefabs come from the HydraLairRoom component on
						// roomToCreate.
						HydraLairRoom room = (lc.roomToCreate.GetComponent(typeof(HydraLairRoom)) as HydraLairRoom);
						// An invisible ceiling block, stretched to 5.25 on x, caps the pool at row
						// 3.
						GameObject topBlocker = (GameObject)UnityEngine.Object.Instantiate(room.wallBlockPrefab, (spawnableVector+new Vector2(5, 3))*lc.scale, Quaternion.identity);
						topBlocker.name = "HydraCeilingBlock";
						Vector3 blockerScale = topBlocker.transform.localScale;
						blockerScale.x = 5.25f;
						topBlocker.transform.localScale = blockerScale;
						(topBlocker.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).enabled = false;
						topBlocker.transform.parent = lc.currentLevelContainer.transform;
						// Grime goes on the pool's left, right and bottom edges; the bottom strip
						// is stretched to 12 on x.
						GameObject grimeContainer = (GameObject)UnityEngine.Object.Instantiate(room.grimeContainerPrefab, (spawnableVector+new Vector2(4, -1))*lc.scale, Quaternion.identity);
						grimeContainer.transform.parent = lc.currentLevelContainer.transform;
						GameObject grimeOnBlocks = (GameObject)UnityEngine.Object.Instantiate(room.grimeOnBlocksPrefab, (spawnableVector+new Vector2(4, -1))*lc.scale+new Vector2(0.75f, 0), Quaternion.identity);
						Vector3 leftGrimeAngles = grimeOnBlocks.transform.localEulerAngles;
						leftGrimeAngles.z = 270;
						grimeOnBlocks.transform.localEulerAngles = leftGrimeAngles;
						grimeOnBlocks.transform.parent = lc.currentLevelContainer.transform;
						grimeOnBlocks = (GameObject)UnityEngine.Object.Instantiate(room.grimeOnBlocksPrefab, (spawnableVector+new Vector2(9, -1))*lc.scale-new Vector2(0.75f, 0), Quaternion.identity);
						Vector3 rightGrimeAngles = grimeOnBlocks.transform.localEulerAngles;
						rightGrimeAngles.z = 90;
						grimeOnBlocks.transform.localEulerAngles = rightGrimeAngles;
						grimeOnBlocks.transform.parent = lc.currentLevelContainer.transform;
						grimeOnBlocks = (GameObject)UnityEngine.Object.Instantiate(room.grimeOnBlocksPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(1.5f, 0.75f), Quaternion.identity);
						Vector3 bottomGrimeScale = grimeOnBlocks.transform.localScale;
						bottomGrimeScale.x = 12;
						grimeOnBlocks.transform.localScale = bottomGrimeScale;
						grimeOnBlocks.transform.parent = lc.currentLevelContainer.transform;
						// Splash, bubbles, water and surface effects are placed around columns 4
						// to 6 of the pool.
						GameObject splashCreatorObj = ((GameObject)Instantiate(room.splashCreatorPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity));
						splashCreatorObj.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterBubbles = ((GameObject)Instantiate(room.waterBubblesPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale+new Vector2(7.018991f, -4.224271f), Quaternion.identity));
						waterBubbles.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterContainer = ((GameObject)Instantiate(room.waterContainerPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity));
						waterContainer.transform.parent = lc.currentLevelContainer.transform;
						GameObject waterPopper = ((GameObject)Instantiate(room.waterSurfacePoppingPrefab, (spawnableVector+new Vector2(6, 0))*lc.scale+new Vector2(1.5f, -1.5f), Quaternion.identity));
						waterPopper.transform.parent = lc.currentLevelContainer.transform;
						// Fades close the pool's left, right and bottom sides; the bottom fade is
						// rotated 180 and stretched to 12.
						GameObject blackFader = ((GameObject)Instantiate(room.fadeToBlackPrefab, (spawnableVector+new Vector2(5, -1))*lc.scale, Quaternion.identity));
						Vector3 leftFaderAngles = blackFader.transform.localEulerAngles;
						leftFaderAngles.z = -270;
						blackFader.transform.localEulerAngles = leftFaderAngles;
						blackFader.transform.parent = lc.currentLevelContainer.transform;
						blackFader = ((GameObject)Instantiate(room.fadeToBlackPrefab, (spawnableVector+new Vector2(8, -1))*lc.scale, Quaternion.identity));
						Vector3 rightFaderAngles = blackFader.transform.localEulerAngles;
						rightFaderAngles.z = 270;
						blackFader.transform.localEulerAngles = rightFaderAngles;
						blackFader.transform.parent = lc.currentLevelContainer.transform;
						blackFader = ((GameObject)Instantiate(room.fadeToBlackPrefab, (spawnableVector+new Vector2(6, -1))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
						Vector3 bottomFaderAngles = blackFader.transform.localEulerAngles;
						bottomFaderAngles.z = 180;
						blackFader.transform.localEulerAngles = bottomFaderAngles;
						Vector3 bottomFaderScale = blackFader.transform.localScale;
						bottomFaderScale.x = 12;
						blackFader.transform.localScale = bottomFaderScale;
						blackFader.transform.parent = lc.currentLevelContainer.transform;
						// The water damage trigger uses the hydra's damage stat.
						GameObject waterDamageTrigger = ((GameObject)Instantiate(room.waterDamageTriggerPrefab, (spawnableVector+new Vector2(6, -1))*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
						Vector3 triggerAngles = waterDamageTrigger.transform.localEulerAngles;
						triggerAngles.z = -180;
						waterDamageTrigger.transform.localEulerAngles = triggerAngles;
						waterDamageTrigger.transform.parent = lc.currentLevelContainer.transform;
						(waterDamageTrigger.GetComponent(typeof(HydraWaterDamageTrigger)) as HydraWaterDamageTrigger).damage = lc.hydraStats.damage;
						GameObject waterGlow = (GameObject)Instantiate(room.waterGlowPrefab, (spawnableVector+new Vector2(6, 0))*lc.scale+new Vector2(1.5f, -1.432495f), Quaternion.identity);
						waterGlow.transform.parent = lc.currentLevelContainer.transform;
						HydraManager hydraManager = ((GameObject)Instantiate(room.managerPrefab, (spawnableVector+new Vector2(4, 0))*lc.scale, Quaternion.identity)).GetComponent(typeof(HydraManager)) as HydraManager;
						hydraManager.transform.parent = lc.currentLevelContainer.transform;
						// Each hydra's health is base health times the number of heroes times
						// 0.666, truncated. Base 300 with two heroes gives 399.
						float healthAverage = 0.666f;
						Hydra hydra = null;
						// The first head spot is moved 2 units down and the third 2 units up, so
						// the three heads sit at different heights.
						hydra = ((GameObject)Instantiate(room.hydraPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(-0.87f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra.hero = hero;
						hydra.number = 1;
						hydra.head.hydra = hydra;
						hydra.baseDamage = lc.hydraStats.damage;
						hydra.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage);
						hydra.health = hydra.maxHealth;
						hydra.transform.parent = lc.currentLevelContainer.transform;
						Vector3 firstHeadSpotPosition = hydra.head.headSpot.transform.localPosition;
						firstHeadSpotPosition.y -= 2;
						hydra.head.headSpot.transform.localPosition = firstHeadSpotPosition;
						// All three hydras share the same chest list.
						foreach (TreasureChest chest3 in chests)
						{
							hydra.treasureChests.Add(chest3);
						}
						hydraManager.hydras[0] = hydra;
						hydra = ((GameObject)Instantiate(room.hydraPrefab, (spawnableVector+new Vector2(6, -2))*lc.scale+new Vector2(1.5f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra.hero = hero;
						hydra.number = 2;
						hydra.head.hydra = hydra;
						hydra.baseDamage = lc.hydraStats.damage;
						hydra.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage);
						hydra.health = hydra.maxHealth;
						hydra.transform.parent = lc.currentLevelContainer.transform;
						foreach (TreasureChest chest4 in chests)
						{
							hydra.treasureChests.Add(chest4);
						}
						hydraManager.hydras[1] = hydra;
						hydra = ((GameObject)Instantiate(room.hydraPrefab, (spawnableVector+new Vector2(7, -2))*lc.scale+new Vector2(0.8f, 0.8f), Quaternion.identity)).GetComponent(typeof(Hydra)) as Hydra;
						hydra.hero = hero;
						hydra.number = 3;
						hydra.head.hydra = hydra;
						hydra.baseDamage = lc.hydraStats.damage;
						hydra.maxHealth = (int)(lc.hydraStats.health*hero.ui.gameInfo.heroes.Count*healthAverage);
						hydra.health = hydra.maxHealth;
						hydra.transform.parent = lc.currentLevelContainer.transform;
						Vector3 thirdHeadSpotPosition = hydra.head.headSpot.transform.localPosition;
						thirdHeadSpotPosition.y += 2;
						hydra.head.headSpot.transform.localPosition = thirdHeadSpotPosition;
						foreach (TreasureChest chest5 in chests)
						{
							hydra.treasureChests.Add(chest5);
						}
						hydraManager.hydras[2] = hydra;
						// The manager is initialised only after all three hydra slots are filled.
						hydraManager.Init(hero);
						lc.spawnableVectors.Remove(spawnableVector);
					}
					else
					{
						// Any other tag is treated as a monster. Objects without a Monster
						// component are still placed and parented, but not initialised.
						GameObject monsterObject = (GameObject)UnityEngine.Object.Instantiate(requiredObject, spawnableVector*lc.scale, Quaternion.identity);
						Monster monsterComponent = (monsterObject.GetComponent(typeof(Monster)) as Monster);
						if (monsterComponent)
						{
							Monster.InitMonster(monsterComponent, hero, true);
							CreateEliteChestForMonster(monsterComponent, spawnableVector);
						}
						monsterObject.transform.parent = lc.currentLevelContainer.transform;
						lc.spawnableVectors.Remove(spawnableVector);
					}
				}
			}
			// Once step 3 finishes, the floor list is final for this room.
			step++;
		}
		else if (currentStep == 4)
		{
			// Step 4 passes each of the eight neighbour offsets of every floor cell to
			// AddWallVectorIfNeeded. lc.wallVectors, emptied in step 0, is filled here for steps
			// 5, 8 and 9.
			foreach (Vector2 floorVector in lc.floorVectors)
			{
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(0, 1));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(1, 1));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(1, 0));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(1, -1));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(0, -1));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1, -1));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1, 0));
				lc.AddWallVectorIfNeeded(floorVector, new Vector2(-1, 1));
			}
			step++;
		}
		else if (currentStep == 5)
		{
			// Step 5 creates one wall block per wall cell. Cells listed in
			// vectorsWithHiddenSprites get no visible sprite.
			foreach (Vector2 wallVector in lc.wallVectors)
			{
				wall = (GameObject)UnityEngine.Object.Instantiate(lc.wallPrefab, new Vector3(wallVector.x*lc.scale, wallVector.y*lc.scale, 0), Quaternion.identity);
				wall.transform.parent = lc.currentLevelContainer.transform;
				if (lc.vectorsWithHiddenSprites.Contains(wallVector)) (wall.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).enabled = false;
				WallBlock wallComponent = (wall.GetComponent(typeof(WallBlock)) as WallBlock);
				// Colliders 1 to 4 are enabled when the wall above, right, below or left is also a
				// wall. Collider 0 is not touched here.
				if (lc.wallVectors.Contains(wallVector+new Vector2(0, 1))) wallComponent.boxColliders[1].enabled = true;
				if (lc.wallVectors.Contains(wallVector+new Vector2(1, 0))) wallComponent.boxColliders[2].enabled = true;
				if (lc.wallVectors.Contains(wallVector+new Vector2(0, -1))) wallComponent.boxColliders[3].enabled = true;
				if (lc.wallVectors.Contains(wallVector+new Vector2(-1, 0))) wallComponent.boxColliders[4].enabled = true;
			}
			step++;
		}
		else if (currentStep == 6)
		{
			// Step 6 puts a background tile on every floor cell.
			foreach (Vector2 floorVector in lc.floorVectors)
			{
				floorTile = (GameObject)UnityEngine.Object.Instantiate(lc.backgroundRoomTilePrefab, new Vector3(floorVector.x*lc.scale, floorVector.y*lc.scale, 0), Quaternion.identity);
				floorTile.transform.parent = lc.currentLevelContainer.transform;
			}
			step++;
		}
		else if (currentStep == 7)
		{
			// Step 7 spawns random monsters, unless the room asks for none or is an
			// attack-of-the-zaeries room.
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
				// The loop stops at the target count or when the spawnable cells run out.
				while (totalMonsters<monstersToSpawn && lc.spawnableVectors.Count!=0)
				{
					monster = lc.monsterPrefabs[UnityEngine.Random.Range(0, lc.monsterPrefabs.Count)];
					// A pinwheel pick is initialised without using a cell and does not count
					// toward totalMonsters.
					if (monster.tag == "Pinwheel") lc.InitialisePinwheel((UnityEngine.Object.Instantiate(monster).GetComponent(typeof(Pinwheel)) as Pinwheel)); else
					{
						Vector2 monsterVector = lc.spawnableVectors[UnityEngine.Random.Range(0, lc.spawnableVectors.Count)];
						// The monster is placed 0.25 below its cell centre, then moved up to 0.5
						// units left or right.
						Monster monsterComponent = (((GameObject)UnityEngine.Object.Instantiate(monster, monsterVector*lc.scale-new Vector2(0, 0.25f), Quaternion.identity)).GetComponent(typeof(Monster)) as Monster);
						Monster.InitMonster(monsterComponent, hero, true);
						monsterComponent.transform.parent = lc.currentLevelContainer.transform;
						CreateEliteChestForMonster(monsterComponent, monsterVector);
						lc.spawnableVectors.Remove(monsterVector);
						totalMonsters += 1;
						Vector3 monsterPosition = monsterComponent.transform.position;
						monsterPosition.x += UnityEngine.Random.Range(-0.5f, 0.5f);
						monsterComponent.transform.position = monsterPosition;
						// The room's random key goes to the first monster. With a jailed merchant
						// too, the jail key goes to the next monster, because the checks are
						// exclusive.
						if (!smallKeyHasBeenGivenToAMonster && lc.roomToCreate.giveSmallKeyToRandomMonster)
						{
							lc.GiveSmallKeyToMonster(monsterComponent);
							smallKeyHasBeenGivenToAMonster = true;
						}
						else if (needToCreateKeyForJailedMerchant)
						{
							lc.GiveSmallKeyToMonster(monsterComponent);
							needToCreateKeyForJailedMerchant = false;
						}
					}
				}
			}
			step++;
		}
		else if (currentStep == 8)
		{
			// Step 8 puts a side fade on each open side of a wall cell. It puts a corner fade at
			// each corner where the diagonal cell and both adjacent side cells are not walls.
			foreach (Vector2 wallVector in lc.wallVectors)
			{
				GameObject sideFader = null;
				GameObject cornerFader = null;
				if (!lc.wallVectors.Contains(wallVector+new Vector2(0, 1)))
				{
					sideFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector*lc.scale+new Vector2(0, 2), Quaternion.identity));
					Vector3 angles = sideFader.transform.localEulerAngles;
					angles.z = 180;
					sideFader.transform.localEulerAngles = angles;
					sideFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(1, 1)) && !lc.wallVectors.Contains(wallVector+new Vector2(0, 1)) && !lc.wallVectors.Contains(wallVector+new Vector2(1, 0)))
				{
					cornerFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector*lc.scale+new Vector2(2, 2), Quaternion.identity));
					Vector3 angles = cornerFader.transform.localEulerAngles;
					angles.z = 270;
					cornerFader.transform.localEulerAngles = angles;
					cornerFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(1, 0)))
				{
					sideFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector*lc.scale+new Vector2(2, 0), Quaternion.identity));
					Vector3 angles = sideFader.transform.localEulerAngles;
					angles.z = 90;
					sideFader.transform.localEulerAngles = angles;
					sideFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(1, -1)) && !lc.wallVectors.Contains(wallVector+new Vector2(1, 0)) && !lc.wallVectors.Contains(wallVector+new Vector2(0, -1)))
				{
					cornerFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector*lc.scale+new Vector2(2, -2), Quaternion.identity));
					Vector3 angles = cornerFader.transform.localEulerAngles;
					angles.z = 180;
					cornerFader.transform.localEulerAngles = angles;
					cornerFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(0, -1)))
				{
					sideFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector*lc.scale+new Vector2(0, -2), Quaternion.identity));
					Vector3 angles = sideFader.transform.localEulerAngles;
					angles.z = 0;
					sideFader.transform.localEulerAngles = angles;
					sideFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(-1, -1)) && !lc.wallVectors.Contains(wallVector+new Vector2(0, -1)) && !lc.wallVectors.Contains(wallVector+new Vector2(-1, 0)))
				{
					cornerFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector*lc.scale+new Vector2(-2, -2), Quaternion.identity));
					Vector3 angles = cornerFader.transform.localEulerAngles;
					angles.z = 90;
					cornerFader.transform.localEulerAngles = angles;
					cornerFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(-1, 0)))
				{
					sideFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackPrefab, wallVector*lc.scale+new Vector2(-2, 0), Quaternion.identity));
					Vector3 angles = sideFader.transform.localEulerAngles;
					angles.z = 270;
					sideFader.transform.localEulerAngles = angles;
					sideFader.transform.parent = lc.currentLevelContainer.transform;
				}
				if (!lc.wallVectors.Contains(wallVector+new Vector2(-1, 1)) && !lc.wallVectors.Contains(wallVector+new Vector2(-1, 0)) && !lc.wallVectors.Contains(wallVector+new Vector2(0, 1)))
				{
					cornerFader = ((GameObject)UnityEngine.Object.Instantiate(lc.fadeToBlackCornerPrefab, wallVector*lc.scale+new Vector2(-2, 2), Quaternion.identity));
					Vector3 angles = cornerFader.transform.localEulerAngles;
					angles.z = 0;
					cornerFader.transform.localEulerAngles = angles;
					cornerFader.transform.parent = lc.currentLevelContainer.transform;
				}
			}
			step++;
		}
		else if (currentStep == 9)
		{
			// Step 9 places traps on wall faces next to floor, then zaeries. It runs only for
			// rooms with spawnTraps set.
			if (lc.roomToCreate && lc.roomToCreate.spawnTraps)
			{
				GameObject trapPrefab = null;
				GameObject trap = null;
				List<int> passageRows = new List<int>();
				// Rows of all passage cells, used to keep side poison traps out of passage rows.
				foreach (Vector2 passageFloorVector in lc.passageFloorVectors)
				{
					if (!passageRows.Contains((int)passageFloorVector.y))
					{
						passageRows.Add((int)passageFloorVector.y);
					}
				}
				bool trapShouldBeCreated = false;
				foreach (Vector2 wallVector in lc.wallVectors)
				{
					// Walls recorded as passage walls get no traps.
					if (!lc.passageWallVectors.Contains(wallVector))
					{
						trap = null;
						#region top
						// Each face makes its own TrapShouldBeCreated roll, so one wall cell can
						// get several traps.
						trapShouldBeCreated = lc.TrapShouldBeCreated();
						if (lc.floorVectors.Contains(wallVector+new Vector2(0, -1))) if (trapShouldBeCreated || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) trapPrefab = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated) trapPrefab = lc.GetRandomBlockTrap();
							string trapTag = trapPrefab.tag;
							// The ceiling face points down at the floor below. Spikes are turned
							// 180 and mirrored. Poison traps are skipped in poisonless columns.
							if (trapTag == "Spikes")
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(0, -1.5f), Quaternion.identity));
								Vector3 angles = trap.transform.localEulerAngles;
								angles.z = 180;
								trap.transform.localEulerAngles = angles;
								Vector3 scale = trap.transform.localScale;
								scale.x = -1;
								trap.transform.localScale = scale;
								(trap.GetComponent(typeof(Spikes)) as Spikes).damage = lc.spikeTrapStats.damage;
							}
							else if (trapTag == "PoisonTrap") if (!poisonlessCols.Contains((int)wallVector.x))
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(0, -1.312637f), Quaternion.identity));
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (trap) trap.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region left
						trapShouldBeCreated = lc.TrapShouldBeCreated();
						// The left face borders floor to its left. Spikes face west, and poison
						// traps are skipped in passage and poisonless rows.
						if (lc.floorVectors.Contains(wallVector+new Vector2(-1, 0))) if (trapShouldBeCreated || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) trapPrefab = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated) trapPrefab = lc.GetRandomBlockTrap();
							string trapTag = trapPrefab.tag;
							if (trapTag == "Spikes")
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(-1.5f, 0), Quaternion.identity));
								Vector3 angles = trap.transform.localEulerAngles;
								angles.z = 90;
								trap.transform.localEulerAngles = angles;
								Vector3 scale = trap.transform.localScale;
								scale.x = -1;
								trap.transform.localScale = scale;
								spikesComponent = (trap.GetComponent(typeof(Spikes)) as Spikes);
								spikesComponent.damage = lc.spikeTrapStats.damage;
								spikesComponent.facingWest = true;
							}
							else if (trapTag == "PoisonTrap") if (!passageRows.Contains((int)wallVector.y) && !poisonlessRows.Contains((int)wallVector.y))
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(-1.312637f, 0), Quaternion.identity));
								Vector3 angles = trap.transform.localEulerAngles;
								angles.z = 270;
								trap.transform.localEulerAngles = angles;
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (trap) trap.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region right
						trapShouldBeCreated = lc.TrapShouldBeCreated();
						// The right face borders floor to its right. Spikes face east, and poison
						// traps follow the same row rules.
						if (lc.floorVectors.Contains(wallVector+new Vector2(1, 0))) if (trapShouldBeCreated || attackOfTheZaeries)
						{
							if (attackOfTheZaeries) trapPrefab = lc.blockTrapPrefabs[0]; else if (trapShouldBeCreated) trapPrefab = lc.GetRandomBlockTrap();
							string trapTag = trapPrefab.tag;
							if (trapTag == "Spikes")
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(1.5f, 0), Quaternion.identity));
								Vector3 angles = trap.transform.localEulerAngles;
								angles.z = 270;
								trap.transform.localEulerAngles = angles;
								spikesComponent = (trap.GetComponent(typeof(Spikes)) as Spikes);
								spikesComponent.damage = lc.spikeTrapStats.damage;
								spikesComponent.facingEast = true;
							}
							else if (trapTag == "PoisonTrap") if (!passageRows.Contains((int)wallVector.y) && !poisonlessRows.Contains((int)wallVector.y))
							{
								trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(1.312637f, 0), Quaternion.identity));
								Vector3 angles = trap.transform.localEulerAngles;
								angles.z = 90;
								trap.transform.localEulerAngles = angles;
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).damage = lc.poisonTrapStats.damage;
								(trap.GetComponent(typeof(PoisonTrap)) as PoisonTrap).Init(hero);
							}
							if (trap) trap.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
						#region bottom
						// Floor spikes on the upper face of walls appear only in an
						// attack-of-the-zaeries room, always from blockTrapPrefabs[0].
						if (attackOfTheZaeries && lc.floorVectors.Contains(wallVector+new Vector2(0, 1)))
						{
							trapPrefab = lc.blockTrapPrefabs[0];
							trap = ((GameObject)UnityEngine.Object.Instantiate(trapPrefab, wallVector*lc.scale+new Vector2(0, 1.5f), Quaternion.identity));
							Vector3 angles = trap.transform.localEulerAngles;
							angles.z = 0;
							trap.transform.localEulerAngles = angles;
							Vector3 scale = trap.transform.localScale;
							scale.x = 1;
							trap.transform.localScale = scale;
							(trap.GetComponent(typeof(Spikes)) as Spikes).damage = lc.spikeTrapStats.damage;
							trap.transform.parent = lc.currentLevelContainer.transform;
						}
						#endregion
					}
				}
				Monster zaerie = null;
				if (spawnZaeries)
				{
					// One zaerie may appear on each floor cell whose cell below is not a wall, as
					// decided by lc.WeShouldSpawnAZaerie.
					foreach (Vector2 floorVector in lc.floorVectors)
					{
						if (!lc.wallVectors.Contains(floorVector-new Vector2(0, 1)) && lc.WeShouldSpawnAZaerie())
						{
							zaerie = ((GameObject)UnityEngine.Object.Instantiate(lc.zaeriePrefab, floorVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
							zaerie.transform.parent = lc.currentLevelContainer.transform;
							Monster.InitMonster((zaerie.GetComponent(typeof(Monster)) as Monster), hero, true);
						}
					}
				}
				if (attackOfTheZaeries)
				{
					List<Monster> zaeries = new List<Monster>();
					foreach (Vector2 floorVector in lc.floorVectors)
					{
						// In an attack room, such cells get a zaerie when a random roll is at most
						// 0.3, roughly three in ten.
						if (!lc.wallVectors.Contains(floorVector-new Vector2(0, 1)) && !(UnityEngine.Random.Range(0, 1f)>0.3f))
						{
							zaerie = ((GameObject)UnityEngine.Object.Instantiate(lc.zaeriePrefab, floorVector*lc.scale, Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
							zaeries.Add(zaerie);
							zaerie.transform.parent = lc.currentLevelContainer.transform;
							Monster.InitMonster((zaerie.GetComponent(typeof(Monster)) as Monster), hero, true);
						}
					}
					// One random zaerie from the swarm carries the room's small key.
					lc.GiveSmallKeyToMonster(zaeries[UnityEngine.Random.Range(0, zaeries.Count)]);
				}
			}
			step++;
		}
		else if (currentStep == 10)
		{
			// Step 10 registers the finished room, places the heroes, and hands control back to
			// lc.
			lc.roomsCreated.Add(lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom);
			lc.roomToCreate.transform.parent = this.transform;
			// When a linked passage was handled in step 3, the heroes are moved onto it.
			if (lc.passageHeroIsEntering) lc.PositionHeroOnPassage();
			if (jazza) jazza.Init(hero);
			lc.UpdateRoomNameGUI();
			// The combat log announces every room except Home.
			if (hero.ui.roomName.GetComponent<GUIText>().text != "Home")
			{
				CombatLog combatLog = hero.ui.combatLog;
				combatLog.AddEntry(string.Empty);
				combatLog.AddEntryWithTextures("You entered "+hero.ui.roomName.GetComponent<GUIText>().text+".", combatLog.wallTexture, combatLog.heroTexture, combatLog.wallTexture);
			}
			UnityEngine.Debug.Log("Entered "+hero.ui.roomName.GetComponent<GUIText>().text+".");
			foreach (Hero thisHero in hero.ui.gameInfo.heroes)
			{
				// The heroes become dynamic again; step 2 froze them.
				thisHero.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			hero.ui.loadingBar.Invoke("Hide", 0.1f);
			hero.ui.cameraContainer.enabled = true;
			// Time scale returns to 1 here for the double speed challenge, and again for every run
			// below.
			Challenge challenge = ChallengeManager.Get().currentChallenge;
			if (challenge.type == ChallengeType.DoubleSpeedChallenge) TimeScaleHelper.SetTimeScale(1);
			if (challenge.type != ChallengeType.None)
			{
				// Rooms reached counts built plus cleared rooms minus 2. With 0 cleared and 5
				// built, it is 3, so highestRoomReached becomes at least 4.
				int roomsReached = hero.levelCreator.roomsClearedInPreviousGame+hero.levelCreator.roomsCreated.Count-2;
				bool needsSaving = false;
				if (roomsReached+1 > challenge.highestRoomReached) needsSaving = true;
				if (challenge.highestRoomReached < roomsReached+1) challenge.highestRoomReached = roomsReached+1;
				// The first time highestRoomReached is exactly 30, the completion time is
				// recorded; the challenge is saved to disk only when something changed.
				if (challenge.timeAchieved == 0 && challenge.highestRoomReached == 30)
				{
					ChallengeManager.Get().currentChallenge.timeAchieved = LocalAchievementManager.GetUnixTimestampFromDateTime(DateTime.Now);
					needsSaving = true;
				}
				if (needsSaving) ChallengeManager.Get().SaveToDisk(hero);
			}
			UpdateChallengeInfo(hero);
			// At 30 or more, the challenge label reads Complete and its background is resized to
			// the new text width.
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
			// lc finishes and reveals the room, and this component then removes itself, which ends
			// the Update steps.
			lc.FinishCreatingRoomAndReveal();
			UnityEngine.Object.Destroy(this.GetComponent(typeof(RoomCreator)) as RoomCreator);
		}
	}

	/// <summary>
	/// Lays out the challenge label and shifts the room name label below it. Without an active
	/// challenge it does nothing.
	/// </summary>
	public static void UpdateChallengeInfo(Hero hero)
	{
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.None)
		{
			GUIText challengeText = hero.ui.challengeInfo.GetComponent(typeof(GUIText)) as GUIText;
			RoomNumber challengeNumber = hero.ui.challengeInfo.GetComponent(typeof(RoomNumber)) as RoomNumber;
			challengeText.text = ChallengeManager.Get().currentChallenge.title;
			Rect challengeInset = challengeNumber.background.pixelInset;
			// The background width is set to the negative of the text's screen width plus 20
			// pixels.
			challengeInset.width = -(challengeText.GetScreenRect().width+20);
			challengeNumber.background.pixelInset = challengeInset;
			Vector2 challengeOffset = challengeText.pixelOffset;
			// The challenge text is moved to y -19 and its background to y -10. The room name
			// moves to -52, with its background at -43.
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
			// The challenge label is activated only if it is not already active.
			if (!hero.ui.challengeInfo.gameObject.activeSelf) hero.ui.challengeInfo.gameObject.SetActive(true);
		}
	}
}
