/*
 * Base for the hero's weapons, holding the owning hero and per-swing state: creaturesAttacked
 * lists targets already hit, and hasHitSomethingSolid limits deflection to once per swing. Attack
 * checks input and the hero's attack rate and clears that state when a swing starts.
 * HitWhatIsInReach then combines RollDamage, LogHit, DealMeleeDamageToMonster and
 * MeleeWeaponHitSomethingSolid into one melee hit around sparksPoint. Init must store hero before
 * ResetHeroArmPositions or a subclass reads it; several helpers take the hero as a parameter
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weapon2 : InventoryItem {

    public Hero hero;

    public int level;

    /// <summary>
    /// SpikedClub adds this to the hero's damage; Awake here sets it to 1.
    /// </summary>
    public int baseDamage;

    public Vector3 localPosition;
    public AudioSource equipSound;

    /// <summary>
    /// Creatures hit during the current swing, each damaged once until Attack or a subclass clears
    /// the list when the next swing starts.
    /// </summary>
    public List<Creature> creaturesAttacked = new List<Creature>();


    public AudioSource hitWallSound;
    public GameObject solidHitSparksPrefab;
    public GameObject sparksPoint;
    /// <summary>
    /// Set by the first solid hit so that deflection happens once; cleared when a swing starts or,
    /// for SpikedClub, on release.
    /// </summary>
    public bool hasHitSomethingSolid;

    public ArmToUse armToUse;

    



    /// <summary>
    /// Used for a deflection and, in SpikedClub, for a hit expected to kill.
    /// </summary>
    public override void Vibrate(Hero h) {
        h.vibrator.AddVibration(0.35f, 0.15f);
    }

    /// <summary>
    /// Replaces any inspector value of baseDamage with 1 for subclasses that do not override Awake.
    /// </summary>
    public override void Awake() {
        hasHitSomethingSolid = false;
        baseDamage = 1;
    }

    // Both arms back in the rest pose that SpikedClub.ResetHeroArmPositions sets (a potion turns and shortens them).
    public override void ResetHeroArmPositions() {
        // Only the z angle and the y scale change; the other components are read back and kept.
        hero.rightArm.transform.localEulerAngles = new Vector3(hero.rightArm.transform.localEulerAngles.x, hero.rightArm.transform.localEulerAngles.y, 349.4482f);
        hero.leftArm.transform.localEulerAngles = new Vector3(hero.leftArm.transform.localEulerAngles.x, hero.leftArm.transform.localEulerAngles.y, 8.91033f);
        hero.rightArm.transform.localScale = new Vector3(hero.rightArm.transform.localScale.x, 1, hero.rightArm.transform.localScale.z);
        hero.leftArm.transform.localScale = new Vector3(hero.leftArm.transform.localScale.x, 1, hero.leftArm.transform.localScale.z);
    }
    
    public override void Init(Hero newHero) {
        hero = newHero;
        ResetHeroArmPositions();
    }
    
    public override void DealMeleeDamageToMonster(Monster monster, Hero hero, int damageAmount, bool isCrit) {
        // Damage comes before knockback. The velocity is cut to a tenth, then a push of 80 to 100
        // sideways (flipped when the hero faces left) and 100 to 150 upward is added in the
        // default force mode. The monster is recorded so this swing cannot hit it twice.
        if (!creaturesAttacked.Contains(monster)) {
            hero.stats.damageDealt += damageAmount;
            monster.DealDamage(damageAmount, DamageImpactType.Melee, gameObject, isCrit, hero);

            float randAmount = Random.Range(80f, 100f);
            if (hero.transform.localScale.x < 0) {
                randAmount *= -1;
            }
            monster.gameObject.GetComponent<Rigidbody2D>().velocity = monster.gameObject.GetComponent<Rigidbody2D>().velocity * 0.1f;
            monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(randAmount, Random.Range(100f, 150f)));

            creaturesAttacked.Add(monster);
        }
    }
    
    public override void MeleeWeaponHitSomethingSolid(Hero hero) {
        // One swing deflects at most once, however many frames it stays against a surface.
        if (!hasHitSomethingSolid) {
            hasHitSomethingSolid = true;

            hero.DealDamage(0, ElementType.SacrificialKittens);

            // Sparks appear only when a prefab is set, and they spawn at sparksPoint.
            if (solidHitSparksPrefab) {
                Instantiate(solidHitSparksPrefab, sparksPoint.transform.position, Quaternion.identity);
            }
            // The hero is pushed away from the way it faces, by 75 sideways and 50 upward; the
            // sideways push doubles to 150 for an object tagged SpikedClub.
            float deflectAmount = hero.transform.localScale.x < 0 ? 75 : -75;
            if (gameObject.tag == "SpikedClub") {
                deflectAmount *= 2.0f;
            }
            hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(deflectAmount, 50));

            Vibrate(hero);

            if (hitWallSound) {
                hitWallSound.pitch = Random.Range(0.9f, 1.1f);
                hero.ui.vm.PlaySoundEffect(hitWallSound);
            }
        }
    }

    // Attack as SpikedClub.LateUpdate reads it, under its guards (hero alive and free to act, weapon wheel closed, shield lowered)
    // and the hero's attack rate. True when this weapon attacks now: a new swing, counted, that ends the hero's stealth.
    public virtual bool Attack(Hero hero, bool whileHeld) {
        // Press mode (whileHeld false) starts one swing per press, while held mode keeps starting
        // swings as fast as the rate limit allows. With attackRateLimit 0.5 and the last attack at
        // 10.0, a call at 10.3 fails and one at 10.5 succeeds.
        if (Time.timeScale > 0 && hero.isAlive && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive() && !hero.shield.IsRaised()
            && (whileHeld ? HeroInput.GetAction(MimAction.Attack, hero) : HeroInput.GetActionDown(MimAction.Attack, hero)) && Time.time - hero.timeLastAttacked >= hero.attackRateLimit) {
            // The next call's rate check compares against this time stamp.
            hero.timeLastAttacked = Time.time;
            hero.stats.attacksPerformed++;
            hero.stealthComponent.Unstealth();
            creaturesAttacked.Clear();
            hasHitSomethingSolid = false;
            return true;
        }
        return false;
    }

    // The hero's damage with this weapon, doubled on a crit.
    public virtual int RollDamage(Hero hero, out bool isCrit) {
        int damage = hero.GetCurrentBaseDamageWithWeapon();
        int adjustedDamage = hero.GetAdjustedDamage(damage);
        // A crit is recognised only by the doubled value, for example 6 becoming 12.
        isCrit = adjustedDamage == damage * 2;
        return adjustedDamage;
    }

    public virtual string GetWeaponName() {
        // "Spiked Club(Clone)" becomes "Spiked Club", which is what LogHit stores and compares.
        return gameObject.name.Replace("(Clone)", "").Trim();
    }

    // A hit's line in the Spiked Club's form, with this weapon's colour and texture: merged into the last line while it hits the same victim.
    public virtual void LogHit(Hero hero, string verb, GameObject victim, int damage) {
        CombatLog combatLog = hero.ui.combatLog;
        string weaponName = GetWeaponName();
        // The line stops at "for " so that either this hit's damage or the merged total can be
        // appended.
        string line = "Your " + CombatLog.FormatStringWithColorTag(weaponName) + " " + verb + " " + CombatLog.FormatStringWithColorTag(victim.name) + " for ";
        CombatLogEvent log = combatLog.GetLastEvent();
        // Merging compares the cleaned weapon name with the victim object's name, so hits on two
        // monsters with the same name also merge.
        if (log.weaponName == weaponName && log.victimName == victim.name) {
            log.damageDealt += damage;
            combatLog.EditLastEntry(line + log.damageDealt + " damage.");
        }
        else {
            Texture texture = combatLog.GetTextureFromString(weaponName, CombatLog.TextureType_Left);
            combatLog.AddEntryWithTextures(line + damage + " damage.", texture, texture, combatLog.GetTextureFromString(victim.name, CombatLog.TextureType_Left));
            log = combatLog.GetLastEvent();
            log.weaponName = weaponName;
            log.victimName = victim.name;
            log.damageDealt = damage;
        }
    }

    // Hits, once this swing, the monsters and boss bodies within reach of the weapon's point (in front of the hero). A swing that
    // hits nothing else deflects off a wall, block or spikes there.
    public virtual void HitWhatIsInReach(Hero hero, float reach, string verb, bool deflects) {
        bool isCrit;
        // Damage is rolled once per call, so every target hit in this call takes the same damage
        // and crit.
        int damage = RollDamage(hero, out isCrit);
        bool blockingSomething = false;
        foreach (Collider2D hit in Physics2D.OverlapCircleAll(sparksPoint.transform.position, reach, 1 << 0 | 1 << 8 | 1 << 30)) {
            if (hit.gameObject.tag == "Monster") {
                Monster monster = (Monster)hit.gameObject.GetComponent(typeof(Monster));
                // DealMeleeDamageToMonster adds the monster to creaturesAttacked after the log
                // line is written.
                if (!creaturesAttacked.Contains(monster)) {
                    LogHit(hero, verb, monster.gameObject, damage);
                    DealMeleeDamageToMonster(monster, hero, damage, isCrit);
                }
            }
            else if (hit.gameObject.tag == "BossBody") {
                BossBody bossBody = (BossBody)hit.gameObject.GetComponent(typeof(BossBody));
                // The boss is recorded before the damage, so its other bodies within reach are
                // skipped.
                if (!creaturesAttacked.Contains(bossBody.boss)) {
                    creaturesAttacked.Add(bossBody.boss);
                    LogHit(hero, verb, bossBody.boss.gameObject, damage);
                    hero.stats.damageDealt += damage;
                    bossBody.DealDamageAndStuff(damage, sparksPoint.transform.position, true, isCrit);
                }
            }
            else if (hit.gameObject.tag == "Block" || hit.gameObject.tag == "Pinwheel" || hit.gameObject.tag == "Spikes") {
                blockingSomething = true;
            }
        }
        // Hits from earlier calls in the same swing also prevent the deflection, since the list is
        // cleared only in Attack; the log line is skipped when it already ends the log.
        if (deflects && blockingSomething && creaturesAttacked.Count == 0) {
            MeleeWeaponHitSomethingSolid(hero);
            Texture texture = hero.ui.combatLog.GetTextureFromString(GetWeaponName(), CombatLog.TextureType_Left);
            string logString = "Your " + CombatLog.FormatStringWithColorTag(GetWeaponName()) + " deflected off a wall.";
            if (hero.ui.combatLog.GetLastEntry() != logString) {
                hero.ui.combatLog.AddEntryWithTextures(logString, texture, texture, hero.ui.combatLog.wallTexture);
            }
        }
    }
}
