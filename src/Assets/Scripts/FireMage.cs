using UnityEngine;

[System.Serializable]
public class FireMage : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#ff6a1c";

	public virtual void Init(Hero newHero) {
		gameObject.name = "Fire Mage";
		Monster monster = (Monster)GetComponent(typeof(Monster));
		MonsterStats stats = newHero.levelCreator.fireMageStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * newHero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
