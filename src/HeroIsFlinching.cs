/*
 * Plays a flinch on the hero's neck. Flinch tilts it to 16.4 degrees, disables this component, and
 * holds the pose for a stun-reduced 0.3 seconds. StopFlinching then re-enables the component, so
 * LateUpdate eases the neck back to 0 over 0.3 seconds and switches itself off.
 */
using UnityEngine;

[System.Serializable]
public class HeroIsFlinching : MonoBehaviour {
	public Hero hero;
	public GameObject neck;
	public bool isFlinching = false;
	public float healthyStartTime;
	public float healthyEndTime;
	
	public virtual void Flinch(){
		hero.isFlinching = true;
		((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = false;
		Vector3 neckLocalEuler = neck.transform.localEulerAngles;
		neckLocalEuler.z = 16.4f;
		neck.transform.localEulerAngles = neckLocalEuler;
		// Dropping a pending StopFlinching makes a repeated flinch restart the hold time.
		CancelInvoke();
		Invoke("StopFlinching", hero.passives.GetReducedStunDuration(0.3f));
		hero.interactionText.gameObject.SetActive(false);
	}
	
	public virtual void StopFlinching(){
		hero.isFlinching = false;
		healthyStartTime = Time.time;
		healthyEndTime = healthyStartTime + 0.3f;
		((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = true;
	}
	
	public virtual void LateUpdate(){
		// The percentage runs from 0 at StopFlinching to 1 after 0.3 seconds. For example, 0.15
		// seconds in, SmoothStep gives 8.2 degrees.
		float percentage = (Time.time - healthyStartTime) / 0.3f;
		float neckAngle = Mathf.SmoothStep(16.4f, 0, percentage);
		Vector3 neckLocalEuler = neck.transform.localEulerAngles;
		neckLocalEuler.z = neckAngle;
		neck.transform.localEulerAngles = neckLocalEuler;
		// Past healthyEndTime the angle is forced to exactly 0 and the component disables itself.
		if(Time.time >= healthyEndTime){
			Vector3 neckLocalEuler2 = neck.transform.localEulerAngles;
			neckLocalEuler2.z = 0;
			neck.transform.localEulerAngles = neckLocalEuler2;
			((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = false;
		}
	}
}
