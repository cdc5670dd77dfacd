using UnityEngine;

[System.Serializable]
public class Flamethrower : MeleeWeapon {

	[System.NonSerialized]
	public static string fontColor = "#ff7b24";

	// Held, it burns what is in its reach at the hero's attack rate; the hero walks slower meanwhile (Hero.isUsingFlamethrower).
	public override void LateUpdate() {
		if (Attack(hero, true)) {
			HitWhatIsInReach(hero, reach, "burned", false);
		}
	}
}
