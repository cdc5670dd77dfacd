/*
 * Handles collisions of the enemy's spinning saw. It hurts a hero at most once per 0.85 s, using
 * the timestamp stored on the parent enemy. It also registers shield blocks, knocks the enemy back
 * after either kind of hit, and throttles sparks and sound while visible.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ZaerieHandSaw : MonoBehaviour
{
	public Zaerie zaerie;
	
	public ParticleSystem sparks;
	
	public Hero hero;
	
	public float timeSoundLastPlayed;
	
	public virtual void Start()
	{
		// Each saw gets a random pitch between 0.9 and 1.1 so several saws don't sound identical.
		GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
	}
	
	/// <summary>
	/// The enemy disables itself when its body goes off-screen, so the saw coming into view
	/// switches it and its facing component back on.
	/// </summary>
	public virtual void OnBecameVisible()
	{
		if (!zaerie.enabled)
		{
			zaerie.enabled = true;
			((MonsterAlwaysFacesHero)zaerie.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;
		}
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		Vector2 point = coll.contacts[0].point;
		string tag = coll.gameObject.tag;
		if (tag == "Hero")
		{
			// Damage needs a hero able to take it, 0.85 s since the last hit, and no explosion
			// block from the saw's position.
			if (hero.CanTakeDamage() && !(Time.time < zaerie.lastTimeHitHero + 0.85f) && !hero.CanBlockExplosion(transform.position))
			{
				int baseDamage = ((Monster)zaerie.GetComponent(typeof(Monster))).baseDamage;
				int damageDealt = hero.DealDamage(baseDamage, ElementType.Physical);
				hero.ui.prefabMaster.CreateBloodSplat(point);
				hero.ui.EmitBloodSplashAtPosition(point);
				FloatingText.CreateFloatingText(point, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, hero);
				zaerie.lastTimeHitHero = Time.time;
				BounceBackFromCollision(coll);
				hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=", Zaerie.fontColor), ">Zaerie's Buzzsaw</color> cut you for "), damageDealt), " damage.")), hero.ui.combatLog.zaerieTexture, null, null);
			}
		}
		else if (tag == "Shield")
		{
			hero.ShakeScreen();
			hero.stats.shieldBlocks = hero.stats.shieldBlocks + 1;
			hero.shield.Vibrate();
			FloatingText.CreateFloatingText(point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
			BounceBackFromCollision(coll);
			string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", Shield.fontColor), ">Shield</color> blocked <color="), Zaerie.fontColor), ">Zaerie's Buzzsaw</color>.");
			// A block message is only logged if it differs from the last entry, so continuous
			// grinding against a shield logs once.
			if (hero.ui.combatLog.GetLastEntry() != text)
			{
				hero.ui.combatLog.AddEntryWithTextures(text, hero.ui.combatLog.shieldTexture, null, null);
			}
		}
		if (((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).isVisible)
		{
			// The spark count scales with frame time; for example, at 30 fps 150 × 1/30 gives 5
			// sparks.
			sparks.Emit(Mathf.RoundToInt(150 * Time.deltaTime));
			if (!(Time.time < timeSoundLastPlayed + 0.1f))
			{
				hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
				timeSoundLastPlayed = Time.time;
			}
		}
	}
	
	/// <summary>
	/// Cuts the enemy's speed to at most 2% of its current value, then pushes it 125–145 units away
	/// on x from whatever it hit, plus 20–25 upward.
	/// </summary>
	public virtual void BounceBackFromCollision(Collision2D coll)
	{
		float horizontalForce = 0f;
		zaerie.GetComponent<Rigidbody2D>().velocity = zaerie.GetComponent<Rigidbody2D>().velocity * Random.Range(0f, 0.02f);
		float force = Random.Range(125f, 145f);
		horizontalForce = ((base.transform.position.x < coll.gameObject.transform.position.x) ? (0f - force) : force);
		zaerie.GetComponent<Rigidbody2D>().AddForce(new Vector2(horizontalForce, Random.Range(20f, 25f)));
	}
	
	public virtual void Main()
	{
	}
}
