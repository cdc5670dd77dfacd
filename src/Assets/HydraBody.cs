/*
 * Passes damage dealt to one hydra segment on to its boss. DealDamageAndStuff adds a blood splat,
 * particles, a sprite flash and floating damage text around DealDamage. DealDamage lowers boss
 * health, refreshes the blood sprites, and either slays the boss at zero or plays a hit sound and
 * may flinch the head. Update chains segments by turning each one toward the segment above it.
 */
using UnityEngine;

[System.Serializable]
public class HydraBody : BossBody {

	public HydraBody bodyAbove;
	public HydraBodyPart part;

	public override void Update() {
		transform.LookAt(bodyAbove.transform.position);
		// LookAt aims the forward axis, and its x Euler angle is reused as the z rotation so the
		// segment turns only in the 2D plane.
		transform.localRotation = Quaternion.Euler(0,
																							 0,
																							 transform.localEulerAngles.x);

	}

	public override void DealDamage(int amount, bool flinch) {
		boss.health -= amount;
		((Hydra)boss.GetComponent(typeof(Hydra))).UpdateSpritesForBlood();
		boss.DropHalfwayHealthGlobeIfNeeded();
		if (boss.health <= 0) {
			// Health is clamped before Slay, so overkill damage never leaves it negative.
			boss.health = 0;
			boss.isAlive = false;
			boss.Slay();
		}
		else {
			HydraHead head = ((Hydra)boss.GetComponent(typeof(Hydra))).head;
			HydraBodyPart bodyPart = part;
			if (bodyPart == HydraBodyPart.Head) {
				head.hitSound.pitch = Random.Range(0.9f, 1.2f);
				boss.hero.ui.vm.PlaySoundEffect(head.hitSound);	
				
				HydraManager hydraManager = (HydraManager)GameObject.FindWithTag("HydraManager").GetComponent(typeof(HydraManager));
				bool shouldFlinch = false;
				Hydra hydraScript = (Hydra)boss.GetComponent(typeof(Hydra));
				// Hydra 1 always flinches. Hydra 2 flinches freely once hydras[0] is dead, and
				// hydra 3 once hydras[0] and hydras[1] are dead. Otherwise flinching falls back to
				// a 2 second cooldown.
				if (hydraScript.number == 1) {
					shouldFlinch = true;
				}
				else if (hydraScript.number == 2) {
					if (!hydraManager.hydras[0].isAlive) {
						shouldFlinch = true;
					}
				}
				else if (hydraScript.number == 3) {
					if (!hydraManager.hydras[0].isAlive &&
							!hydraManager.hydras[1].isAlive) {
						shouldFlinch = true;
					}
				}

				// For example, hydra 2 is hit at time 10 while hydras[0] lives, with its last
				// flinch at 7.5. Since 10 >= 9.5 it flinches and records 10, and a hit at 11 is
				// then skipped.
				if (shouldFlinch || (Time.time >= head.hydra.timeLastFlinched + 2)) {
					// Only the cooldown path records the time, so guaranteed flinches don't
					// restart the cooldown.
					if (!shouldFlinch) {
						head.hydra.timeLastFlinched = Time.time;
					}
					((HydraHeadFlinch)head.GetComponent(typeof(HydraHeadFlinch))).Flinch();
				}
			}
			else if (bodyPart == HydraBodyPart.Body) {
				// A lower pitch range than head hits lets body hits sound distinct.
				head.hitSound.pitch = Random.Range(0.8f, 0.9f);
				boss.hero.ui.vm.PlaySoundEffect(head.hitSound);
			}
		}
	}

	public override void DealDamageAndStuff(int amount,
																					Vector3 positionHit,
																					bool flinch,
																					bool isCrit) {
		// Once the boss is dead, further hits produce no effects, damage or text.
		if (boss.isAlive) {
			GameObject bloodSplat = boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
			((SpriteRenderer)bloodSplat.GetComponent(typeof(SpriteRenderer))).color =
				boss.bloodColor;
			ParticleSystem bloodSplash =
				((Hydra)boss.GetComponent(typeof(Hydra))).bloodSplash;
			bloodSplash.transform.position = positionHit;
			// Crits emit twice as many particles.
			if (!isCrit) {
				bloodSplash.Emit(10);
			}
			else {
				bloodSplash.Emit(20);
			}
			((SpriteHitFlasher)boss.GetComponent(typeof(SpriteHitFlasher))).FlashSprites();
			DealDamage(amount,
							 flinch);
			FloatingText.CreateFloatingText(positionHit,
																			FloatingText.FormatDamageForText(amount),
																			Color.white,
																			FloatingText.DamageDealtFontSize,
																			boss.hero);
		}
	}
}
