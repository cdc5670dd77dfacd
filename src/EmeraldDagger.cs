using UnityEngine;

[System.Serializable]
public class EmeraldDagger : MeleeWeapon {

	[System.NonSerialized]
	public static string fontColor = "#3fd886";

	public float timeToStealth;

	// Held by a hero who has done nothing for timeToStealth since HeroIsStealthed.timeCheck, it cloaks the hero.
	public override void LateUpdate() {
		base.LateUpdate();
		// Skipped once the hero is stealthed, so FadeOut is not called every frame.
		if (!hero.isStealthed && hero.isAlive && Time.time - hero.stealthComponent.timeCheck >= timeToStealth) {
			hero.stealthComponent.FadeOut();
		}
	}

	// Put away, it no longer cloaks.
	public virtual void OnDisable() {
		if (hero) {
			hero.stealthComponent.Unstealth();
		}
	}
}
