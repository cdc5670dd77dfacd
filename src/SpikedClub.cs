/*
 * Runs the Spiked Club, a melee weapon swung by holding and then releasing attack. Each unpaused
 * frame, LateUpdate reads the hero's state and input, poses the hero's arms and the club, and
 * checks its hit circles for monsters, boss bodies and solid surfaces. Pressing attack clears the
 * swing's hit list and hops the hero up with the club raised. Releasing drives the hero down,
 * poses the strike, sets clubIsInFront and schedules ResetHeroArmPositions after resetDelay. While
 * clubIsInFront stays set, hits are checked on the release frame and on later frames while the
 * hero falls. Init must run first so that hero is set.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpikedClub : Weapon2 {

    /// <summary>
    /// Its world position is averaged with each hit object's position to place the floating text,
    /// the particle burst and the cage push; the local variable named point in LateUpdate hides it,
    /// hence this.point.
    /// </summary>
    public GameObject point;
    /// <summary>
    /// Overlap probes, scanned in list order, with each radius multiplied by the club's x scale, so
    /// a radius of 2 reaches 0.5 units at the rest scale of 0.25. On frames other than the release
    /// frame only the first two are scanned, so their order decides what the falling club can still
    /// hit.
    /// </summary>
    public List<CircleCollider2D> circles = new List<CircleCollider2D>();
    /// <summary>
    /// Overlaps count as striking a block, pinwheel or spikes only when found through this circle,
    /// which has that effect only if it is also in circles.
    /// </summary>
    public CircleCollider2D smallCircle;
    public AudioSource upSound;
    public AudioSource completeSound;
    /// <summary>
    /// Upward impulse given on the press frame; on release the hero's vertical velocity is set to
    /// -2.5 times this, so 4 gives -10.
    /// </summary>
    public float heroJumpAmount;
    /// <summary>
    /// Knockback impulse for a monster whose health was zero before the hit; it falls linearly to a
    /// quarter of this at full health.
    /// </summary>
    public float maxKnockbackAmount;
    /// <summary>
    /// Seconds from release until the invoked ResetHeroArmPositions restores the rest pose and
    /// clears clubIsInFront, which ends the hit window.
    /// </summary>
    public float resetDelay;
    /// <summary>
    /// Set from the press until release or a reset; while it is set, raising the shield or
    /// flinching resets the pose at once.
    /// </summary>
    public bool clubIsUp;
    /// <summary>
    /// Set on release and cleared on the next press or on a reset; while it is set, LateUpdate runs
    /// the hit checks.
    /// </summary>
    public bool clubIsInFront;
    /// <summary>
    /// Indexed from 0 to 9 by a surviving monster's remaining health, so the list needs at least
    /// ten entries.
    /// </summary>
    public List<PhysicsMaterial2D> physicsMaterials;
    public AudioSource dealDamageSound;

    [System.NonSerialized]
    public static string fontColor = "#dabcb4";

    /// <summary>
    /// Combat log events store and compare gameObject.name as the weapon name. Because this
    /// override does not call Weapon2.Awake, baseDamage keeps its inspector value instead of being
    /// set to 1.
    /// </summary>
    public override void Awake() {
        gameObject.name = "Spiked Club";
    }

    public override void LateUpdate() {
        // Nothing below runs while time is stopped.
        if (Time.timeScale > 0) {

                    // In both branches the club is drawn one sorting order below the right arm and
                    // sleeve. With the shield raised, all three move up three orders.
                    if (hero.shield.IsRaised()) {
                        hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 8;
                        hero.rightSleeve.sortingOrder = 8;

                        GetComponent<SpriteRenderer>().sortingOrder = 7;

                        if (clubIsUp) {
                            ResetHeroArmPositions();
                        }
                    }
                    else {
                        hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 5;
                        hero.rightSleeve.sortingOrder = 5;

                        GetComponent<SpriteRenderer>().sortingOrder = 4;
                    }



                    // When no swing is possible (shield up, CanDoStuff false without flinching, or
                    // the weapon wheel open), a pending delayed reset runs now instead of waiting.
                    // CancelInvoke with no arguments drops every pending Invoke on this component.
                    if (hero.shield.IsRaised() || ((!hero.CanDoStuff() && !hero.isFlinching) || hero.ui.weaponWheel.IsActive())) {
                        if (IsInvoking("ResetHeroArmPositions")) {
                            CancelInvoke();
                            ResetHeroArmPositions();
                        }
                    }


                    // A flinch drops a raised club immediately.
                    if (clubIsUp && hero.isFlinching) {
                        ResetHeroArmPositions();
                    }



                    // Swing handling needs a living hero who can act, with the weapon wheel closed
                    // and the shield lowered. Otherwise the pose is reset every frame unless the
                    // hero is flinching.
                    if ((hero.isAlive && (hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive()) && !hero.shield.IsRaised())) {
                        CombatLog combatLog = hero.ui.combatLog;
                        string heroWeaponName = "<color=" + fontColor + ">Spiked Club</color>";
                        bool heroAttackKeyPressedDown = HeroInput.GetActionDown(MimAction.Attack, hero);
                        bool heroBlockingShieldButtonHeld = HeroInput.GetAction(MimAction.ShieldBlock, hero);
                        // Holding attack cancels a reset still pending from an earlier release,
                        // and the raised pose is written again on every held frame.
                        if (HeroInput.GetAction(MimAction.Attack, hero)) {
                            CancelInvoke();
                            // Only the first frame of a press starts a new swing; clearing
                            // creaturesAttacked lets every monster be hit once more.
                            if (heroAttackKeyPressedDown) {
                                clubIsUp = true;
                                clubIsInFront = false;
                                upSound.pitch = Random.Range(0.9f, 1.1f);
                                hero.ui.vm.PlaySoundEffect(upSound);

                                // Vertical speed is zeroed before the impulse, so the impulse
                                // alone sets the upward speed whether the hero was rising or
                                // falling.
                                Vector2 heroVelocity = hero.GetComponent<Rigidbody2D>().velocity;
                                heroVelocity.y = 0;
                                hero.GetComponent<Rigidbody2D>().velocity = heroVelocity;
                                hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, heroJumpAmount), ForceMode2D.Impulse);
                                hero.DoJumpEffects(false);
                                creaturesAttacked.Clear();
                            }
                            // Raised pose: fixed angles for both arms and the club, a club offset,
                            // and a left arm stretched to a y scale of about 1.31.
                            Vector3 rightArmEuler = hero.rightArm.transform.localEulerAngles;
                            rightArmEuler.z = (191.176f);
                            hero.rightArm.transform.localEulerAngles = rightArmEuler;

                            transform.localPosition = new Vector3(-0.114f, -0.5f, 0);

                            Vector3 eulerAngles = transform.localEulerAngles;
                            eulerAngles.z = (214.7316f);
                            transform.localEulerAngles = eulerAngles;

                            Vector3 leftArmEuler = hero.leftArm.transform.localEulerAngles;
                            leftArmEuler.z = (212.4921f);
                            hero.leftArm.transform.localEulerAngles = leftArmEuler;

                            Vector3 leftArmScale = hero.leftArm.transform.localScale;
                            leftArmScale.y = (1.311372f);
                            hero.leftArm.transform.localScale = leftArmScale;
                        }


                        else if (HeroInput.GetActionUp(MimAction.Attack, hero)) {
                            clubIsUp = false;
                            // Clearing this lets the coming strike deflect off a solid surface
                            // once.
                            hasHitSomethingSolid = false;
                            if (upSound.isPlaying) {
                                upSound.Stop();
                            }
                            completeSound.pitch = Random.Range(0.9f, 1.1f);
                            hero.ui.vm.PlaySoundEffect(completeSound);


                            // Only the vertical speed is replaced; the hero keeps its horizontal
                            // speed while being driven down.
                            Vector2 heroVelocity = hero.GetComponent<Rigidbody2D>().velocity;
                            heroVelocity.y = heroJumpAmount * -2.5f;
                            hero.GetComponent<Rigidbody2D>().velocity = heroVelocity;

                            // Strike pose, with the left arm shortened to a y scale of about 0.69;
                            // ResetHeroArmPositions restores a scale of 1.
                            Vector3 rightArmEuler = hero.rightArm.transform.localEulerAngles;
                            rightArmEuler.z = (79.28007f);
                            hero.rightArm.transform.localEulerAngles = rightArmEuler;

                            transform.localPosition = new Vector3(-0.016f, -0.521f, 0);

                            Vector3 eulerAngles = transform.localEulerAngles;
                            eulerAngles.z = (199.6813f);
                            transform.localEulerAngles = eulerAngles;

                            Vector3 leftArmEuler = hero.leftArm.transform.localEulerAngles;
                            leftArmEuler.z = (88.27826f);
                            hero.leftArm.transform.localEulerAngles = leftArmEuler;

                            Vector3 leftArmScale = hero.leftArm.transform.localScale;
                            leftArmScale.y = (0.6916515f);
                            hero.leftArm.transform.localScale = leftArmScale;


                            // From here until the reset the hit checks below run, and on this same
                            // frame they scan every circle.
                            clubIsInFront = true;

                            hero.stats.attacksPerformed++;


                            // The method is looked up by its string name, both here and in the
                            // IsInvoking check, so renaming it means updating both strings.
                            Invoke("ResetHeroArmPositions", resetDelay);

                        }






                        if (clubIsInFront) {
                            bool blockingSomething = false;
                            GameObject blockObject = null;

                            // Damage is the sum of the hero, weapon and gear bonuses, passed
                            // through GetAdjustedDamage. A crit is recognised only when the result
                            // is exactly double, for example 5 becoming 10.
                            int adjustedDamage = hero.baseDamage + baseDamage + hero.passives.gear_baseDamage + hero.passives.gear_spikedClubDamage + hero.passives.gear_meleeDamage;
                            int actuallyAdjustedDamage = hero.GetAdjustedDamage(adjustedDamage);
                            bool isCrit = actuallyAdjustedDamage == adjustedDamage * 2;
                            // True on every frame except the release frame, whether or not attack
                            // is actually held. On those frames hits are checked only while the
                            // hero's vertical velocity is below zero; otherwise the return ends
                            // the frame's work.
                            bool playerIsHoldingDownClubButton = !HeroInput.GetActionUp(MimAction.Attack, hero);
                            if (playerIsHoldingDownClubButton) {
                                if (hero.GetComponent<Rigidbody2D>().velocity.y >= 0) {
                                    return;
                                }
                            }
                            // Counts circles scanned, not colliders hit.
                            int numColliders = 0;

                            Vector3 point = Vector3.zero;
                            float randAmount = 0;
                            string logString = "";
                            Texture filler = null;

                            foreach (CircleCollider2D circle in circles) {
                                // Layers 0, 8 and 30 are searched, and tags then sort what was
                                // found.
                                Collider2D[] hitCreatures = Physics2D.OverlapCircleAll(new Vector2(circle.transform.position.x, circle.transform.position.y), circle.radius * transform.localScale.x, 1 << 0 | 1 << 8 | 1 << 30);
                                foreach (Collider2D creature in hitCreatures) {
                                    // Midpoint between the club's point and the object that was
                                    // hit. After the loop, this value and randAmount still hold
                                    // the last collider's values.
                                    point = (this.point.transform.position + creature.gameObject.transform.position) * 0.5f;
                                    // Sideways push of 100 to 120, made negative when the hero
                                    // faces left (negative x scale).
                                    randAmount = Random.Range(100f, 120f);
                                    if (hero.transform.localScale.x < 0) {
                                        randAmount *= -1;
                                    }
                                    logString = "";
                                    filler = null;
                                    if (creature.gameObject.tag == "Monster") {
                                        Monster monster = (Monster)creature.gameObject.GetComponent(typeof(Monster));
                                        // Each monster takes damage once per swing, even if
                                        // several of its colliders or circles overlap; the list is
                                        // cleared only on the next press.
                                        if (!creaturesAttacked.Contains(monster)) {
                                            Vector3 floatingTextSpawnPoint = point;
                                            // The main number appears only for a monster that is
                                            // still alive, at its floatingTextSpawnPoint when one
                                            // is set; crit numbers use a font 1.25 times larger.
                                            if (monster.health > 0) {
                                                if (monster.floatingTextSpawnPoint) {
                                                    floatingTextSpawnPoint = monster.floatingTextSpawnPoint.transform.position;
                                                }
                                                FloatingText.CreateFloatingText(floatingTextSpawnPoint, FloatingText.FormatDamageForText(actuallyAdjustedDamage), Color.white, !isCrit ? FloatingText.DamageDealtFontSize : (int)(FloatingText.DamageDealtFontSize * 1.25f), hero);
                                            }
                                            string monsterName = CombatLog.FormatStringWithColorTag(monster.gameObject.name);
                                            CombatLogEvent log = hero.ui.combatLog.GetLastEvent();
                                            // Consecutive hits by this weapon on a victim with the
                                            // same name are merged: the event's total grows and
                                            // the last line is rewritten, so hits of 4 and then 6
                                            // read as 10 damage.
                                            if (log.weaponName == gameObject.name && log.victimName == monster.gameObject.name) {
                                                log.damageDealt += actuallyAdjustedDamage;
                                                combatLog.EditLastEntry("Your " + heroWeaponName + " assaulted " + monsterName + " for " + log.damageDealt + " damage.");
                                            }
                                            else {
                                                // A new line gets the club texture in both weapon
                                                // slots and the victim's texture, and its event is
                                                // then tagged so that later hits can merge into it.
                                                combatLog.AddEntryWithTextures("Your " + heroWeaponName + " assaulted " + monsterName + " for " + actuallyAdjustedDamage + " damage.", combatLog.spikedClubTexture, combatLog.spikedClubTexture, combatLog.GetTextureFromString(monster.gameObject.name, CombatLog.TextureType_Left));

                                                log = combatLog.GetLastEvent();
                                                log.weaponName = gameObject.name;
                                                log.victimName = monster.gameObject.name;
                                                log.damageDealt = actuallyAdjustedDamage;
                                            }

                                            hero.passives.GiveHealthOnHit();
                                            hero.stats.damageDealt += actuallyAdjustedDamage;
                                            // The health fraction before this hit drives the
                                            // effects below. The damage sound's pitch is 1.2 at
                                            // zero health, 1.0 at half and 0.8 at full. The 1.0f
                                            // factor makes the division floating point.
                                            float hpPercentage = monster.health * 1.0f / monster.maxHealth;
                                            dealDamageSound.pitch = Mathf.Lerp(1.2f, 0.8f, hpPercentage);
                                            hero.ui.vm.PlaySoundEffect(dealDamageSound);

                                            // The monster's existing motion is cut to a tenth,
                                            // then a small push and the main knockback impulse are
                                            // added.
                                            monster.gameObject.GetComponent<Rigidbody2D>().velocity = monster.gameObject.GetComponent<Rigidbody2D>().velocity * 0.1f;
                                            monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(randAmount, Random.Range(100f, 120f)));
                                            // Knockback grows as health falls: with
                                            // maxKnockbackAmount 8, a monster at half health gets
                                            // 5 and one at full health gets 2. The hero's own
                                            // horizontal speed is added to the horizontal part.
                                            float knockbackAmount = Mathf.Lerp(maxKnockbackAmount, maxKnockbackAmount * 0.25f, hpPercentage);
                                            float knockbackHorizAmount = knockbackAmount;
                                            if (hero.transform.localScale.x < 0) {
                                                knockbackHorizAmount = -knockbackAmount;
                                            }
                                            monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(knockbackHorizAmount + hero.GetComponent<Rigidbody2D>().velocity.x, knockbackAmount), ForceMode2D.Impulse);
                                            // For a Zaerie, the whole velocity is then reversed.
                                            if (monster.GetComponent(typeof(Zaerie))) {
                                                monster.GetComponent<Rigidbody2D>().velocity = -monster.GetComponent<Rigidbody2D>().velocity;
                                            }

                                            // Bonus damage eases from half the hit at zero health
                                            // down to nothing at full health. A 10-damage hit on a
                                            // monster at 25% health gives SmoothStep(5, 0, 0.25) ≈
                                            // 4.22, rounded to 4 and shown as a second, smaller
                                            // number.
                                            int floatingDamageNumber = Mathf.RoundToInt(Mathf.SmoothStep(actuallyAdjustedDamage * 0.5f, 0, hpPercentage));
                                            if (floatingDamageNumber > 0) {
                                                FloatingText.CreateFloatingText(floatingTextSpawnPoint, FloatingText.FormatDamageForText(floatingDamageNumber), Color.white, !isCrit ? FloatingText.DamageDealtFontSize - 2 : (int)(FloatingText.DamageDealtFontSize * 1.25f - 2), hero);
                                            }

                                            // Vibrate is added for a hit expected to kill,
                                            // counting the bonus; the 0.3/0.1 vibration is added
                                            // on every hit.
                                            if (monster.health - actuallyAdjustedDamage - floatingDamageNumber <= 0) {
                                                Vibrate(hero);
                                            }
                                            hero.vibrator.AddVibration(0.3f, 0.1f);

                                            // The hit and the bonus go to the monster in one call,
                                            // as a melee impact from this weapon object.
                                            monster.DealDamage(actuallyAdjustedDamage + floatingDamageNumber, DamageImpactType.Melee, gameObject, isCrit, hero);

                                            hero.ui.spikedClubExplosionParticles.transform.position = point;
                                            hero.ui.spikedClubExplosionParticles.Emit(25);
                                            // Unity's check on monster also fails for a destroyed
                                            // object, so only survivors get a new collider
                                            // material.
                                            if (monster && monster.health > 0) {
                                                BoxCollider2D collider = (BoxCollider2D)monster.GetComponent(typeof(BoxCollider2D));
                                                if (collider) {
                                                    hpPercentage = monster.health * 1.0f / monster.maxHealth;
                                                    // The material index rises by one for each tenth of
                                                    // health lost: 35% health gives index 6 and 95%
                                                    // gives 0. A monster still at full health keeps its
                                                    // material.
                                                    if (hpPercentage <= 0.1f) {
                                                        collider.sharedMaterial = physicsMaterials[9];
                                                    }
                                                    else if (hpPercentage <= 0.2f) {
                                                        collider.sharedMaterial = physicsMaterials[8];
                                                    }
                                                    else if (hpPercentage <= 0.3f) {
                                                        collider.sharedMaterial = physicsMaterials[7];
                                                    }
                                                    else if (hpPercentage <= 0.4f) {
                                                        collider.sharedMaterial = physicsMaterials[6];
                                                    }
                                                    else if (hpPercentage <= 0.5f) {
                                                        collider.sharedMaterial = physicsMaterials[5];
                                                    }
                                                    else if (hpPercentage <= 0.6f) {
                                                        collider.sharedMaterial = physicsMaterials[4];
                                                    }
                                                    else if (hpPercentage <= 0.7f) {
                                                        collider.sharedMaterial = physicsMaterials[3];
                                                    }
                                                    else if (hpPercentage <= 0.8f) {
                                                        collider.sharedMaterial = physicsMaterials[2];
                                                    }
                                                    else if (hpPercentage <= 0.9f) {
                                                        collider.sharedMaterial = physicsMaterials[1];
                                                    }
                                                    else if (hpPercentage < 1.0f) {
                                                        collider.sharedMaterial = physicsMaterials[0];
                                                    }
                                                }
                                            }

                                            // Recorded after the damage, so later circles and
                                            // frames of this swing skip this monster.
                                            creaturesAttacked.Add(monster);
                                        }
                                    }
                                    else if (creature.gameObject.tag == "Block") {
                                        // Solid surfaces count only through smallCircle, and the
                                        // last one found is kept as blockObject.
                                        if (circle == smallCircle) {
                                            blockingSomething = true;
                                            blockObject = creature.gameObject;
                                        }
                                    }
                                    else if (creature.gameObject.tag == "Pinwheel") {
                                        if (circle == smallCircle) {
                                            blockingSomething = true;
                                            blockObject = creature.gameObject;
                                        }
                                    }
                                    else if (creature.gameObject.tag == "Spikes") {
                                        if (circle == smallCircle) {
                                            blockingSomething = true;
                                            blockObject = creature.gameObject;
                                        }
                                    }
                                    else if (creature.gameObject.tag == "BossBody") {
                                        // Boss hits are recorded against the body's boss before
                                        // the damage, so other bodies of the same boss are skipped
                                        // for this swing. This branch adds no bonus damage or
                                        // knockback, and it always starts a new log line.
                                        BossBody bossBody = (BossBody)creature.gameObject.GetComponent(typeof(BossBody));
                                        if (!creaturesAttacked.Contains(bossBody.boss)) {
                                            creaturesAttacked.Add(bossBody.boss);
                                            string monsterName = CombatLog.FormatStringWithColorTag(bossBody.boss.gameObject.name);
                                            combatLog.AddEntryWithTextures("Your " + heroWeaponName + " assaulted " + monsterName + " for " + actuallyAdjustedDamage + " damage.", combatLog.spikedClubTexture, combatLog.spikedClubTexture, null);

                                            hero.passives.GiveHealthOnHit();
                                            hero.stats.damageDealt += actuallyAdjustedDamage;
                                            // The kill vibration here counts only the base damage.
                                            if (bossBody.boss.health - actuallyAdjustedDamage <= 0) {
                                                Vibrate(hero);
                                            }
                                            hero.vibrator.AddVibration(0.3f, 0.1f);

                                            bossBody.DealDamageAndStuff(actuallyAdjustedDamage, point, true, isCrit);
                                        }
                                    }



                                    if (logString.Length > 0) {
                                        if (hero.ui.combatLog.GetLastEntry() != logString) {
                                            combatLog.AddEntryWithTextures(logString, combatLog.axeTexture, combatLog.axeTexture, filler);
                                        }
                                    }
                                }

                                numColliders++;
                                // After the release frame, each falling frame stops after two
                                // circles.
                                if (playerIsHoldingDownClubButton) {
                                    if (numColliders == 2) {
                                        break;
                                    }
                                }
                            }





                            // A deflection needs a solid surface found through smallCircle and no
                            // creature hit yet this swing. MeleeWeaponHitSomethingSolid acts once
                            // per swing, and the log line is skipped when it already ends the log.
                            if (blockingSomething) {
                                if (creaturesAttacked.Count == 0) {
                                    MeleeWeaponHitSomethingSolid(hero);
                                    // TheCage is pushed at the last hit midpoint with three times
                                    // the last sideways roll and 200 to 220 upward.
                                    if (blockObject.name == "TheCage") {
                                        blockObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(randAmount * 3, Random.Range(200f, 220f)), point);
                                        logString = "Your " + heroWeaponName + " deflected off the cage.";
                                    }
                                    else {
                                        logString = "Your " + heroWeaponName + " deflected off a wall.";
                                        filler = combatLog.wallTexture;
                                    }
                                    if (combatLog.GetLastEntry() != logString) {
                                        combatLog.AddEntryWithTextures(logString, combatLog.spikedClubTexture, combatLog.spikedClubTexture, filler);
                                    }
                                }
                            }
                        }
                    }
                    else if (!hero.isFlinching) {
                        // Runs on every frame the hero cannot swing and is not flinching, clearing
                        // both flags and closing any hit window.
                        ResetHeroArmPositions();
                    }

        }
    }
    
    /// <summary>
    /// Restores the same arm angles and scales as Weapon2's version, plus the club's own angle,
    /// scale and offset. Clearing both flags ends the raised or in-front state. It is called from
    /// Init, from LateUpdate and by the delayed Invoke.
    /// </summary>
    public override void ResetHeroArmPositions() {
        clubIsUp = false;
        clubIsInFront = false;

        Vector3 rightArmEuler = hero.rightArm.transform.localEulerAngles;
        rightArmEuler.z = (349.4482f);
        hero.rightArm.transform.localEulerAngles = rightArmEuler;

        Vector3 leftArmEuler = hero.leftArm.transform.localEulerAngles;
        leftArmEuler.z = (8.91033f);
        hero.leftArm.transform.localEulerAngles = leftArmEuler;

        Vector3 eulerAngles = transform.localEulerAngles;
        eulerAngles.z = (271.0154f);
        transform.localEulerAngles = eulerAngles;

        Vector3 leftArmScale = hero.leftArm.transform.localScale;
        leftArmScale.y = (1);
        hero.leftArm.transform.localScale = leftArmScale;

        Vector3 rightArmScale = hero.rightArm.transform.localScale;
        rightArmScale.y = (1);
        hero.rightArm.transform.localScale = rightArmScale;

        // This scale also sets the reach of the hit circles, because their radii are multiplied by
        // its x value.
        transform.localScale = new Vector3(0.25f, 0.25f, 1);
        transform.localPosition = new Vector3(-0.141f, -0.592f, 0);
    }
    
    /// <summary>
    /// Stores the hero before the pose is set, because every method here reads hero; unlike
    /// Weapon2.Init, it also activates the object.
    /// </summary>
    public override void Init(Hero newHero) {
        hero = newHero;
        ResetHeroArmPositions();
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
    }
}
