/*
 * Tilts a hydra head by flinchAngle right after Flinch and eases the tilt back to zero over
 * duration seconds. The tilt is added to the head's current z rotation each LateUpdate;
 * timeFlinched -1 means idle.
 */
using UnityEngine;

[System.Serializable]
public class HydraHeadFlinch : MonoBehaviour {
	public float flinchAngle = 25;
	public float duration = 0.35f;
	public float timeFlinched = -1;

	public virtual void Flinch() {
		timeFlinched = Time.time;
	}

	public virtual void LateUpdate() {
		if (timeFlinched < 0) {
			return;
		}
		float percentage = (Time.time - timeFlinched) / duration;
		if (percentage >= 1) {
			timeFlinched = -1;
			return;
		}
		Vector3 localEulerAngles = transform.localEulerAngles;
		localEulerAngles.z += Mathf.SmoothStep(flinchAngle, 0, percentage);
		transform.localEulerAngles = localEulerAngles;
	}
}
