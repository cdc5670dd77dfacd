using UnityEngine;

// A weapon that hits what stands within its reach in front of the hero: the Axe, the Katana and the Emerald Dagger swing
// once an Attack press; the Flamethrower burns there while Attack is held.
[System.Serializable]
public class MeleeWeapon : Weapon2 {

	public float reach;

	/// <summary>
	/// Hits only on frames where Attack(hero, false) returns true.
	/// </summary>
	public override void LateUpdate() {
		if (Attack(hero, false)) {
			HitWhatIsInReach(hero, reach, "assaulted", true);
		}
	}
}
