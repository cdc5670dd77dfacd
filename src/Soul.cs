/*
 * A soul pickup that homes in on the hero on each physics step and speeds up as it goes; once
 * within 0.5 units it grants a soul, and reaching maxSouls triggers a level-up. The level-up
 * restores health outside the 100-health challenge, spawns a soul group, schedules enemy stat
 * growth for the next room, resets the counter and raises the cap. The object is then returned to
 * its pool, so Init resets speed and particles each time it is reused.
 */
using System;
using UnityEngine;

[Serializable]
public class Soul : MonoBehaviour {

    [NonSerialized]
    public static string fontColor = "#8aeffe";
    public ParticleSystem mainParticles;
    public ParticleSystem trailParticles;
    public Hero hero;
    public float speed;
    public GameObject levelUpExplosionPrefab;

    public virtual void Init(Hero newHero) {
        hero = newHero;
        hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.soulSpawnSound);
        // Speed starts at 2 on each reuse, and FixedUpdate adds 5 per second, so after one second
        // the soul moves at about 7 units per second.
        speed = 2;
        mainParticles.Clear();
        trailParticles.Clear();
        gameObject.SetActive(true);
    }

    public new virtual void FixedUpdate() {
        if ( Vector3.Distance(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position) <= 0.5f ) {
            hero.soulDust.Emit(20);
            hero.soulDustSound.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            hero.ui.vm.PlaySoundEffect(hero.soulDustSound);
            hero.soulGradient.gameObject.SetActive(false); // Reset game object to prevent Unity bug where particle system stops emitting
            hero.soulGradient.gameObject.SetActive(true);
            CombatLog combatLog = hero.ui.combatLog;
            // A dead hero still gets the effects above and the pooling below, but gains no soul.
            if ( hero.isAlive ) {
                hero.ui.combatLog.AddEntryWithTextures("You collected a <color=" + fontColor + ">Soul</color>.", combatLog.soulTexture, combatLog.plusTexture, combatLog.soulTexture);
                hero.souls += 1;
                hero.stats.soulsEarned += 1;
                HeroCollectablesText.UpdateSoulText(hero);
                hero.ui.soulIconGlow.Execute();
                FloatingText.CreateFloatingText(transform.position, "+1 Soul", FloatingText.SoulColor, FloatingText.SoulFontSize, hero);
                // The check is equality right after a +1, so it fires on the step where souls
                // reaches maxSouls exactly.
                if ( hero.souls == hero.maxSouls ) {
                    hero.level += 1;
                    if ( ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge ) {
                        // healthRecovered counts the missing health, so a hero at 40 of 100 adds
                        // 60.
                        hero.stats.healthRecovered += hero.maxHealth - hero.health;
                        hero.health = hero.maxHealth;
                    }
                    hero.vibrator.AddVibration(0.45f, 0.3f);
					hero.needToSpawnChestWithWeapon = true;
                    SoulGroup soulGroup = (SoulGroup)((GameObject)(UnityEngine.Object.Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity))).GetComponent(typeof(SoulGroup));
                    Punishments punishments = hero.ui.punisher.finalPunishments;
                    // When the punishments rule out all three vial colours, the soul group is
                    // still created and added to hero.soulGroups but is left inactive, and the
                    // statue instructions below are skipped.
                    bool noTasteForPowerChallenge = punishments.NoRedLevelUpVials() && punishments.NoGreenLevelUpVials() && punishments.NoPurpleLevelUpVials();
                    if ( noTasteForPowerChallenge ) {
                        soulGroup.gameObject.SetActive(false);
                    }
                    else {
                        soulGroup.Init(hero);
                    }
                    hero.soulGroups.Add(soulGroup);
                    LevelCreator levelCreator = hero.levelCreator;
                    // The target is the room after the current one: 4 rooms created this run plus
                    // 10 cleared in a previous game gives room 15.
                    levelCreator.roomNumbersToLevelUpEnemyStats.Add(levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame + 1);
                    hero.ui.combatLog.AddEntryWithTextures("You have earned enough souls to level up!  Find a demon statue to activate.", hero.ui.combatLog.soulTexture, null, null);
                    hero.ui.combatLog.AddEntryWithTextures("Your health restored to full!", hero.ui.combatLog.heartTexture, null, null);
                    hero.ui.levelUpSoulExplosion.Execute(hero);
                    // After the reset, the cap grows by Hero.maxSoulsIncrement, so the next level
                    // needs more souls.
                    hero.souls = 0;
                    hero.maxSouls += Hero.maxSoulsIncrement;
                    hero.ui.maxSoulsIncreasedSparkles.Emit(40);
                    // The soul text is refreshed again after the reset only when there is exactly
                    // one hero.
                    if ( hero.ui.gameInfo.heroes.Count == 1 ) {
                        HeroCollectablesText.UpdateSoulText(hero);
                    }
                    GameObject levelUpExplosion = (GameObject)UnityEngine.Object.Instantiate(levelUpExplosionPrefab, hero.transform.position, Quaternion.identity);
                    levelUpExplosion.transform.parent = hero.transform;
                    ((SoulLevelUpExplosion)levelUpExplosion.GetComponent(typeof(SoulLevelUpExplosion))).Init(hero);
                    hero.soulDust.Emit(40);
                    if ( !noTasteForPowerChallenge ) {
                        hero.ui.collectablesText.SetInstructionText("To spend your souls, find a demon statue to activate.");
                        hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
                        hero.Invoke("PlaySoulsAreMaxedOutAudio", 1.5f);
                    }
                    // The first hero's home-town merchant is flagged on every level-up, whichever
                    // hero collected the soul.
                    hero.ui.gameInfo.heroes[0].homeTownMerchant.needToReinit = true;
                }
            }
            // PooledObject is added when missing, so a soul not spawned from a pool can still be
            // returned to one.
            PooledObject pooledObject = (PooledObject)GetComponent(typeof(PooledObject));
            if ( !pooledObject ) {
                pooledObject = (PooledObject)gameObject.AddComponent(typeof(PooledObject));
            }
            pooledObject.AddToPool();
        }
        // Velocity is scaled by 0.9 times fixedDeltaTime, which is 0.018 at a 0.02 s step, so any
        // initial push almost vanishes after one step.
        GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * (0.9f * Time.fixedDeltaTime);
        // MoveTowards never carries the soul past the hero's position.
        GetComponent<Rigidbody2D>().position = Vector3.MoveTowards(GetComponent<Rigidbody2D>().position, hero.GetComponent<Rigidbody2D>().position, speed * Time.fixedDeltaTime);
        speed += 5 * Time.fixedDeltaTime;
    }

}
