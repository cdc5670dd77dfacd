using UnityEngine;

//health and damage of one kind of monster; raised each time the enemies level up (LevelCreator.LevelUpEnemyStats).
[System.Serializable]
public class MonsterStats {
	public int health;
	public int damage;
}
