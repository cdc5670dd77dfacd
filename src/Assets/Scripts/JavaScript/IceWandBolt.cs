/*
 * A homing ice bolt that flies each frame toward a creature or boss body and, once within range,
 * deals damage, credits the hero and writes a combat log entry. Either hit path, or losing both
 * targets, ends in Explode, which plays the burst and sound, leaves the particle trail to fade out
 * on its own, and destroys the bolt. Effects and logging go through the hero's UI, stats and
 * passives.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using Boo.Lang.Runtime;

[Serializable]
public class IceWandBolt : MonoBehaviour
{
	public Creature targetCreature;

	public BossBody targetBossBody;

	public float movementSpeed;

	public Hero hero;

	public float distanceThreshold;

	public AudioClip explosionClip;

	public int damage;

	public bool damageIsCrit;

	public ParticleSystem particleTrail;

	public virtual void Update()
	{
		// Unity's overloaded bool test is false for destroyed objects, so a target killed in
		// flight also makes the bolt explode here rather than chase a dead reference.
		if (!targetCreature && !targetBossBody)
		{
			Explode();
		}
		else
		{
			// The creature wins when both targets are set, and the target position is re-read each
			// frame so the bolt homes in on a moving target.
			Vector3 targetPosition = ((targetCreature != null) ? targetCreature.transform.position : targetBossBody.transform.position);
			// MoveTowards does not overshoot; at movementSpeed 10 and deltaTime 0.02 the bolt
			// advances 0.2 units this frame.
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, movementSpeed * Time.deltaTime);
			// A hit counts when the distance is at or below distanceThreshold.
			if (!(Vector3.Distance(transform.position, targetPosition) > distanceThreshold))
			{
				string victimName = null;
				if (targetCreature)
				{
					Monster monster = (Monster)targetCreature.GetComponent(typeof(Monster));
					// Health is checked before DealDamage, so the floating number only appears for
					// a monster still alive when the bolt arrives.
					if (monster.health > 0)
					{
						Vector3 position = ((!monster.floatingTextSpawnPoint) ? monster.transform.position : monster.floatingTextSpawnPoint.transform.position);
						// Crits use 1.25 times the normal font size, truncated to int: a base of
						// 20 gives 25.
						FloatingText.CreateFloatingText(position, FloatingText.FormatDamageForText(damage), Color.white, (int)((!damageIsCrit) ? FloatingText.DamageDealtFontSize : (FloatingText.DamageDealtFontSize * 1.25f)), hero);
					}
					monster.GetComponent<Rigidbody2D>().mass = 1.5f;
					if ((Zaerie)monster.GetComponent(typeof(Zaerie)))
					{
						monster.GetComponent<Rigidbody2D>().gravityScale = 0.02f;
					}
					hero.stats.damageDealt = hero.stats.damageDealt + damage;
					monster.DealDamage(damage, DamageImpactType.Melee, gameObject, damageIsCrit, hero);
					hero.passives.GiveHealthOnHit();
					// Pushes the monster upward with a fixed 115 force after its mass is set to
					// 1.5.
					monster.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, UnityEngine.Random.Range(115f, 115f)));
					monster.ActivateIcicles();
					victimName = CombatLog.FormatStringWithColorTag(monster.gameObject.name);
					hero.ui.combatLog.AddEntryWithTextures("Your <color=" + IceWand.fontColor + ">Ice Wand</color> chilled " + victimName + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, null, null);
					Explode();
				}
				else if (targetBossBody)
				{
					hero.stats.damageDealt = hero.stats.damageDealt + damage;
					targetBossBody.DealDamageAndStuff(damage, transform.position, true, damageIsCrit);
					hero.passives.GiveHealthOnHit();
					victimName = CombatLog.FormatStringWithColorTag(targetBossBody.boss.gameObject.name);
					hero.ui.combatLog.AddEntryWithTextures("Your <color=" + IceWand.fontColor + ">Ice Wand</color> chilled " + victimName + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, null, null);
					Explode();
				}
			}
		}
	}

	public virtual void Explode()
	{
		// One shared explosion particle system on the hero's UI is moved to the bolt and emits 45
		// particles, so no new emitter is created per bolt.
		hero.ui.iceWandBoltExplosion.transform.position = transform.position;
		hero.ui.iceWandBoltExplosion.Emit(45);
		AudioSource.PlayClipAtPoint(explosionClip, transform.position, hero.ui.vm.sfxLevel * 0.1f);
		hero.levelCreator.AddToCurrentLevel(particleTrail.gameObject);
		// The trail stops emitting and removes itself 0.75 seconds later, letting existing
		// particles fade before the bolt object is destroyed.
		particleTrail.enableEmission = false;
		SelfDestructor selfDestructor = (SelfDestructor)particleTrail.gameObject.AddComponent(typeof(SelfDestructor));
		selfDestructor.Invoke("SelfDestruct", 0.75f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
