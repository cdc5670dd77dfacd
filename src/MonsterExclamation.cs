/*
 * An exclamation mark that follows its monster's red arrow point, 0.2 above it, and destroys
 * itself after 1 s.
 */
using UnityEngine;

[System.Serializable]
public class MonsterExclamation : MonoBehaviour {
	public Monster monster;

	public virtual void Start() {
		Destroy(gameObject, 1);
	}

	public virtual void LateUpdate() {
		if (monster && monster.redArrowPosition) {
			transform.position = monster.redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
		}
	}
}
