using UnityEngine;
using System.Collections.Generic;

// A rocket or a grenade in flight. A rocket (movementSpeed above 0) flies straight at its aim, as the Ice Wand's bolt does; a
// grenade follows the arc of BaseballGrenade.GetDesiredVelocity for timeToLand seconds (the engine has no physics).
// Where it arrives it blows up: PrefabMaster's push and damage, a log line for each monster hit, and a hero caught in it is hurt
// as by the weapon that fired it.
[System.Serializable]
public class Explosive : MonoBehaviour {

	public Hero hero;
	public Weapon2 weapon;
	public float movementSpeed;
	public float timeToLand;
	public float blastRadius;
	public Vector3 velocity;
	public int damage;

	public virtual void Launch(Hero newHero, Weapon2 newWeapon, Vector3 target, int newDamage) {
		hero = newHero;
		weapon = newWeapon;
		damage = newDamage;
		gameObject.name = weapon.GetWeaponName();
		// For a rocket, the time is distance over speed. For example, 6 units at speed 12 take 0.5
		// s. A zero distance gives zero velocity, and it explodes on the next frame.
		if (movementSpeed > 0) {
			timeToLand = Vector3.Distance(transform.position, target) / movementSpeed;
			velocity = timeToLand > 0 ? (target - transform.position) / timeToLand : Vector3.zero;
		}
		else {
			velocity = BaseballGrenade.GetDesiredVelocity(transform.position, target, timeToLand);
		}
	}

	public virtual void Update() {
		if (movementSpeed == 0) {
			// Gravity only pulls grenades.
			velocity.y += -9.81f * Time.deltaTime;
		}
		transform.position += velocity * Time.deltaTime;
		timeToLand -= Time.deltaTime;
		if (timeToLand <= 0) {
			Explode();
		}
	}

	public virtual void Explode() {
		Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, blastRadius, 5382912);
		List<Monster> monstersHit = new List<Monster>();
		foreach (Collider2D hit in hits) {
			Monster monster = (Monster)hit.gameObject.GetComponent(typeof(Monster));
			// A monster is logged and counted once, however many of its colliders are hit. Dead
			// ones are skipped.
			if (monster && monster.isAlive && !monstersHit.Contains(monster)) {
				monstersHit.Add(monster);
				weapon.LogHit(hero, "blasted", monster.gameObject, damage);
				hero.stats.damageDealt += damage;
			}
		}
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			// These flags are set on every hero just before the push and reset right after it, so
			// they only apply to this blast.
			h.hitByGrenade = weapon is BaseballGrenade;
			h.hitByRocketLauncher = weapon is RocketLauncher;
		}
		PrefabMaster.PushRigidbodiesFromExplosion(hits, gameObject, damage, hero, false);
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			h.ResetLastHitByDamageSources();
		}
		Destroy(gameObject);
	}
}
