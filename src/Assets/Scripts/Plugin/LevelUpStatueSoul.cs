/*
 * A level-up soul that flies to its hero and applies one reward on arrival. Each FixedUpdate it
 * moves toward the hero's rigidbody at a speed that grows by 5 units per second. Once it is within
 * 0.5 units, it plays feedback, applies the reward chosen by soulType if the hero is alive, and
 * destroys itself.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

/// <summary>
/// Level up statue soul.
/// </summary>
[Serializable]
public class LevelUpStatueSoul : Soul
{
	/// <summary>
	/// The type of the soul.
	/// </summary>
	public int soulType;
	/// <summary>
	/// The passive vial text.
	/// </summary>
	public string passiveText;
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  FixedUpdate (){
	var destroyThisSoul = false;
	// Arrival means a distance of 0.5 or less. The soul is destroyed on arrival whether or not the
	// hero is alive.
	if (!(Vector3.Distance(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position) > 0.5F)) {
	hero.soulDustSound.pitch = UnityEngine.Random.Range(0.8F, 1.0F);
	hero.ui.vm.PlaySoundEffect(hero.soulDustSound);
	// Switching the gradient off and on in one step re-enables it, so whatever it does on enable
	// runs again for each soul.
	hero.soulGradient.gameObject.SetActive(false);
	hero.soulGradient.gameObject.SetActive(true);
	var combatLog = hero.ui.combatLog;
	if (hero.isAlive) {
	
	// Type 1 raises max health by one and refills health to the new maximum, and type 2 adds one
	// base damage. Type 3 only shows and logs passiveText, since the passive was upgraded when the
	// statue sequence started. Any other value applies nothing.
	switch (soulType) {
	case 1:
	hero.vibrator.AddVibration(0.25F,0.1F);
	hero.soulDustRed.Emit(20);
	hero.maxHealth += 1;
	hero.stats.healthRecovered += 1;
	hero.health = hero.maxHealth;
	hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);
	hero.ui.EmitMaxHealthIncreasedSparkles();
	FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Max Health", Color.white, FloatingText.HealthReceivedFontSize, hero);
	hero.ui.combatLog.AddEntryWithTextures("You gained +1 Max Health.", combatLog.heartTexture, combatLog.plusTexture, combatLog.soulTexture);
	break;
	case 2:
	hero.vibrator.AddVibration(0.25F, 0.1F);
	hero.soulDustGreen.Emit(20);
	hero.baseDamage += 1;
	hero.ui.EmitAttackPowerIncreasedSparkles();
	hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);
	FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Attack Power", Color.white, FloatingText.HealthReceivedFontSize, hero);
	hero.ui.combatLog.AddEntryWithTextures("You gained +1 Base Damage.", combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
	break;
	case 3:
	hero.vibrator.AddVibration(0.25F, 0.1F);
	hero.soulDustPurple.Emit(20);
	FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, passiveText, Color.white, FloatingText.HealthReceivedFontSize, hero);
	hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);
	hero.ui.combatLog.AddEntryWithTextures("You gained " + (passiveText) + ".", combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
	break;
	}
	}
	
	destroyThisSoul = true;
	}
	if (destroyThisSoul) {
	Destroy(this.gameObject);
	}
	else {
	GetComponent<Rigidbody2D>().velocity *= (0.9F * Time.deltaTime);
	GetComponent<Rigidbody2D>().position = Vector3.MoveTowards(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position, speed * Time.fixedDeltaTime);
	// Speed rises by 5 per second of fixed time, so the soul accelerates the longer it chases the
	// hero.
	speed += (5 * Time.fixedDeltaTime);
	}
	}
	}
