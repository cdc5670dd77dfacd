/*
 * Stuns the hero for a duration shortened by passives. If this component isn't already enabled and
 * the hero can take damage, Stun swaps a held flag banner for another item and starts vibration,
 * particles and a tinted screen overlay. It also enables this component and schedules TurnOffStun.
 * While enabled, LateUpdate poses the neck and arms every frame and fades the overlay. TurnOffStun
 * clears the state, straightens the neck, hides the overlay and re-equips the equipped item.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class HeroIsStunned : MonoBehaviour {
	public GUITexture overlay;
		
		public SmoothStepHelper ssh;

	public virtual void Stun(float duration){
		Hero hero = (Hero)GetComponent(typeof(Hero));
		if(!overlay){
			overlay = hero.ui.stunOverlay;
		}
		duration = hero.passives.GetReducedStunDuration(duration);
		// Checking this component's enabled flag keeps a second stun from stacking on or extending
		// the first.
		if(!((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled && hero.CanTakeDamage()){
				// While the big black screen overlay is not shown, a held flag banner is swapped
				// out. The hero re-equips the item held before the flag, or else equips the first
				// item and then the last.
				if(!hero.ui.bigBlackScreenOverlay.gameObject.activeSelf){
					FlagBanner flag = (FlagBanner)hero.inventory.equippedItem.GetComponent(typeof(FlagBanner));
				if(flag){
						if(hero.inventoryItemHeldBeforePickingUpFlag && hero.inventoryItemHeldBeforePickingUpFlag.gameObject){
							hero.inventory.Equip(hero.inventoryItemHeldBeforePickingUpFlag.gameObject, true);
						}
						else{
							hero.inventory.Equip(System.Linq.Enumerable.First(hero.inventory.items).gameObject, false);
							hero.inventory.Equip(System.Linq.Enumerable.Last(hero.inventory.items).gameObject, true);
						}
					}
			}
			hero.vibrator.AddVibration(0.05f, duration);
			Invoke("TurnOffStun", duration);
			((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled = true;
			hero.isStunned = true;
			hero.ogreStunParticles.enableEmission = true;
			hero.ogreStunParticles.Play();
			// ssh spans the same reduced duration as the Invoke, so the overlay fade reaches 0
			// when TurnOffStun runs.
			ssh = SmoothStepHelper.CreateWithDuration(duration);
			Color overlayColor = overlay.color;
			overlayColor.a = 0.1608f;
			overlay.color = overlayColor;
			overlay.gameObject.SetActive(true);
			hero.ui.combatLog.AddEntry("You became stunned!");
		}
	}
	
	public virtual void TurnOffStun(){
		Hero hero = (Hero)GetComponent(typeof(Hero));
		hero.isStunned = false;
		((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled = false;
		Vector3 neckLocalEuler = hero.neck.transform.localEulerAngles;
		neckLocalEuler.z = 0;
		hero.neck.transform.localEulerAngles = neckLocalEuler;
		hero.ogreStunParticles.enableEmission = false;
		overlay.gameObject.SetActive(false);
		hero.ui.combatLog.AddEntry("Your stun wore off.");
		((Inventory)hero.GetComponent(typeof(Inventory))).Equip(((Inventory)hero.GetComponent(typeof(Inventory))).equippedItem.gameObject, false);
	}
	
	/// <summary>
	/// Running in LateUpdate applies these poses after the frame's animation, so the stun pose
	/// holds every frame.
	/// </summary>
	public virtual void LateUpdate(){
		Hero hero = (Hero)GetComponent(typeof(Hero));
		Vector3 neckLocalEuler = hero.neck.transform.localEulerAngles;
		neckLocalEuler.z = -22.29f;
		hero.neck.transform.localEulerAngles = neckLocalEuler;
		// Arms
		Vector3 rightArmLocalEuler = hero.rightArm.transform.localEulerAngles;
		rightArmLocalEuler.z = 355.67f;
		hero.rightArm.transform.localEulerAngles = rightArmLocalEuler;
		Vector3 leftArmLocalEuler = hero.leftArm.transform.localEulerAngles;
		leftArmLocalEuler.z = -355.67f;
		hero.leftArm.transform.localEulerAngles = leftArmLocalEuler;
		Vector3 leftArmLocalScale = hero.leftArm.transform.localScale;
		leftArmLocalScale.y = 1;
		hero.leftArm.transform.localScale = leftArmLocalScale;
		// The alpha fades from 0.1608 to 0 over the stun. For example, halfway through it is
		// 0.0804.
		float overlayA = Mathf.SmoothStep(0.1608f, 0, ssh.GetPercentage());
		Color overlayColor = overlay.color;
		overlayColor.a = overlayA;
		overlay.color = overlayColor;
	}
}
