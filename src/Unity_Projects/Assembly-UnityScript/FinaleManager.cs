using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FinaleManager : MonoBehaviour {

	public Hero hero;
	public List<Vector2> monsterSpawnPoints = new List<Vector2>();

	// a room monster at each spawn point, all of them elite
	public virtual void SpawnMonsters() {
		LevelCreator lc = hero.levelCreator;
		foreach (Vector2 point in monsterSpawnPoints) {
			GameObject prefab = lc.monsterPrefabs[UnityEngine.Random.Range(0, lc.monsterPrefabs.Count)];
			Monster monster = ((GameObject)Instantiate(prefab, point*lc.scale-new Vector2(0, 0.25f), Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
			monster.isForFinale = true;
			Monster.InitMonster(monster, hero, true);
		}
	}
}
