/*
 * Jitters a HUD element around its resting local position for 0.25 s after each Shake, then
 * restores that position and disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHudIsShaking : MonoBehaviour {
	public float endTime;
	public Vector3 originalLocalPosition;

	public virtual void Shake() {
		// The rest position is recorded only when idle, so a repeat Shake extends the time without
		// saving a jittered position.
		if (endTime == 0) originalLocalPosition = transform.localPosition;
		endTime = Time.time + 0.25f;
		enabled = true;
	}

	public virtual void LateUpdate() {
		if (Time.timeScale <= 0) return;
		if (endTime == 0) {
			enabled = false;
			return;
		}
		if (Time.time <= endTime) {
			float m = 0.01f;
			transform.localPosition = originalLocalPosition + new Vector3(UnityEngine.Random.Range(-m, m), UnityEngine.Random.Range(-m, m), 0);
		} else {
			transform.localPosition = originalLocalPosition;
			endTime = 0;
			enabled = false;
		}
	}
}
