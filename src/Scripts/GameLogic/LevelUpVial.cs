/*
 * The vial's type sets its tint and decides what Consume does. Consuming applies the boost, lets
 * the old man report it, counts the vial and removes it from his list.
 */
using UnityEngine;

// A vial the old man offers: red raises max health, green attack power, purple a random passive.
[System.Serializable]
public class LevelUpVial : MonoBehaviour {

	public LevelUpVialState state = LevelUpVialState.Idle;
	public LevelUpVialType vialType;
	public OldMan1 oldMan;

	public virtual void SetVialType(LevelUpVialType newType) {
		vialType = newType;
		SpriteRenderer sprite = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (!sprite) return;
		// Any type other than the first two gets the purple tint.
		if (vialType == LevelUpVialType.MaxHealth) sprite.color = new Color(0.9f, 0.2f, 0.2f);
		else if (vialType == LevelUpVialType.AttackPower) sprite.color = new Color(0.3f, 0.85f, 0.3f);
		else sprite.color = new Color(0.7f, 0.35f, 0.95f);
	}

	public virtual void Consume(Hero hero) {
		if (vialType == LevelUpVialType.MaxHealth) {
			int previousAmount = hero.maxHealth;
			hero.healthVialMultiplier++;
			// The integer Range excludes its upper bound, so this adds 3 to 10, and health refills
			// to the new maximum.
			hero.maxHealth += UnityEngine.Random.Range(3, 11);
			hero.health = hero.maxHealth;
			if (oldMan) oldMan.TellHeroAboutIncreasedHealth(previousAmount, hero.maxHealth);
		}
		else if (vialType == LevelUpVialType.AttackPower) {
			int previousAmount = hero.baseDamage;
			hero.attackVialMultiplier++;
			// This adds 3 to 6, since the upper bound is excluded.
			hero.baseDamage += UnityEngine.Random.Range(3, 7);
			if (oldMan) oldMan.TellHeroAboutIncreasedAttackPower(previousAmount, hero.baseDamage);
		}
		else if (vialType == LevelUpVialType.Mystery) {
			hero.mysteryVialMultiplier++;
			string[] passiveStrings = hero.passives.UpgradeRandomPassive();
			if (oldMan) oldMan.TellHeroAboutMysteryUpgrade("You gained " + passiveStrings[2] + "!");
		}
		// The vial is counted and dropped from the old man's list even when its type matched no
		// branch.
		if (oldMan) {
			oldMan.vialsHeroHasConsumed++;
			oldMan.vialsSpawned.Remove(this);
		}
		Destroy(gameObject);
	}
}
