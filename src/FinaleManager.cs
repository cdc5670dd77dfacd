using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FinaleManager : MonoBehaviour {

	public Hero hero;
	public List<Vector2> monsterSpawnPoints = new List<Vector2>();
	public OldMan1 oldMan;
	public List<Monster> monsters = new List<Monster>();

	// a room monster at each spawn point, all of them elite
	public virtual void SpawnMonsters(OldMan1 newOldMan) {
		oldMan = newOldMan;
		LevelCreator lc = hero.levelCreator;
		foreach (Vector2 point in monsterSpawnPoints) {
			GameObject prefab = lc.monsterPrefabs[UnityEngine.Random.Range(0, lc.monsterPrefabs.Count)];
			// The point is scaled by the level scale and lowered by 0.25. For example, (2, 3) at
			// scale 1.6 gives (3.2, 4.55).
			Monster monster = ((GameObject)Instantiate(prefab, point*lc.scale-new Vector2(0, 0.25f), Quaternion.identity)).GetComponent(typeof(Monster)) as Monster;
			// Set before InitMonster, which sees it as a finale monster.
			monster.isForFinale = true;
			Monster.InitMonster(monster, hero, true);
			monsters.Add(monster);
		}
	}

	// once every monster spawned is slain, Old Man Mazaar says well done, and the next action logs it
	public virtual void Update() {
		// An empty list means nothing to wait for. Clearing it makes the well-done line run once.
		if (monsters.Count == 0 || monsters.Exists(m => m.isAlive)) return;
		monsters.Clear();
		oldMan.conversation.enabled = true;
		oldMan.SayWellDone();
	}
}
