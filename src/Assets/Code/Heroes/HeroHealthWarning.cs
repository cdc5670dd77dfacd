/*
 * While the hero lives with low health, this pulses once a second: it toggles the heart gradient
 * to restart it and plays the warning sound; otherwise it disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroHealthWarning : MonoBehaviour {
	public float timeLastPulsed;

	public virtual void OnEnable() {
		// -10 makes the first Update pulse at once.
		timeLastPulsed=-10;
	}

	public virtual void Update() {
		Hero hero=GetComponent(typeof(Hero)) as Hero;
		if (!hero.isAlive || hero.health<=0 || !hero.HealthIsLow()) {
			enabled=false;
			return;
		}
		if (Time.time-timeLastPulsed<1) return;
		timeLastPulsed=Time.time;
		hero.heartGradient.gameObject.SetActive(false);
		hero.heartGradient.gameObject.SetActive(true);
		if (hero.healthWarningSound) hero.ui.vm.PlaySoundEffect(hero.healthWarningSound);
	}
}
