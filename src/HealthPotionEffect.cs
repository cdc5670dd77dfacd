/*
 * Init must run before Update, as it fixes the amount to heal and the start time. Each frame,
 * Update adds a fraction to a running total and applies only whole points. It stops when the
 * amount is met, the hero is full, or the time runs out.
 */
using UnityEngine;

//heals the hero who drank a health potion: half of their max health, restored over a short time.
[System.Serializable]
public class HealthPotionEffect : MonoBehaviour {
	public Hero hero;
	int healthToRestore;
	int healthRestored;
	float healing;
	float timeStarted;
	const float duration = 2f;

	public virtual void Init () {
		transform.localPosition = Vector3.zero;
		// Rounds up, so a max of 7 heals 4.
		healthToRestore = Mathf.CeilToInt(hero.maxHealth * 0.5f);
		healthRestored = 0;
		healing = 0;
		timeStarted = Time.time;
		gameObject.SetActive(true);
		enabled = true;
	}

	public virtual void Update () {
		if (hero == null || !hero.isAlive) {
			Destroy(gameObject);
			return;
		}
		// With 50 to restore and frames of 0.02 s, 0.5 is added each frame, so a whole point lands
		// every other frame.
		healing += healthToRestore * Time.deltaTime / duration;
		int amount = Mathf.FloorToInt(healing);
		// Once the time is up, all that remains is given at once.
		if (Time.time - timeStarted >= duration || amount > healthToRestore - healthRestored) {
			amount = healthToRestore - healthRestored;
		}
		if (amount > hero.maxHealth - hero.health) {
			amount = hero.maxHealth - hero.health;
		}
		if (amount > 0) {
			healing -= amount;
			healthRestored += amount;
			hero.health += amount;
			hero.stats.healthRecovered += amount;
		}
		// Ending as soon as the hero is full means any unused healing is lost.
		if (healthRestored >= healthToRestore || hero.health >= hero.maxHealth || Time.time - timeStarted >= duration) {
			if (healthRestored > 0) {
				FloatingText.CreateFloatingText(hero.transform.position, "+" + healthRestored + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero);
				hero.ui.combatLog.AddEntryWithTextures("Your <color=" + HealthPotion.fontColor + ">Health Potion</color> restored " + healthRestored + " health.", hero.ui.combatLog.healthPotionTexture, hero.ui.combatLog.plusTexture, hero.ui.combatLog.heartTexture);
			}
			Destroy(gameObject);
		}
	}
}
