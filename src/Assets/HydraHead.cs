/*
 * Drives a hydra head's repeating vomit attack and keeps the head aimed at its hydra's current
 * hero. Invoke timers chain three phases: VomitPhase1 opens the jaw and spits, VomitPhase2 spawns
 * the projectile and schedules the close, and VomitPhase3 closes the jaw and schedules the next
 * VomitPhase1. Every delay is scaled by hydra.attackSpeed. Enabling restarts the loop and
 * disabling cancels it.
 */
using UnityEngine;

[System.Serializable]
public class HydraHead : MonoBehaviour {

	public Hydra hydra;
	public GameObject headSpot;
	public GameObject vomitSpawnPoint;
	public GameObject vomitPrefab;
	public HydraJaw jaw;
	public AudioSource vomitSound;
	public bool canVomit;
	public AudioSource hitSound;
	public HydraHeadMover[] headMovers;
	public GameObject nosePoint;
	public AudioSource deathSound;
	public GameObject lookAtHelper;

	public void Start() {
		// OnEnable runs before Start and schedules its own timer, so cancelling first leaves a
		// single loop pending.
		CancelInvoke();
		Invoke("VomitPhase1", Random.Range(0.6f, 2.5f) * hydra.attackSpeed);
	}

	public void Update() {
		LookAtHero();
	}
	
	public void VomitPhase1() {
		// When canVomit is false, nothing is rescheduled, so the loop stops until the head is
		// enabled again.
		if (canVomit) {
			jaw.OpenJaw(0.2f * hydra.attackSpeed);
			jaw.spitSplash.Emit(Random.Range(25,36));
			VomitPhase2();
		}
	}

	public void VomitPhase2() {
		HydraVomit vomit =
			(HydraVomit)((GameObject)Instantiate(vomitPrefab,
																					 vomitSpawnPoint.transform.position,
																					 Quaternion.identity)).
			GetComponent(typeof(HydraVomit));
			vomit.Init(hydra.hero);
			hydra.hero.levelCreator.AddToCurrentLevel(vomit.gameObject);
			// Damage is read from the Hydra component on the parent object, not from the hydra
			// field.
			vomit.damage = ((Hydra)transform.parent.GetComponent(typeof(Hydra))).baseDamage;
		Invoke("VomitPhase3", 0.3f * hydra.attackSpeed);

		vomitSound.pitch = Random.Range(0.85f, 1.15f);
		hydra.hero.ui.vm.PlaySoundEffect(vomitSound);

	}
	
	public void VomitPhase3() {
		jaw.CloseJaw(0.35f * hydra.attackSpeed);
		// For example, with attackSpeed 0.5 the next attack waits 1.0 to 1.5 seconds.
		Invoke("VomitPhase1", Random.Range(2.0f, 3.0f) * hydra.attackSpeed);

	}

	public void LookAtHero() {
		lookAtHelper.transform.LookAt(hydra.hero.transform.position);
		// The helper's x angle is reused as the z rotation, so the head turns only in the 2D
		// plane.
		transform.rotation = Quaternion.Euler(0,
																					0,
																					lookAtHelper.transform.eulerAngles.x);
	}

	public void OnDisable() {
		CancelInvoke();
	}

	public void OnEnable() {
		CancelInvoke();
		Invoke("VomitPhase1", Random.Range(0.6f, 2.5f) * hydra.attackSpeed);
	}


}
