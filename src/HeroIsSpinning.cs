/*
 * Spins the hero one full turn around z each time this component is enabled, then resets the angle
 * to 0 and disables itself.
 */
using UnityEngine;

[System.Serializable]
public class HeroIsSpinning : MonoBehaviour {
	public Hero hero;
	public SmoothStepHelper ssh;
	
	public virtual void OnEnable(){
		if(!hero){
			hero = (Hero)GetComponent(typeof(Hero));
		}
		// Gear movement speed is a percentage that shortens the spin. For example, 20 gives 0.30 ×
		// 0.8 = 0.24 seconds.
		float movementSpeedBonus = hero.passives.gear_movementSpeed * 1f / 100f;
		ssh = SmoothStepHelper.CreateWithDuration(0.30f * (1f - movementSpeedBonus));
	}
	
	public virtual void Update () {
		float percentage = ssh.GetPercentage();
		// The direction follows facing: a negative x scale spins toward +360, and otherwise the
		// spin goes toward -360.
		float spinAngle = Mathf.SmoothStep(0, transform.localScale.x < 0 ? 360 : -360, percentage);
		Vector3 transformLocalEuler = transform.localEulerAngles;
		transformLocalEuler.z = spinAngle;
		transform.localEulerAngles = transformLocalEuler;
		if(Time.time >= ssh.endTime){
			Vector3 transformLocalEuler2 = transform.localEulerAngles;
			transformLocalEuler2.z = 0;
			transform.localEulerAngles = transformLocalEuler2;
			((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled = false;
		}
	}
}
