using UnityEngine;

[System.Serializable]
public class Ogre : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#8fae5e";

	public virtual void Init(Hero newHero) {
		gameObject.name = "Ogre";
		Monster monster = (Monster)GetComponent(typeof(Monster));
		MonsterStats stats = newHero.levelCreator.ogreStats;
		monster.baseDamage = stats.damage;
		monster.maxHealth = stats.health * newHero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
