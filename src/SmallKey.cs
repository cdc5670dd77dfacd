/*
 * A collectable key. Init registers it with the current level and resets its state, collisions
 * play an impact sound at a limited rate, and trigger contact with a living hero adds one key,
 * plays effects and updates the combat log before the key is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallKey : MonoBehaviour {

    [NonSerialized]
    public static string fontColor = "#f0e34e";
    public AudioSource hitSound;
    public float timeLastPlayed;
    public bool hasBeenPickedUp;
    public GameObject pickupSparklesPrefab;
    public Hero hero;

    public virtual void Init(Hero newHero) {
        hero = newHero;
        hero.levelCreator.AddToCurrentLevel(gameObject);
        hasBeenPickedUp = false;
        // Setting timeLastPlayed to 0 lets the first impact play its sound at once.
        timeLastPlayed = 0;
        transform.localScale = new Vector3(0.15f, 0.2f, 1);
    }

    public new virtual void OnCollisionEnter2D(Collision2D coll) {
        // At most one sound plays per 0.1 s; a slow contact inside that window returns early and
        // leaves the timer unchanged.
        if ( Time.time >= timeLastPlayed + 0.1f ) {
			// The sound is skipped only when both velocity axes are under 0.5 in magnitude, so a
			// velocity of (0.2, -0.6) still plays it.
			if ( !VelocityIsBeyondThreshold(GetComponent<Rigidbody2D>().velocity.x) && !VelocityIsBeyondThreshold(GetComponent<Rigidbody2D>().velocity.y) ) {
				return;
			}
			hero.ui.vm.PlaySoundEffect(hitSound);
			timeLastPlayed = Time.time;
        }
    }

    public virtual bool VelocityIsBeyondThreshold(float number) {
        float threshold = 0.5f;
		// Both ends are inclusive, so exactly 0.5 or -0.5 counts as beyond the threshold.
		return number >= threshold || number <= -threshold;
    }

    public new virtual void OnTriggerEnter2D(Collider2D coll) {
        // hasBeenPickedUp stops a second trigger in the same frame from granting another key,
        // because Destroy takes effect only at the end of the frame.
        if ( coll.gameObject.tag == "Hero" && !hasBeenPickedUp ) {
            // This local variable hides the field, so the hero who touched the key gets the
            // credit, not the one passed to Init.
            Hero hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
            if ( hero.isAlive ) {
                hasBeenPickedUp = true;
                hero.smallKeys += 1;
                hero.UpdateCollectablesText();
                hero.ui.vm.PlaySoundEffect(hero.keyPickupSound);
                SmallKeyPickupSparkles sparkles = (SmallKeyPickupSparkles)((GameObject)(UnityEngine.Object.Instantiate(pickupSparklesPrefab, transform.position, Quaternion.identity))).GetComponent(typeof(SmallKeyPickupSparkles));
                sparkles.Init(hero);
                FloatingText.CreateFloatingText(transform.position, "+1 Key", FloatingText.KeyColor, FloatingText.SmallKeyFontSize, hero);
                hero.ui.keyIconGlow.Execute();
                CombatLog combatLog = hero.ui.combatLog;
                // Pickups in a row merge into one combat log line. If the last entry is the
                // single-key message or the current plural message, the counter rises and the line
                // is rewritten, so "a Key" becomes "2 Keys" and then "3 Keys"; any other last
                // entry starts a new line with the count reset to 1.
                bool combatLogLastEntryEquals1Key = combatLog.GetLastEntry() == "You picked up a <color=" + SmallKey.fontColor + ">Key</color>.";
                bool combatLogLastEntryEqualsMultipleKeys = combatLog.GetLastEntry() == "You picked up " + combatLog.smallKeysObtained + " <color=" + SmallKey.fontColor + ">Keys</color>.";
                if ( combatLogLastEntryEquals1Key || combatLogLastEntryEqualsMultipleKeys ) {
                    combatLog.smallKeysObtained += 1;
                    combatLog.EditLastEntry("You picked up " + combatLog.smallKeysObtained + " <color=" + SmallKey.fontColor + ">Keys</color>.");
                }
                else {
                    combatLog.smallKeysObtained = 1;
                    combatLog.AddEntryWithTextures("You picked up a <color=" + SmallKey.fontColor + ">Key</color>.", combatLog.smallKeyTexture, null, null);
                }
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

}
