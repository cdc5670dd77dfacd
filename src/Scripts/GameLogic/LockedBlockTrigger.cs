/*
 * Once unlocked, the parent block rises by riseHeight at riseSpeed per second until it reaches the
 * target.
 */
using UnityEngine;

[System.Serializable]
public class LockedBlockTrigger : MonoBehaviour {

	// 0 locked, 1 rising, 2 open
	public int phase;
	public Vector3 origPosition;
	public float riseHeight = 2.66f;
	public float riseSpeed = 2;

	public virtual void Unlock(Hero hero) {
		// Later calls are ignored, so the rise keeps the start position saved here.
		if (phase != 0) return;
		origPosition = transform.parent.position;
		(GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = false;
		phase = 1;
	}

	public virtual void Update() {
		if (phase != 1) return;
		Vector3 target = origPosition + new Vector3(0, riseHeight, 0);
		transform.parent.position = Vector3.MoveTowards(transform.parent.position, target, riseSpeed * Time.deltaTime);
		if (transform.parent.position == target) phase = 2;
	}
}
