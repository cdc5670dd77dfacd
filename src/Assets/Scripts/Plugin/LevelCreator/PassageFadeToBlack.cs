using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;

[Serializable]
public class PassageFadeToBlack : MonoBehaviour
{
	public LevelCreatorPassage passage;
	public GameObject soulPoint;
	
	/// <summary>
	/// Starts a transition once every hero stands in this trigger. Entries are ignored while the
	/// level creator is not Idle.
	/// </summary>
	public virtual void  OnTriggerEnter2D (Collider2D coll){
	if (coll.gameObject.tag == "Hero") {
	var hero = (Hero) coll.gameObject.GetComponent(typeof(Hero));
	var levelCreator = hero.levelCreator;
	if (levelCreator.state == LevelCreatorState.Idle) {
	bool allHeroesAreInTheTriggerZone = true;
	// A lone hero skips the overlap test. With several heroes, each other hero's box must
	// intersect this trigger.
	if (hero.ui.gameInfo.heroes.Count > 1) {
	Bounds triggerBounds = ((BoxCollider2D) this.GetComponent(typeof(UnityEngine.BoxCollider2D))).bounds;
	foreach (Hero thisHero in hero.ui.gameInfo.heroes) {
	if (hero != thisHero && !triggerBounds.Intersects(((BoxCollider2D) thisHero.GetComponent(typeof(UnityEngine.BoxCollider2D))).bounds)) {
	allHeroesAreInTheTriggerZone = false;
	break;
	}
	}
	}
	if (allHeroesAreInTheTriggerZone) {
	// Set at once so further trigger entries are ignored until the creator returns to Idle.
	levelCreator.state = LevelCreatorState.CreatingLevel;
	var ui = hero.ui;
	// if a quick restart object was spawned at the beginning of our level
	var quickRestartDude = GameObject.FindWithTag("QUICK_RESTART");
	if (quickRestartDude) {
	// destroy him. the hero has moved on
	Destroy(quickRestartDude);
	}
	else // the player has cleared his first room then died and tried to quick restart, then went through to the end again... so show the big black screen overlay again
	{
	ui.bigBlackScreenOverlay.ShowOverlay();
	}
	// if the passage leads to a next room
	if (passage.nextLevelContainer) {
	// set the container to enable
	levelCreator.containerToEnable = passage.nextLevelContainer;
	// Revisits an existing room: heroes arrive at the sister passage, not at a waypoint.
	levelCreator.passageHeroIsEntering = passage.sisterPassage;
	levelCreator.waypointHeroIsEntering = null;
	// set the soul point for this level
	foreach (Hero thisHero in hero.ui.gameInfo.heroes) {
	// Souls gather at the sister passage's soul point in the room being entered.
	thisHero.soulPassagePoint = levelCreator.passageHeroIsEntering.fadeToBlack.soulPoint;
	}
	// Delayed by the overlay duration plus the creation delay, so the switch happens behind a
	// fully black screen.
	Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
	}
	else // the passage leads to a new level
	{
	levelCreator.containerToEnable = null;
	var prefabMaster = hero.ui.prefabMaster;
	GameObject roomPrefab = null;
	// nextRoom.prefab must match one of these cases. Any other value leaves roomPrefab null, and
	// the Instantiate call below fails.
	switch (passage.nextRoom.prefab) {
	case LevelCreatorRoomPrefab.Encampment:
	roomPrefab = prefabMaster.encampmentRoom;
	break;
	case LevelCreatorRoomPrefab.Forest:
	roomPrefab = prefabMaster.forestRoom;
	break;
	case LevelCreatorRoomPrefab.HydraLair:
	roomPrefab = prefabMaster.hydraLairRoom;
	break;
	case LevelCreatorRoomPrefab.CTF:
	roomPrefab = prefabMaster.ctfRoom;
	break;
	case LevelCreatorRoomPrefab.JazzaLair:
	roomPrefab = prefabMaster.jazzaRoom;
	break;
	case LevelCreatorRoomPrefab.KidnappingRoom:
	roomPrefab = prefabMaster.kidnappingRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.KidnappingBoss:
	roomPrefab = prefabMaster.kidnappingBossRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.ScreenShotSaturday:
	roomPrefab = prefabMaster.screenShotSaturdayRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.AttackOfTheZaeries:
	roomPrefab = prefabMaster.attackOfTheZaeriesRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.TimeFlux:
	roomPrefab = prefabMaster.timeFluxRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.Vials:
	roomPrefab = prefabMaster.vialsRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.TreasureShop:
	roomPrefab = prefabMaster.treasureShopRoom.gameObject;
	break;
	case LevelCreatorRoomPrefab.Finale:
	roomPrefab = prefabMaster.finaleRoom.gameObject;
	break;
	}
	var thisRoom = (LevelCreatorRoom) Instantiate(roomPrefab).GetComponent(typeof(LevelCreatorRoom));
	thisRoom.transform.parent = levelCreator.transform;
	levelCreator.roomToCreate = thisRoom;
	// determine if the enemy stats level up at this room
	var roomIndex = levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame;
	if (levelCreator.roomNumbersToLevelUpEnemyStats.Contains(roomIndex)) {
	// Removed once used, so each room number levels up enemy stats at most once.
	levelCreator.roomNumbersToLevelUpEnemyStats.Remove(roomIndex);
	levelCreator.LevelUpEnemyStats();
	}
	if (levelCreator.needToSayThatEnemiesAreStronger) {
	// show an intermission before loading the level
	levelCreator.needToSayThatEnemiesAreStronger = false;
	Invoke("ShowIntermission", BigBlackScreenOverlay.duration + 0.1f);
	// Loading waits 2.6 s longer than usual so the intermission text is shown first.
	Invoke("LoadNewLevel", 2.6f + BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
	}
	else // just load the level
	{
	Invoke("LoadNewLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
	}
	}
	// no matter what disable the trigger so the event doesn't fire a second time (when the black screen fades out)
	((BoxCollider2D) this.GetComponent(typeof(BoxCollider2D))).enabled = false;
	}
	}
	}
	}
	
	/// <summary>
	/// These run after a delay and look the hero up again rather than keeping the one that entered.
	/// </summary>
	public virtual void  ShowIntermission (){ Hero.GetHero().ui.intermissionText.ShowText("Your enemies grow stronger..."); }
	
	public virtual void  LoadNewLevel (){ Hero.GetHero().levelCreator.CreateNewLevel(); }
	
	public virtual void  SwitchLevel (){ Hero.GetHero().levelCreator.SwitchLevel(); }
	
	/// <summary>
	/// Re-arms the trigger that was switched off during the last transition.
	/// </summary>
	public virtual void  OnEnable (){ ((BoxCollider2D) this.GetComponent(typeof(BoxCollider2D))).enabled = true; }
	}
