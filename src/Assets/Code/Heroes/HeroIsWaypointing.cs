/*
 * Sets the hero's isWaypointing flag when enabled and plays its swirls. After
 * Waypoint.swirlDuration seconds it disables itself, clearing the flag unless isDeparting is set.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroIsWaypointing : MonoBehaviour {
	public bool isDeparting;
	public float timeStarted;

	public virtual void OnEnable() {
		Hero hero=GetComponent(typeof(Hero)) as Hero;
		hero.isWaypointing=true;
		timeStarted=Time.time;
		if (hero.waypointSwirls) hero.waypointSwirls.Play();
	}

	public virtual void Update() {
		if (Time.time-timeStarted<Waypoint.swirlDuration) return;
		Hero hero=GetComponent(typeof(Hero)) as Hero;
		if (!isDeparting) hero.isWaypointing=false;
		enabled=false;
	}
}
