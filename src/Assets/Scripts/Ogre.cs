/*
 * On Init, names an ogre and applies the level's ogre stats to its Monster component.
 */
using UnityEngine;

[System.Serializable]
public class Ogre : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#8fae5e";

	public virtual void Init(Hero newHero) {
		gameObject.name = "Ogre";
		newHero.levelCreator.ogreStats.ApplyTo((Monster)GetComponent(typeof(Monster)), newHero);
	}
}
