using UnityEngine;

//health and damage of one kind of monster; raised each time the enemies level up (LevelCreator.LevelUpEnemyStats).
[System.Serializable]
public class MonsterStats {
	public int health;
	public int damage;

	// Gives the monster this kind's damage, and health for each hero.
	public virtual void ApplyTo(Monster monster, Hero hero) {
		monster.baseDamage = damage;
		monster.maxHealth = health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
	}
}
