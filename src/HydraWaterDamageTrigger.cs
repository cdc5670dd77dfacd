/*
 * Hurts any living hero whose collider enters this trigger with acid damage, once for each entry,
 * and logs it.
 */
using UnityEngine;

[System.Serializable]
public class HydraWaterDamageTrigger : MonoBehaviour {

	public int damage;

	public virtual void OnTriggerEnter2D(Collider2D other) {
		Hero hero = other.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (!hero || !hero.isAlive) return;
		hero.DealDamageAndLog(damage, ElementType.Acid, "<color=" + Hydra.fontColor + ">Hydra's Water</color>", "burned", hero.ui.combatLog.hydraTexture);
	}
}
