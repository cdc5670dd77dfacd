/*
 * On Init, names a fire mage and applies the level's fire mage stats to its Monster component.
 */
using UnityEngine;

[System.Serializable]
public class FireMage : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#ff6a1c";

	public virtual void Init(Hero newHero) {
		gameObject.name = "Fire Mage";
		newHero.levelCreator.fireMageStats.ApplyTo((Monster)GetComponent(typeof(Monster)), newHero);
	}
}
