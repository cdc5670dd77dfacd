using UnityEngine;

[System.Serializable]
public class SoulGroup : MonoBehaviour {

	public Hero hero;
	public LevelUpStatue statue;
	public float speed = 4;

	// A cluster of souls that follows the hero until it is turned in at a statue.
	public virtual void Init(Hero newHero) {
		hero = newHero;
		gameObject.SetActive(true);
	}

	// Flies into the statue; it leaves hero.soulGroups only when it arrives (never while the statue loops over them).
	public virtual void GoToStatue(LevelUpStatue newStatue) {
		statue = newStatue;
		gameObject.SetActive(true);
	}

	public virtual void Update() {
		if (statue) {
			Vector3 target = statue.soulSpawnPoint.transform.position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * 2 * Time.deltaTime);
			if (transform.position == target) {
				hero.soulGroups.Remove(this);
				Destroy(gameObject);
			}
		} else if (hero) {
			Vector3 target = hero.transform.position + new Vector3(0, 1.5f, 0);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime * Vector3.Distance(transform.position, target));
		}
	}
}
