using UnityEngine;

[System.Serializable]
public class Conductor : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#e8d84c";
	public ParticleSystem sparksHit;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Conductor";
		Monster monster = (Monster)GetComponent(typeof(Monster));
		MonsterStats stats = newHero.levelCreator.conductorStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * newHero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
