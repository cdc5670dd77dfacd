/*
 * On Init, names a flail knight and applies the level's flail knight stats to its Monster
 * component; it also keeps a spinner reference.
 */
using UnityEngine;

[System.Serializable]
public class FlailKnight : MonoBehaviour {

	[System.NonSerialized]
	public static string fontColor = "#a9a9bd";
	public FlailKnightSpinner spinner;

	public virtual void Init(Hero newHero) {
		gameObject.name = "Flail Knight";
		newHero.levelCreator.flailKnightStats.ApplyTo((Monster)GetComponent(typeof(Monster)), newHero);
	}
}
