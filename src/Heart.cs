/*
 * A heart pickup that heals a living, injured hero on trigger contact by up to healing, capped at
 * the missing health. It plays particles and sound, shows floating text and writes a combat log
 * line, then returns to the pool. HealthGlobe subclasses it, and the log line names and pictures
 * whichever of the two was picked up.
 */
using System;
using UnityEngine;

[Serializable]
public class Heart : MonoBehaviour {
	[NonSerialized]
	public static string fontColor = "#de4d50";
	[NonSerialized]
	public static string healingFontColor = "#24ec2e";
	public int healing;

	// An injured hero that touches it recovers its healing, up to max health, and it goes back to the pool.
	public virtual void OnTriggerEnter2D(Collider2D coll) {
		Hero hero = coll.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (!hero || !hero.isAlive || hero.health >= hero.maxHealth || ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge) return;
		// For example, healing 20 with 15 health missing restores 15.
		int healingAmount = Mathf.Min(healing, hero.maxHealth - hero.health);
		hero.health += healingAmount;
		hero.stats.healthRecovered += healingAmount;
		hero.healthGlobeHealingParticles.Play();
		hero.ui.vm.PlaySoundEffect(hero.healthGlobePickupSound);
		FloatingText.CreateFloatingText(hero.transform.position, "+" + healingAmount + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero);
		CombatLog log = hero.ui.combatLog;
		// HealthGlobe hides the static fontColor with new, so this type test picks which colour
		// and texture the log uses.
		bool globe = this is HealthGlobe;
		log.AddEntryWithTextures("The <color=" + (globe ? HealthGlobe.fontColor + ">Health Globe" : fontColor + ">Heart") + "</color> let you recover <color=" + healingFontColor + ">" + healingAmount + " health</color>.", globe ? log.healthGlobeTexture : log.heartTexture, log.plusTexture, log.heartTexture);
		GetComponent<PooledObject>().AddToPool();
	}
}
