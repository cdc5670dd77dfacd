/*
 * Runs the level-up sequence at a statue. StartSequence turns the hero's soul groups into counts
 * of red (health), green (attack) and purple (passive) souls, then schedules the explosion, the
 * wing effects and the first SpawnSoul with Invoke. SpawnSoul emits one soul per call, draining
 * red first, then green, then purple, and reschedules itself until all three counts are zero. It
 * then resets the hero's vial multipliers, re-enables the trigger collider and lowers the wings.
 * isBusy stays true for the whole run.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

[Serializable]
public class LevelUpStatue : MonoBehaviour
{
	public Hero hero;
	public LevelUpStatueWing leftWing;
	public LevelUpStatueWing rightWing;
	public GameObject soulSpawnPoint;
	public GameObject soulDoorExplosionPrefab;
	public GameObject redSoulPrefab;
	public GameObject greenSoulPrefab;
	public GameObject purpleSoulPrefab;
	public int healthToGive;
	public int attackPowerToGive;
	public int passivesToGive;
	public float spawnRate;
	public bool isBusy;
	public string[] passiveStrings;
	public AudioSource wingsUpSound;
	public AudioSource wingsDownSound;
	
	public virtual void  StartSequence (Hero newHero){
	// Cancels timers left from an earlier run so its pending SpawnSoul calls and flaps do not
	// interleave with this one.
	CancelInvoke();
	leftWing.CancelInvoke();
	rightWing.CancelInvoke();
	((BoxCollider2D) this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = false;
	isBusy = true;
	hero = newHero;
	healthToGive = 0;
	// Random.Range with ints excludes the upper bound: 3 to 10 health per soul group here, and 3
	// to 6 attack below. Example: two groups give 6 to 20 red souls and 6 to 12 green souls. The
	// one-hundred-health challenge gets no red souls.
	if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge) {
	for (int index = 0; index < hero.soulGroups.Count; index++) {
	healthToGive += UnityEngine.Random.Range(3, 11);
	}
	}
	attackPowerToGive = 0;
	for (int index = 0; index < hero.soulGroups.Count; index++) {
	attackPowerToGive += UnityEngine.Random.Range(3, 7);
	}
	if (hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials()) {
	passivesToGive = 0;
	}
	else if (!hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials()) {
	// The passive is upgraded here, at the start; purple souls only carry the text shown when they
	// are collected.
	passiveStrings = hero.passives.UpgradeRandomPassive();
	passivesToGive = hero.passives.purpleSoulsToSpawn;
	}
	else {
	passivesToGive = 1;
	}
	// Each group heads to this statue and counts toward the hero's turned-in total.
	foreach (SoulGroup thisGroup in hero.soulGroups) {
	thisGroup.GoToStatue((LevelUpStatue) this.GetComponent(typeof(LevelUpStatue)));
	hero.soulGroupsTurnedIn += 1;
	}
	leftWing.BecomeTeal();
	rightWing.BecomeTeal();
	// Timeline after the start: explosion at 1 s, wings up at 2 s, flap at 3 + spawnRate, first
	// soul at 3 + 2 × spawnRate. A spawnRate of 0.2 gives 3.2 s and 3.4 s.
	Invoke("Explode", 1);
	Invoke("RaiseWings", 2);
	leftWing.Invoke("QuickFlap", 3 + spawnRate);
	rightWing.Invoke("QuickFlap", 3 + spawnRate);
	Invoke("SpawnSoul", 3 + spawnRate + spawnRate);
	}
	
	public virtual void  RaiseWings (){
	hero.ui.vm.PlaySoundEffect(wingsUpSound);
	leftWing.Raise();
	rightWing.Raise();
	}
	
	public virtual void  Explode (){
	Instantiate(soulDoorExplosionPrefab, soulSpawnPoint.transform.position, Quaternion.identity);
	}
	
	public virtual void  SpawnSoul (){
	LevelUpStatueSoul newSoul = null;
	var pointToSpawnSoulFrom = soulSpawnPoint.transform.position;
	// When the statue is inactive in the hierarchy, souls start from the hero's soul passage point
	// instead.
	if (!gameObject.activeInHierarchy) {
	pointToSpawnSoulFrom = hero.soulPassagePoint.transform.position;
	}
	var finishedGivingSouls = false;
	if (healthToGive > 0) {
	// A punishment that forbids a colour zeroes its count without spawning a soul, which also
	// counts as finishing that colour.
	if (hero.ui.punisher.finalPunishments.NoRedLevelUpVials()) {
	healthToGive = 0;
	}
	else {
	healthToGive--;
	newSoul = (LevelUpStatueSoul) ((GameObject) Instantiate(redSoulPrefab, pointToSpawnSoulFrom, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
	}
	// Finishing red turns the wings green to show the next colour; finishing green turns them
	// purple.
	if (healthToGive == 0) {
	finishedGivingSouls = true;
	PlayWingsDownSound();
	leftWing.BecomeGreen();
	rightWing.BecomeGreen();
	}
	}
	else if (attackPowerToGive > 0) {
	if (hero.ui.punisher.finalPunishments.NoGreenLevelUpVials()) {
	attackPowerToGive = 0;
	}
	else {
	attackPowerToGive--;
	newSoul = (LevelUpStatueSoul) ((GameObject) Instantiate(greenSoulPrefab, pointToSpawnSoulFrom, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
	}
	if (attackPowerToGive == 0) {
	finishedGivingSouls = true;
	PlayWingsDownSound();
	leftWing.BecomePurple();
	rightWing.BecomePurple();
	}
	}
	else if (passivesToGive > 0) {
	if (hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials()) {
	passivesToGive = 0;
	}
	else {
	passivesToGive--;
	newSoul = (LevelUpStatueSoul) ((GameObject) Instantiate(purpleSoulPrefab, pointToSpawnSoulFrom, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
	newSoul.passiveText = passiveStrings[2];
	}
	if (passivesToGive == 0) {
	finishedGivingSouls = true;
	}
	}
	if (newSoul) {
	newSoul.Init(hero);
	}
	if (healthToGive > 0 || attackPowerToGive > 0 || passivesToGive > 0) {
	// After a colour finishes, the next soul waits 1 s instead of spawnRate. The flap is timed
	// spawnRate before each spawn: normally at once, and after a colour change at 1 − spawnRate
	// (0.8 s for a spawnRate of 0.2).
	var nextSpawnRate = !finishedGivingSouls ? spawnRate : 1;
	Invoke("SpawnSoul", nextSpawnRate);
	leftWing.Invoke("QuickFlap", nextSpawnRate - spawnRate);
	rightWing.Invoke("QuickFlap", nextSpawnRate - spawnRate);
	}
	else {
	// All counts are zero here. The vial multipliers reset and the statue becomes usable again;
	// the wings turn grey now and lower, with their sound, a second later.
	hero.healthVialMultiplier = 0;
	hero.attackVialMultiplier = 0;
	hero.mysteryVialMultiplier = 0;
	isBusy = false;
	((BoxCollider2D) this.GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = true;
	leftWing.BecomeGrey();
	rightWing.BecomeGrey();
	leftWing.Invoke("Lower", 1);
	rightWing.Invoke("Lower", 1);
	Invoke("PlayWingsDownSound", 1);
	}
	}
	
	public virtual void  PlayWingsDownSound (){
	hero.ui.vm.PlaySoundEffect(wingsDownSound);
	}
	}
