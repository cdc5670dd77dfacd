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
		if(!((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled && hero.CanTakeDamage()){
			MyUI ui = hero.ui;
				if(!ui.bigBlackScreenOverlay.gameObject.activeSelf){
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
			ssh = SmoothStepHelper.CreateWithDuration(duration);
			float overlayA = 0.1608f;
			Color overlayColor = overlay.color;
			float setOverlayColorA = overlayA;
			overlayColor.a = setOverlayColorA;
			overlay.color = overlayColor;
			overlay.gameObject.SetActive(true);
			hero.ui.combatLog.AddEntry("You became stunned!");
		}
	}
	
	public virtual void TurnOffStun(){
		Hero hero = (Hero)GetComponent(typeof(Hero));
		hero.isStunned = false;
		((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled = false;
		int setNeckZ = 0;
		Vector3 neckLocalEuler = hero.neck.transform.localEulerAngles;
		float setNeckZ2 = setNeckZ;
		neckLocalEuler.z = setNeckZ2;
		hero.neck.transform.localEulerAngles = neckLocalEuler;
		hero.ogreStunParticles.enableEmission = false;
		overlay.gameObject.SetActive(false);
		hero.ui.combatLog.AddEntry("Your stun wore off.");
		((Inventory)hero.GetComponent(typeof(Inventory))).Equip(((Inventory)hero.GetComponent(typeof(Inventory))).equippedItem.gameObject, false);
	}
	
	public virtual void LateUpdate(){
		Hero hero = (Hero)GetComponent(typeof(Hero));
		float neckAngle = -22.29f;
		Vector3 neckLocalEuler3 = hero.neck.transform.localEulerAngles;
		float setNeckZ2 = neckAngle;
		neckLocalEuler3.z = setNeckZ2;
		hero.neck.transform.localEulerAngles = neckLocalEuler3;
		// Arms
		float leftArmRotZ = 355.67f;
		Vector3 rightArmLocalEuler = hero.rightArm.transform.localEulerAngles;
		float setRightZ = leftArmRotZ;
		rightArmLocalEuler.z = setRightZ;
		hero.rightArm.transform.localEulerAngles = rightArmLocalEuler;
		float rightArmRotZ = -355.67f;
		Vector3 leftArmLocalEuler3 = hero.leftArm.transform.localEulerAngles;
		float setLeftZ2 = rightArmRotZ;
		leftArmLocalEuler3.z = setLeftZ2;
		hero.leftArm.transform.localEulerAngles = leftArmLocalEuler3;
		int setLeftscaleY = 1;
		Vector3 leftArmLocalScale = hero.leftArm.transform.localScale;
		float setLeftscaleY2 = setLeftscaleY;
		leftArmLocalScale.y = setLeftscaleY2;
		hero.leftArm.transform.localScale = leftArmLocalScale;
		float overlayA = Mathf.SmoothStep(0.1608f, 0, ssh.GetPercentage());
		Color overlayTransformLocalEuler = overlay.color;
		float setOverlayTransformLocalEulerZ1 = overlayA;
		overlayTransformLocalEuler.a = setOverlayTransformLocalEulerZ1;
		overlay.color = overlayTransformLocalEuler;
	}
}
