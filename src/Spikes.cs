/*
 * Any living hero whose collider enters the trigger takes damage, logged as a spike trap impaling;
 * other colliders are ignored.
 */
using UnityEngine;

[System.Serializable]
public class Spikes : MonoBehaviour {

	public static string fontColor = "#b4b4b4";
	public int damage;
	public bool facingWest;
	public bool facingEast;

	public virtual void OnTriggerEnter2D(Collider2D other) {
		Hero hero = other.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (!hero || !hero.isAlive) return;
		hero.DealDamageAndLog(damage, ElementType.Physical, CombatLog.FormatStringWithColorTag("Spike Trap"), "impaled", hero.ui.combatLog.spikesTexture);
	}
}
