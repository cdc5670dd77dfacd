/*
 * Deals acid damage to a living hero entering its trigger and logs it under "Poison Trap" with the
 * acid cloud icon.
 */
using UnityEngine;

[System.Serializable]
public class PoisonTrap : MonoBehaviour {

	public int damage;
	public Hero hero;

	public virtual void Init(Hero newHero) {
		hero = newHero;
	}

	public virtual void OnTriggerEnter2D(Collider2D other) {
		// Colliders without a Hero component are ignored.
		Hero victim = other.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (victim && victim.isAlive) victim.DealDamageAndLog(damage, ElementType.Acid, CombatLog.FormatStringWithColorTag("Poison Trap"), "poisoned", victim.ui.combatLog.acidCloudTrapTexture);
	}
}
