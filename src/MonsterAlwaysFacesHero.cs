/*
 * Each frame flips a living monster's x scale sign so it faces its hero: negative when the hero is
 * to its left.
 */
using UnityEngine;

[System.Serializable]
public class MonsterAlwaysFacesHero : MonoBehaviour {

	public virtual void Update() {
		Monster monster = (Monster)GetComponent(typeof(Monster));
		if (monster && monster.isAlive && monster.hero) {
			Vector3 localScale = transform.localScale;
			localScale.x = Mathf.Abs(localScale.x) * (monster.hero.transform.position.x < transform.position.x ? -1 : 1);
			transform.localScale = localScale;
		}
	}
}
