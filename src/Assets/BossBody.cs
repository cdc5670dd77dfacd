/*
 * A hittable part that forwards damage to its boss. DealDamageAndStuff wraps DealDamage with a
 * splat in the boss's blood colour, splashes, a hit flash and a damage number. DealDamage lowers
 * health, updates the blood sprites, checks the halfway globe and slays at 0.
 */
using UnityEngine;

[System.Serializable]
public class BossBody : MonoBehaviour {

	public Boss boss;

	public virtual void DealDamage(int amount, bool flinch) {
		boss.health -= amount;
		boss.UpdateSpritesForBlood();
		boss.DropHalfwayHealthGlobeIfNeeded();
		if (boss.health <= 0) {
			boss.health = 0;
			// isAlive is cleared before Slay, so later hits on the dead boss are ignored.
			boss.isAlive = false;
			boss.Slay();
		}
	}

	public virtual void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit) {
		if (boss.isAlive) {
			GameObject bloodSplat = boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
			((SpriteRenderer)bloodSplat.GetComponent(typeof(SpriteRenderer))).color = boss.bloodColor;
			boss.hero.ui.EmitBloodSplashAtPosition(positionHit);
			if (isCrit) {
				boss.hero.ui.EmitBloodSplashAtPosition(positionHit);
			}
			SpriteHitFlasher spriteHitFlasher = (SpriteHitFlasher)boss.GetComponent(typeof(SpriteHitFlasher));
			if (spriteHitFlasher) {
				spriteHitFlasher.FlashSprites();
			}
			DealDamage(amount, flinch);
			FloatingText.CreateFloatingText(positionHit, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
		}
	}

	public virtual void Update() {
	}
}
