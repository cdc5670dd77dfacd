/*
 * Drives the walking bob and footsteps. Enabling turns on feet dust and starts Tilt, which checks
 * for a Block-tagged collider under the feet and alternates the body tilt between 1.4 and 358.6
 * degrees. Tilt plays a footstep on each swing to 358.6 and reschedules itself. Disabling cancels
 * that loop, straightens the body and stops the dust, while Update keeps the dust on only when on
 * the floor and unparented.
 */
using UnityEngine;

[System.Serializable]
public class HeroIsWalking : MonoBehaviour {
	public CircleCollider2D feetFloorCollider;
	public Hero hero;
	public bool isStandingOnFloor;
	
	public virtual void Awake() {
		hero = (Hero)GetComponent(typeof(Hero));
	}
	
	public virtual void OnEnable(){
		// Cancelling first keeps re-enabling from starting a second Tilt loop.
		CancelInvoke();
		hero.feetDust.enableEmission = true;
		Tilt();
	}
	
	public virtual void OnDisable(){
		CancelInvoke();
		Vector3 transformLocalEuler = transform.localEulerAngles;
		transformLocalEuler.z = 0;
		transform.localEulerAngles = transformLocalEuler;
		hero.feetDust.enableEmission = false;
	}
	
	public virtual void Update(){
		if(isStandingOnFloor && transform.parent == null){
			hero.feetDust.enableEmission = true;
		}
		else{
			hero.feetDust.enableEmission = false;
		}
	}
	
	public virtual void Tilt(){
		// Only colliders on the Default layer that overlap the feet circle count.
		Collider2D[] overlappingObjects = Physics2D.OverlapCircleAll(feetFloorCollider.transform.position, feetFloorCollider.radius, 1 << LayerMask.NameToLayer("Default"));
	    
		isStandingOnFloor = false;
		bool onElevator = false;
	    if(overlappingObjects.Length > 0){
	        foreach(Collider2D overlappingObject in overlappingObjects){
	            // The first Block-tagged collider found decides, and one named
	            // ElevatorPlatformBottom selects the elevator footstep.
	            if(overlappingObject.gameObject.tag == ("Block")){
	                isStandingOnFloor = true;
					if(overlappingObject.gameObject.name == "ElevatorPlatformBottom"){
						onElevator = true;
					}
	                break;
	            }
	        }
	    }
		if(isStandingOnFloor){
			// Above 340 means the last step tilted to 358.6, so this step goes to 1.4. Otherwise
			// it goes to 358.6 and plays a footstep, so a sound plays every second step.
			if(transform.localEulerAngles.z > 340){
				Vector3 transformLocalEuler = transform.localEulerAngles;
				transformLocalEuler.z = 1.4f;
				transform.localEulerAngles = transformLocalEuler;
			}
			else{
				Vector3 transformLocalEuler2 = transform.localEulerAngles;
				transformLocalEuler2.z = 358.6f;
				transform.localEulerAngles = transformLocalEuler2;
				if(onElevator){
					hero.elevatorFootstepSound.pitch = Random.Range(0.9f, 1.1f);
					// Volume scales by sfxLevel / 10 and halves in stealth. For example, sfxLevel
					// 10 gives 0.33, or 0.165 while stealthed.
					hero.elevatorFootstepSound.volume = (hero.isStealthed ? 0.165f : 0.33f) * (hero.ui.vm.sfxLevel * 0.1f);
					hero.ui.vm.PlaySoundEffect(hero.elevatorFootstepSound);
				}
				else{
					hero.footstepSound.pitch = Random.Range(0.8f, 1f);
					hero.footstepSound.volume = (hero.isStealthed ? 0.25f : 0.5f) * (hero.ui.vm.sfxLevel * 0.1f);
					hero.ui.vm.PlaySoundEffect(hero.footstepSound);
				}
			}
		}
		else{
			Vector3 transformLocalEuler3 = transform.localEulerAngles;
			transformLocalEuler3.z = 0;
			transform.localEulerAngles = transformLocalEuler3;
		}
	    // The next step comes in 0.1 seconds, or 0.15 seconds while the shield is raised or the
	    // flamethrower is in use.
	    Invoke("Tilt", !hero.shield.IsRaised() && !hero.isUsingFlamethrower ? 0.1f : 0.15f);
	}
}
