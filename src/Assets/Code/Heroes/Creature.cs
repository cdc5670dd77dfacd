/*
 * A base component for creatures: it holds health, damage, life flags and the owning hero, and
 * offers virtual hooks for subclasses to override. Most hooks here do nothing or answer false, 0,
 * a default or a field. The few with effects change health, isAlive, the icicle flag or the hero
 * reference.
 */
using System;
using UnityEngine;

[Serializable]
public class Creature : MonoBehaviour {
	public int health;
	public int maxHealth;
	public int baseDamage;
	public bool isAlive;
	public bool isFlinching;
	public bool drinkingVial;
	public Hero hero;
	public GameObject floatingTextSpawnPoint;
	public float timeLastHitByFire;
	public GibOnFire onFire;
	public bool iciclesAreActive;

	public virtual void ActivateIcicles() {
		iciclesAreActive=true;
	}

	public virtual void ShatterIcicles() {
		iciclesAreActive=false;
	}

	public virtual void LoadNewLevel() {
	}

	public virtual void SwitchLevel() {
	}

	public virtual bool CanBlockExplosion(Vector3 explosionPosition) {
		return false;
	}

	public virtual void ShakeScreen() {
	}

	/// <summary>
	/// The base version returns the damage unchanged: 12 in gives 12 out.
	/// </summary>
	public virtual int GetAdjustedDamage(int d) {
		return d;
	}

	/// <summary>
	/// This overload returns 0 and leaves health as it is, unlike the five-argument DealDamage
	/// below.
	/// </summary>
	public virtual int DealDamage(int amount,ElementType elementType) {
		return 0;
	}

	public virtual void ResetLastHitByDamageSources() {
	}

	public virtual void Spin() {
	}

	public virtual bool HealthIsLow() {
		return false;
	}

	public virtual void UpdateCollectablesText() {
	}

	public virtual void ShowBigBlackOverlay() {
	}

	public virtual bool CanDoStuff() {
		// Only isAlive is checked; a dead creature can do nothing.
		return isAlive;
	}

	public virtual bool CanSubmitAchievements() {
		return false;
	}

	public virtual bool TattieBogle() {
		return false;
	}

	public virtual void SlayFromDemo() {
		// Zeroes health only; unlike Slay, it leaves isAlive as it is.
		health=0;
	}

	public virtual int GetCurrentBaseDamageWithWeapon() {
		return baseDamage;
	}

	public virtual void GiveCoins(int amount) {
	}

	public virtual void SpendCoins(int amount) {
	}

	public virtual LocalCoopSetupInputType GetPlayerInputType() {
		// Returns the enum's zero value.
		return default(LocalCoopSetupInputType);
	}

	public virtual bool CanTakeDamage() {
		// A creature that is alive but at 0 health takes no damage.
		return isAlive && health>0;
	}

	public virtual void PlaySoulsAreMaxedOutAudio() {
	}

	public virtual void RestoreAudioListenerVolume() {
	}

	public virtual bool IsInViewFromPosition(Vector3 fromPoint) {
		return false;
	}

	public virtual void Awake() {
	}

	public virtual void Start() {
	}

	public virtual void DoJumpEffects(bool playSound) {
	}

	public virtual bool CanUseKeyboard() {
		return false;
	}

	public virtual void Update() {
	}

	public virtual void Init(Hero newHero) {
		hero=newHero;
	}

	public virtual void OnCollisionEnter2D(Collision2D coll) {
	}

	public virtual void Exclaim() {
	}

	public virtual void AddLoot(GameObject loot) {
	}

	public virtual void UpdateSpriteForBlood() {
	}

	public virtual void Slay(DamageImpactType impactType) {
		health=0;
		isAlive=false;
	}

	public virtual void DealDamage(int amount, DamageImpactType impactType, GameObject damageDealer, bool isCrit, Hero dealtByHero) {
		health-=amount;
		// Health floors at 0: 3 health hit for 5 ends at 0, not -2. isAlive is not changed here.
		if (health<0) health=0;
	}
}
