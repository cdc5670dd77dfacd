/*
 * Builds fifty rows of three icons for the combat log once at start, then each frame shows the log
 * when its action fires while unpaused with the weapon wheel closed, and hides it when that action
 * is released, with a sound each time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CombatLogController : MonoBehaviour {
	public CombatLog combatLog;
	public AudioSource showSound;
	public AudioSource hideSound;
	
	// Use this for initialization
	public void Start () {
		combatLog.hero = Hero.GetHero();
		combatLog.isLocked = false;
		// create icon groups
		for( int i = 0; i <= 49; i++ ){
			CombatLogIconGroup iconGroup = Instantiate(combatLog.iconGroupPrefab).GetComponent<CombatLogIconGroup>();
			iconGroup.transform.parent = combatLog.iconGroupContainer.transform;
			iconGroup.transform.localPosition = new Vector3(0, 0, 1);
			// Rows step up 17 pixels from 21, so i=0 gives 21 and i=49 gives 854.
			float y = 21 + (17*i);
			// Rect is a struct, so each inset is copied, edited and assigned back.
			Rect inset1 = iconGroup.icon1.pixelInset;
			inset1.y = y;
			iconGroup.icon1.pixelInset = inset1;
			Rect inset2 = iconGroup.icon2.pixelInset;
			inset2.y = y;
			iconGroup.icon2.pixelInset = inset2;
			Rect inset3 = iconGroup.icon3.pixelInset;
			inset3.y = y;
			iconGroup.icon3.pixelInset = inset3;
			combatLog.iconGroups.Add( iconGroup );
		}
	}
	
	// Update is called once per frame
	public void Update () {
		MyUI ui = combatLog.hero.ui;
		if( Time.timeScale > 0 && HeroInput.GetAction(MimAction.CombatLog,combatLog.hero) && !ui.weaponWheel.IsActive() ){
			if( !combatLog.gameObject.activeSelf ){
				combatLog.ShowCombatLog();
				ui.vm.PlaySoundEffect(showSound);
			}
		}else if( HeroInput.GetActionUp(MimAction.CombatLog,combatLog.hero) && combatLog.gameObject.activeSelf ){
			combatLog.HideCombatLog();
			ui.vm.PlaySoundEffect(hideSound);
		}
	}
}
