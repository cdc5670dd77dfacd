using UnityEngine;

[System.Serializable]
public class Archer : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#b5c95f";
	public AudioSource takingDamageAudioSource;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Archer";
		Monster monster = (Monster)GetComponent(typeof(Monster));
		MonsterStats stats = newHero.levelCreator.archerStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * newHero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
