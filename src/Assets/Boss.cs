/*
 * A Creature for bosses: BossBody passes hits in and calls Slay at 0 health. Slay counts the kill,
 * logs it with a colour and textures derived from the boss's name, sprays blood, and gives each
 * hero souls and the on-kill heal. It then unlocks any chest that no living sibling boss still
 * guards and destroys the boss.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Boss : Creature {

	public Color bloodColor = Color.white;
	public List<TreasureChest> treasureChests = new List<TreasureChest>();
	/// <summary>
	/// Set the first time health is at or below half; nothing here clears it.
	/// </summary>
	public bool hasDroppedHalfwayHealthGlobe;

	public virtual void UpdateSpritesForBlood() {
	}

	// Once per fight, the boss drops a health globe when its health first falls to half.
	public virtual void DropHalfwayHealthGlobeIfNeeded() {
		// health * 2 > maxHealth means above half. With maxHealth 101, 51 health (102) still
		// returns, while 50 (100) drops the globe.
		if (hasDroppedHalfwayHealthGlobe || health * 2 > maxHealth) {
			return;
		}
		hasDroppedHalfwayHealthGlobe = true;
		// The flag is already set, so a challenge or punishment that withholds the globe uses up
		// the drop.
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge && !hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies()) {
			Monster.MakeLootFly(hero.ui.poolManager.PutHealthGlobeAtPosition(transform.position).gameObject);
		}
	}

	public virtual void Slay() {
		isAlive = false;
		hero.stats.enemiesSlain = hero.stats.enemiesSlain + 1;
		CombatLog combatLog = hero.ui.combatLog;
		string hexColor = CombatLog.GetHexColorFromString(gameObject.name);
		combatLog.AddEntryWithTextures("<color=" + hexColor + ">" + gameObject.name + "</color> has been slain.", combatLog.skullTexture, combatLog.GetTextureFromString(gameObject.name, 0), combatLog.skullTexture);
		hero.ui.bloodSplash.transform.position = transform.position;
		// The int Random.Range excludes its upper bound, so 45 to 55 particles are emitted.
		hero.ui.bloodSplash.Emit(Random.Range(45, 56));
		foreach (Hero currentHero in hero.ui.gameInfo.heroes) {
			currentHero.vibrator.AddVibration(0.4f, 0.15f);
			// Each hero gets one soul plus both extra-soul passives, each placed up to half a unit
			// off the boss in x and y.
			int soulsAvailable = 1 + currentHero.passives.extraSouls + currentHero.passives.gear_extraSouls;
			for (int soulIndex = 0; soulIndex < soulsAvailable; soulIndex++) {
				currentHero.ui.poolManager.PutSoulAtPosition(transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0), currentHero);
			}
		}
		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		// A chest guarded by several bosses (the three hydras) opens when the last of them dies.
		Component[] bossesNearby = transform.parent ? transform.parent.GetComponentsInChildren(typeof(Boss)) : new Component[0];
		foreach (TreasureChest chest in treasureChests) {
			bool stillGuarded = false;
			foreach (Component c in bossesNearby) {
				Boss otherBoss = (Boss)c;
				if (otherBoss != this && otherBoss.isAlive && otherBoss.treasureChests.Contains(chest)) {
					stillGuarded = true;
				}
			}
			// A destroyed chest left in the list is skipped.
			if (chest && !stillGuarded) {
				chest.lockedByBoss = false;
				chest.bossParticles.enableEmission = false;
				chest.bossParticlesFinale.Emit(100);
				hero.ui.vm.PlaySoundEffect(chest.unbossedSound);
				chest.unbossedGlow.gameObject.SetActive(true);
			}
		}

		FloatingText.CreateFloatingText(transform.position, gameObject.name + " slain!", Color.white, FloatingText.EnemySlainFontSize, hero);
		Destroy(gameObject);
	}
}
