/*
 * Init names the object "Archer" and applies the level creator's archer stats to its Monster for
 * the hero.
 */
using UnityEngine;

[System.Serializable]
public class Archer : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#b5c95f";
	public AudioSource takingDamageAudioSource;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Archer";
		newHero.levelCreator.archerStats.ApplyTo((Monster)GetComponent(typeof(Monster)), newHero);
	}
}
