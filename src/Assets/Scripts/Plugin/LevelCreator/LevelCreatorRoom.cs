/*
 * Describes one generated room: its floor grid, spawn data, passages, audio and the decals left in
 * it. CreateFloorVectors lays out floor cells according to roomType and fills floorVectors, then
 * SetSpawnableVectors derives spawnableVectors from those cells. On Awake the room picks a random
 * music clip. On Start it records the sequence name of the room created before it and saves the
 * game. Each Update trims its decals down to the level creator's limit.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;

[Serializable]
public class LevelCreatorRoom : MonoBehaviour
{
	/// <summary>
	/// The list is oldest first: Update fades and drops entries from the front once the count
	/// passes the limit.
	/// </summary>
	public List<Decal> decals = new List<Decal>();
	
	public LevelCreatorRoomPrefab prefab;
	public string roomName;
	public LevelCreatorRoomType roomType;
	
	public Color subtitleTextColor;
	public Color subtitleBackgroundColor;
	public List<GameObject> requiredObjects = new List<GameObject>();
	public Vector2 monstersToSpawn;
	public bool spawnTraps;
	
	/// <summary>
	/// Grid cells of the room's floor, one unit apart, filled by CreateFloorVectors.
	/// </summary>
	public List<Vector2> floorVectors = new List<Vector2>();
	public List<Vector2> wallVectors = new List<Vector2>();
	/// <summary>
	/// Floor cells with no floor cell directly below them (y minus one), rebuilt from floorVectors
	/// by SetSpawnableVectors.
	/// </summary>
	public List<Vector2> spawnableVectors = new List<Vector2>();
	public bool hasBeenCreated;
	
	public AudioSource speechSource;
	public List<AudioClip> introSpeechClips = new List<AudioClip>();
	
	public List<LevelCreatorPassage> passages = new List<LevelCreatorPassage>();
	
	public bool hasAWaypoint;
	public int floorNumber;
	
	public bool giveSmallKeyToRandomMonster;
	public bool containsATreasureChest;
	
	public List<AudioClip> possibleMusicClips = new List<AudioClip>();
	
	public virtual void  Awake (){
	if (possibleMusicClips.Count > 0) {
	// Random.Range with int bounds excludes the upper bound, so any index from 0 to Count-1 can be
	// chosen. With no clips, the AudioSource keeps its assigned clip.
	GetComponent<AudioSource>().clip = possibleMusicClips[UnityEngine.Random.Range(0, possibleMusicClips.Count)];
	}
	}
	
	/// <summary>
	/// Moves each object tagged Soul that carries a LevelUpStatueSoul or Soul component to the
	/// first hero's soul passage point.
	/// </summary>
	public virtual void  RepositionActiveSouls (){
	GameObject[] souls = GameObject.FindGameObjectsWithTag("Soul");
	foreach (var thisSoul in souls) {
	if (thisSoul.GetComponent(typeof(LevelUpStatueSoul)) || thisSoul.GetComponent(typeof(Soul))) {
	thisSoul.transform.position = GameInfo.global.heroes[0].soulPassagePoint.transform.position;
	}
	}
	}
	
	public virtual void  Start (){
	bool isHeroAlive = false;
	// Saving happens only if at least one hero both has health above zero and is flagged alive.
	foreach (Hero thisHero in GameInfo.global.heroes) {
	if (thisHero.health > 0 && thisHero.isAlive) {
	isHeroAlive = true;
	break;
	}
	}
	if (isHeroAlive) {
	LevelCreator levelCreator = GameInfo.global.heroes[0].levelCreator;
	if (levelCreator.roomsCreated.Count > 1) {
	// Count-2 is the entry before the newest in roomsCreated. With a single room created, neither
	// a sequence is recorded nor the game saved.
	LevelCreatorRoom lastRoomCreated = levelCreator.roomsCreated[levelCreator.roomsCreated.Count - 2];
	if (lastRoomCreated.prefab == LevelCreatorRoomPrefab.HydraLair || lastRoomCreated.prefab == LevelCreatorRoomPrefab.CTF || lastRoomCreated.prefab == LevelCreatorRoomPrefab.JazzaLair || lastRoomCreated.prefab == LevelCreatorRoomPrefab.KidnappingBoss || lastRoomCreated.prefab == LevelCreatorRoomPrefab.ScreenShotSaturday || lastRoomCreated.prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries || lastRoomCreated.prefab == LevelCreatorRoomPrefab.TimeFlux || lastRoomCreated.prefab == LevelCreatorRoomPrefab.Vials || lastRoomCreated.prefab == LevelCreatorRoomPrefab.TreasureShop || lastRoomCreated.prefab == LevelCreatorRoomPrefab.Finale || lastRoomCreated.prefab == LevelCreatorRoomPrefab.Forest) {
	// Finale and Forest pass the check above but have no case here, so they save the game without
	// adding a sequence name.
	var thisRoomSequence = string.Empty;
	switch (lastRoomCreated.prefab) {
	case LevelCreatorRoomPrefab.HydraLair:
	thisRoomSequence = "HydraRoomSequence";
	break;
	case LevelCreatorRoomPrefab.CTF:
	thisRoomSequence = "CTFRoomSequence";
	break;
	case LevelCreatorRoomPrefab.JazzaLair:
	thisRoomSequence = "JazzaRoomSequence";
	break;
	case LevelCreatorRoomPrefab.KidnappingBoss:
	thisRoomSequence = "KidnappingRoomSequence";
	break;
	case LevelCreatorRoomPrefab.ScreenShotSaturday:
	thisRoomSequence = "SSSRoomSequence";
	break;
	case LevelCreatorRoomPrefab.TimeFlux:
	thisRoomSequence = "TimeFluxRoomSequence";
	break;
	case LevelCreatorRoomPrefab.AttackOfTheZaeries:
	thisRoomSequence = "ZaerieRoomSequence";
	break;
	case LevelCreatorRoomPrefab.Vials:
	thisRoomSequence = "VialsRoomSequence";
	break;
	case LevelCreatorRoomPrefab.TreasureShop:
	thisRoomSequence = "TreasureShopRoomSequence";
	break;
	}
	if (thisRoomSequence != string.Empty) {
	GameInfo.global.roomSequencesCompleted.Add(thisRoomSequence);
	}
	GameSaver.global.SaveGame();
	}
	}
	} else {
	Debug.Log("Not saving game because no heroes are alive.");
	}
	}
	
	public virtual void  Update (){
	// Example: with a limit of 10 and 12 decals, decals[0] is faded and removed twice, leaving the
	// 10 newest.
	for (; decals.Count > GameInfo.global.heroes[0].levelCreator.decalLimit; decals.RemoveAt(0)) {
	decals[0].FadeOut();
	}
	}
	
	public virtual void  CreateFloorVectors (){
	int extraDistance = 1;
	switch (roomType) {
	case LevelCreatorRoomType.PoisonTest:
	// PoisonTest is a fixed 4 by 3 block: 12 cells, of which the 4 in row y = 0 become spawnable.
	for (int x = 0; x < 4; x++) {
	for (int y = 0; y < 3; y++) {
	floorVectors.Add(new Vector2(x, y));
	}
	}
	SetSpawnableVectors();
	hasBeenCreated = true;
	break;
	case LevelCreatorRoomType.HomeTown:
	// HomeTown has two separate cells three units apart; both are spawnable since neither has a
	// cell below.
	floorVectors.Add(new Vector2(0, 0));
	floorVectors.Add(new Vector2(-3, 0));
	SetSpawnableVectors();
	hasBeenCreated = true;
	break;
	case LevelCreatorRoomType.DrunkenWalk:
	var currentVector = Vector2.zero;
	floorVectors.Add(currentVector);
	// The target is required objects plus the upper monster count plus one. Example: 2 objects and
	// monstersToSpawn.y of 3 give 6.
	var numberOfVectorsToCreate = Mathf.RoundToInt(requiredObjects.Count + monstersToSpawn.y + extraDistance);
	var index = 0;
	// Each outer pass walks until the inner loop has added that many new cells, then recounts the
	// spawnable cells. Passes repeat until the spawnable count reaches the target, and the walker
	// continues from where it stopped.
	for (; spawnableVectors.Count < numberOfVectorsToCreate; ) {
	index = 0;
	// index counts only newly added cells; steps onto cells already in the list move the walker
	// without counting.
	for (; index < numberOfVectorsToCreate; ) {
	var offsetVector = new Vector2();
	var newRoomDirectionIndex = UnityEngine.Random.Range(0, 4);
	if (newRoomDirectionIndex == 0) {
	offsetVector = new Vector2(0, 1);
	}
	else if (newRoomDirectionIndex == 1) {
	offsetVector = new Vector2(1, 0);
	}
	else if (newRoomDirectionIndex == 2) {
	offsetVector = new Vector2(0, -1);
	}
	else if (newRoomDirectionIndex == 3) {
	offsetVector = new Vector2(-1, 0);
	}
	currentVector += offsetVector;
	if (!floorVectors.Contains(currentVector)) {
	floorVectors.Add(currentVector);
	// CTF rooms also get the cell above each new cell, making the layout at least two cells tall.
	if (prefab == LevelCreatorRoomPrefab.CTF && !floorVectors.Contains(currentVector + new Vector2(0, 1))) {
	floorVectors.Add(currentVector + new Vector2(0, 1));
	}
	index++;
	}
	}
	SetSpawnableVectors();
	}
	hasBeenCreated = true;
	break;
	default:
	break;
	}
	}
	
	public virtual void  SetSpawnableVectors (){
	// Cleared first so that the repeated calls from the walk loop do not add duplicates.
	spawnableVectors.Clear();
	foreach (var floorVector in floorVectors) {
	if (!floorVectors.Contains(floorVector + new Vector2(0, -1))) {
	spawnableVectors.Add(floorVector);
	}
	}
	}
	}
