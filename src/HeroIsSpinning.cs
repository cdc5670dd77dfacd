using UnityEngine;

[System.Serializable]
public class HeroIsSpinning : MonoBehaviour {
	public Hero hero;
	public SmoothStepHelper ssh;
	
	public virtual void OnEnable(){
		if(!hero){
			hero = (Hero)GetComponent(typeof(Hero));
		}
		float newMovementSpeed = hero.passives.gear_movementSpeed * 1f / 100f;
		ssh = SmoothStepHelper.CreateWithDuration(0.30f * (1f - newMovementSpeed));
	}
	
	public virtual void Update () {
		float percentage = ssh.GetPercentage();
		float neckAngle = Mathf.SmoothStep(0, transform.localScale.x < 0 ? 360 : -360, percentage);
		Vector3 transformLocalEuler = transform.localEulerAngles;
		float setTransformLocalEulerZ1 = neckAngle;
		transformLocalEuler.z = setTransformLocalEulerZ1;
		transform.localEulerAngles = transformLocalEuler;
		if(Time.time >= ssh.endTime){
			int setTransformLocalEulerZ = 0;
			Vector3 transformLocalEuler2 = transform.localEulerAngles;
			float setTransformLocalEulerZ2 = setTransformLocalEulerZ;
			transformLocalEuler2.z = setTransformLocalEulerZ2;
			transform.localEulerAngles = transformLocalEuler2;
			((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled = false;
		}
	}
}
