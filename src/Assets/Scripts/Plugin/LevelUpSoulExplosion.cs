/*
 * A burst that follows a hero. Execute places it on the hero, emits particles, slays monsters
 * inside its circle collider's radius and pushes nearby rigidbodies with twice the hero's base
 * damage. LateUpdate then keeps it on the hero and deactivates it after a five-second smooth-step
 * timer. Execute must run first, because LateUpdate reads hero and ssh.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

[Serializable]
public class LevelUpSoulExplosion : MonoBehaviour
{
	public ParticleSystem part1;
	public ParticleSystem part2;
	public ParticleSystem part3;
	public Hero hero;
	public SmoothStepHelper ssh;
	
	public virtual void  Execute (Hero newHero){
	hero = newHero;
	transform.position = hero.transform.position;
	ssh = SmoothStepHelper.CreateWithDuration(5);
	part1.gameObject.SetActive(true);
	part1.Emit(50);
	part2.Emit(50);
	part3.Emit(1);
	var radius = ((CircleCollider2D) this.GetComponent(typeof(UnityEngine.CircleCollider2D))).radius;
	// Each collider found with layer mask 256 is used as a Monster and slain with an explosion
	// impact.
	var colliders = Physics2D.OverlapCircleAll(transform.position, radius, 256);
	foreach (var collider in colliders) {
	((Monster) collider.gameObject.GetComponent(typeof(Monster))).Slay(DamageImpactType.Explosion);
	}
	var hits = Physics2D.OverlapCircleAll(transform.position, radius, 4325888);
	PrefabMaster.PushRigidbodiesFromExplosion(hits, gameObject, hero.baseDamage * 2, hero, true);
	}
	
	public virtual void  LateUpdate (){
	transform.position = hero.transform.position;
	if (ssh.IsDone()) {
	gameObject.SetActive(false);
	}
	}
	}
