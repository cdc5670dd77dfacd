using UnityEngine;

[System.Serializable]
public class HydraWaterDamageTrigger : MonoBehaviour {

	public int damage;

	public virtual void OnTriggerEnter2D(Collider2D other) {
		Hero hero = other.gameObject.GetComponent(typeof(Hero)) as Hero;
		if (!hero || !hero.isAlive) return;
		int damageDealt = hero.DealDamage(damage, ElementType.Acid);
		FloatingText.CreateFloatingText(hero.transform.position, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, hero);
		hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Hydra.fontColor + ">Hydra's Water</color> burned you for " + damageDealt + " damage."), hero.ui.combatLog.hydraTexture, null, null);
	}
}
