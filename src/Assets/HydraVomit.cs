/*
 * An acid projectile lobbed at the hero. Init gives it the velocity that BaseballGrenade computes
 * to reach the hero's position in flightTime seconds, and destroys it after 5 s in any case. On
 * its first collision it damages a hero that can take damage, with floating text and a combat log
 * line, or hits a shield. Any collision destroys it.
 */
using UnityEngine;

[System.Serializable]
public class HydraVomit : MonoBehaviour {
	public Hero hero;
	public int damage;
	public float flightTime = 0.8f;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (body) {
			body.velocity = BaseballGrenade.GetDesiredVelocity(transform.position, hero.transform.position, flightTime);
		}
		Destroy(gameObject, 5);
	}

	public virtual void OnCollisionEnter2D(Collision2D coll) {
		Hero hitHero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
		if (coll.gameObject.tag == "Hero" && hitHero && hitHero.CanTakeDamage()) {
			int damageDealt = hitHero.DealDamage(damage, ElementType.Acid);
			FloatingText.CreateFloatingText(transform.position, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, hitHero);
			hitHero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Hydra.fontColor + ">Hydra's Vomit</color> burned you for " + damageDealt + " damage."), hitHero.ui.combatLog.GetTextureFromString("Hydra", 0), null, null);
		}
		else if (coll.gameObject.tag == "Shield") {
			ShieldCollider shieldCollider = (ShieldCollider)coll.gameObject.GetComponent(typeof(ShieldCollider));
			if (shieldCollider) {
				shieldCollider.shield.HitShield(transform.position);
			}
		}
		Destroy(gameObject);
	}
}
