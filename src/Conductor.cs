/*
 * On Init, names a conductor and applies the level's conductor stats to its Monster component;
 * sparksHit holds a particle effect.
 */
using UnityEngine;

[System.Serializable]
public class Conductor : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#e8d84c";
	public ParticleSystem sparksHit;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Conductor";
		newHero.levelCreator.conductorStats.ApplyTo((Monster)GetComponent(typeof(Monster)), newHero);
	}
}
