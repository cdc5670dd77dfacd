using UnityEngine;

[System.Serializable]
public class FlailKnight : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#a9a9bd";
	public FlailKnightSpinner spinner;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Flail Knight";
		Monster monster = (Monster)GetComponent(typeof(Monster));
		MonsterStats stats = newHero.levelCreator.flailKnightStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * newHero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
