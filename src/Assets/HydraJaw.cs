/*
 * Swings a hydra jaw's z angle between closedAngle and openAngle. OpenJaw and CloseJaw set a
 * move's ends, start time and length, and Update eases along it with SmoothStep every frame.
 */
using UnityEngine;

[System.Serializable]
public class HydraJaw : MonoBehaviour {
	public ParticleSystem spitSplash;
	public float openAngle = -30;
	public float closedAngle;
	public float fromAngle;
	public float toAngle;
	public float timeMoveStarted;
	public float moveDuration;

	public virtual void OpenJaw(float dur) {
		fromAngle = closedAngle;
		toAngle = openAngle;
		timeMoveStarted = Time.time;
		moveDuration = dur;
	}

	public virtual void CloseJaw(float dur) {
		fromAngle = openAngle;
		toAngle = closedAngle;
		timeMoveStarted = Time.time;
		moveDuration = dur;
	}

	public virtual void Update() {
		// A zero duration jumps straight to toAngle. SmoothStep clamps percentages above 1, so the
		// jaw holds at toAngle once a move ends.
		float percentage = moveDuration > 0 ? (Time.time - timeMoveStarted) / moveDuration : 1;
		Vector3 localEulerAngles = transform.localEulerAngles;
		localEulerAngles.z = Mathf.SmoothStep(fromAngle, toAngle, percentage);
		transform.localEulerAngles = localEulerAngles;
	}
}
