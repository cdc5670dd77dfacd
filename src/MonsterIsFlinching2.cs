/*
 * Flinches a monster's neck. Flinch starts a 0.3 s move, and each LateUpdate eases the neck's z
 * angle from 16.4 back to 0; at the end it sets the angle to 0 and disables the component.
 */
using UnityEngine;

[System.Serializable]
public class MonsterIsFlinching2 : MonoBehaviour {
	public Monster monster;
	public float healthyStartTime;
	public float healthyEndTime;

	public virtual void Flinch() {
		monster = (Monster)GetComponent(typeof(Monster));
		healthyStartTime = Time.time;
		healthyEndTime = healthyStartTime + 0.3f;
		((MonsterIsFlinching2)GetComponent(typeof(MonsterIsFlinching2))).enabled = true;
	}

	public virtual void LateUpdate() {
		if (!monster || !monster.neck) {
			return;
		}
		float percentage = (Time.time - healthyStartTime) / 0.3f;
		Vector3 neckLocalEuler = monster.neck.transform.localEulerAngles;
		// For example, 0.15 s in, percentage 0.5 gives 8.2 degrees.
		neckLocalEuler.z = Mathf.SmoothStep(16.4f, 0, percentage);
		if (Time.time >= healthyEndTime) {
			neckLocalEuler.z = 0;
			((MonsterIsFlinching2)GetComponent(typeof(MonsterIsFlinching2))).enabled = false;
		}
		monster.neck.transform.localEulerAngles = neckLocalEuler;
	}
}
