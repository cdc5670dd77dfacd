/*
 * Runs one Hydra boss. Start names it and picks an attack-delay multiplier from the active
 * punishments. Update retargets the boss's hero to the living hero farthest along x.
 * UpdateSpritesForBlood swaps the body and head sprites through four damage stages by health
 * fraction. The attackSpeed value scales every delay the head's vomit timer uses.
 */
using UnityEngine;

[System.Serializable]
public class Hydra : Boss {

	[System.NonSerialized]
	public static string fontColor = "#849862";

	public HydraHead head;
	public ParticleSystem bloodSplash;
	public ParticleSystem vomitExplosion;
	public SpriteRenderer[] bodySpriteRenderers;
	public Sprite[] bodySprites;
	public Sprite[] headSprites;
	public float attackSpeed;
	public int number;

	public float timeLastFlinched;

	public override void Start() {
		name = "Hydra";
		
		// Spawn speed additions
		if (hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast()) {
			// attackSpeed multiplies delays, so 0.5 halves the time between attacks.
			attackSpeed = 0.5f;
		}
		else {
			attackSpeed = 1;
		}
	}

	public override void Update() {
		// Look at closest hero
		if (hero.ui.gameInfo.heroes.Count > 1) {
			Hero closestHero = null;
			foreach (Hero h in hero.ui.gameInfo.heroes) {
				if (h.isAlive) {
					if (closestHero) {
						// Using <= keeps the earlier hero on ties, so the loop ends holding the
						// living hero with the largest x.
						if(h.transform.position.x <= closestHero.transform.position.x) {
							continue;
						}
					}
					closestHero = h;
				}
			}
			// If no hero is alive, the current target is kept. Retargeting only runs when more
			// than one hero is listed.
			if (closestHero) {
				hero = closestHero;
			}
		}
	}

	public override void UpdateSpritesForBlood() {
		// Multiplying by 1.0f forces float division. For example, 50 of 150 gives 0.333, which
		// passes 0.33 and picks stage 2, while 100 of 150 gives 0.667 and picks stage 1.
		float healthFraction = health * 1.0f / maxHealth;
		Sprite bodySpriteToUse = null;
		// Only exact full health shows stage 0, so any damage at all moves to at least stage 1.
		if (health == maxHealth) {
			bodySpriteToUse = bodySprites[0];
			head.GetComponent<SpriteRenderer>().sprite = headSprites[0];
		}
		else if (healthFraction >= 0.66f) {
			bodySpriteToUse = bodySprites[1];
			head.GetComponent<SpriteRenderer>().sprite = headSprites[1];
		}
		else if (healthFraction >= 0.33f) {
			bodySpriteToUse = bodySprites[2];
			head.GetComponent<SpriteRenderer>().sprite = headSprites[2];
		}
		else {
			bodySpriteToUse = bodySprites[3];
			head.GetComponent<SpriteRenderer>().sprite = headSprites[3];
		}
		for (int i=0; i<bodySpriteRenderers.Length; i++) {
			bodySpriteRenderers[i].sprite = bodySpriteToUse;
		}
	}
}
