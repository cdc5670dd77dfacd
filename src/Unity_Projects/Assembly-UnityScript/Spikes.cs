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
		int damageDealt = hero.DealDamage(damage, ElementType.Physical);
		hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(CombatLog.FormatStringWithColorTag("Spike Trap") + " impaled you for " + damageDealt + " damage."), hero.ui.combatLog.spikesTexture, null, null);
	}
}
