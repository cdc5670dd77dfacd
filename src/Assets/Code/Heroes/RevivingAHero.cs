/*
 * Revives a dead hero while this hero keeps holding Interact for reviveDuration seconds, and shows
 * the dead hero's revive bar meanwhile. Letting go or dying ends the attempt and hides the bar;
 * losing the dead hero just disables the component.
 */
using System;
using UnityEngine;

[Serializable]
public class RevivingAHero : MonoBehaviour {
	public Hero deadHero;
	public float timeStarted;
	public float reviveDuration=2;

	public virtual void BeginRevivingHero(Hero dead) {
		deadHero=dead;
		timeStarted=Time.time;
		deadHero.reviveBar.gameObject.SetActive(true);
		enabled=true;
	}

	public virtual void Update() {
		if (!deadHero) {
			enabled=false;
			return;
		}
		Hero hero=GetComponent(typeof(Hero)) as Hero;
		if (!hero.isAlive || !HeroInput.GetAction(MimAction.Interact,hero)) {
			deadHero.reviveBar.gameObject.SetActive(false);
			deadHero=null;
			enabled=false;
			return;
		}
		if (Time.time-timeStarted<reviveDuration) return;
		deadHero.reviveBar.gameObject.SetActive(false);
		deadHero.isAlive=true;
		// For example, maxHealth 7 gives 3.5, which rounds to 4; Max keeps the result at least 1.
		deadHero.health=Mathf.Max(1,Mathf.RoundToInt(deadHero.maxHealth*0.5f));
		if (deadHero.reviveTrigger) deadHero.reviveTrigger.SetActive(false);
		if (deadHero.revivalTune) hero.ui.vm.PlaySoundEffect(deadHero.revivalTune);
		deadHero=null;
		enabled=false;
	}
}
