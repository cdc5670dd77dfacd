/*
 * Drives a leaping enemy: it picks the nearest living hero as its target, turns angry when hurt or
 * when a hero is close, and then leaps at that hero on a timer and in reaction to the hero's
 * attack, block and jump inputs. Leaps are chained through Invoke, and every reschedule first
 * calls CancelInvoke, so at most one leap is pending. LeaperArm and LeaperBlade read hero and
 * attackSpeed from this object; the blades are switched on here and switch themselves off after a
 * hit. Leaving the screen resets health and behaviour unless the enemy belongs to a cutscene or
 * finale.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Leaper : MonoBehaviour
{
    [NonSerialized]
    public static string fontColor = "#cddde5";
    public Monster monster;
    public Hero hero;
    public bool isAngry;
    public AudioSource jumpSound;
    public ParticleSystem jumpSparks;
    public AudioSource catchingBreathSound;
    public LeaperArm leftArm;
    public LeaperArm rightArm;
    public LeaperBlade leftBlade;
    public LeaperBlade rightBlade;
    public CircleCollider2D heroCheckPoint;
    public MonsterIsWalkingToTarget monsterIsWalkingToTarget;
    public CutsceneController cutsceneController;
    /// <summary>
    /// Multiplier on every attack delay and on the angry arm swing; 1 is normal speed and 0.5
    /// halves each wait.
    /// </summary>
    public float attackSpeed;
    
    public Leaper()
    {
    }
    
    public virtual void Start()
    {
        // A zero multiplier would shrink every scheduled leap to no delay, so an unset value falls
        // back to normal speed.
        if (this.attackSpeed == 0) this.attackSpeed = 1;
    }
    
    public virtual void Init(Hero newHero)
    {
        this.gameObject.name = "Leaper";
        this.hero = newHero;
        MonsterStats leaperStats = this.hero.levelCreator.leaperStats;
        this.monster.baseDamage = leaperStats.damage;
        // Health grows with the number of heroes; for example 40 base health with two heroes gives
        // 80, and the monster starts at full.
        this.monster.maxHealth = leaperStats.health * this.hero.ui.gameInfo.heroes.Count;
        this.monster.health = this.monster.maxHealth;
        // When this punishment is active, attackSpeed becomes 0.5 and every delay built from it is
        // halved.
        this.attackSpeed = (!this.hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast()) ? 1 : 0.5f;
    }
    
    public virtual void BecomeAngry()
    {
        this.isAngry = true;
        this.leftArm.BecomeAngry();
        this.rightArm.BecomeAngry();
        this.leftBlade.enabled = true;
        this.rightBlade.enabled = true;
        // Drops any pending leap so the first angry leap follows within 0.25 to 0.5 s scaled by
        // attackSpeed.
        this.CancelInvoke();
        Invoke("LeapTowardsHero", UnityEngine.Random.Range(0.25f, 0.5f) * this.attackSpeed);
    }
    
    public virtual void Update()
    {
        // All targeting and aggro logic runs only while the sprite is visible.
        if (this.monster.spriteRenderer.isVisible) 
        {
            // With more than one hero, retarget each frame to the closest living one; an exact tie
            // keeps the hero met first because an equal distance does not replace it.
            if (this.hero.ui.gameInfo.heroes.Count > 1) 
            {
                Hero closestHero = null;
                float closestDistance;
                closestDistance = default(float);
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
                while (enumerator.MoveNext()) 
                {
                    object obj = enumerator.Current;
                    if (!(obj is Hero)) obj = RuntimeServices.Coerce(obj, typeof(Hero));
                    Hero candidate = (Hero)obj;
                    if (candidate.isAlive) 
                    {
                        float distance = Vector2.Distance(candidate.transform.position, this.transform.position);
                        UnityRuntimeServices.Update(enumerator, candidate);
                        if (!closestHero || !(distance >= closestDistance)) 
                        {
                            closestHero = candidate;
                            UnityRuntimeServices.Update(enumerator, candidate);
                            closestDistance = distance;
                        }
                    }
                }
                // Monster.hero is kept in step so both components aim at the same hero.
                if (closestHero && this.hero != closestHero) 
                {
                    this.hero = closestHero;
                    this.monster.hero = this.hero;
                }
            }
            // Aggro holds while the monster is damaged, or while a non-stealthed target falls
            // inside the check circle on layer mask 8192; Exclaim and the component switches below
            // are repeated every frame this holds.
            if (this.monster.health < this.monster.maxHealth || !this.hero.isStealthed && Physics2D.OverlapCircle(this.heroCheckPoint.transform.position, this.heroCheckPoint.radius, 8192)) 
            {
                if (!this.isAngry) this.BecomeAngry();
                this.monster.Exclaim();
                if (!((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled) ((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;
                if (((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled) ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
                ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
                // An attack counts only on release and only if block is not being held at that
                // moment.
                bool attackReleased = HeroInput.GetActionUp(MimAction.Attack, this.hero);
                if (attackReleased) 
                {
                    attackReleased = !HeroInput.GetAction(MimAction.ShieldBlock, this.hero);
                }
                bool blockPressed = HeroInput.GetActionDown(MimAction.ShieldBlock, this.hero);
                bool jumpPressed = HeroInput.GetActionDown(MimAction.Jump, this.hero);
                // Because && binds tighter than ||, the coin flip (Range(0, 2) gives 0 or 1)
                // applies only to a jump; a released attack or a pressed block always triggers an
                // early leap when the hero CanDoStuff.
                if (attackReleased || blockPressed || jumpPressed && UnityEngine.Random.Range(0, 2) == 0) if (this.hero.CanDoStuff()) 
                {
                    this.CancelInvoke();
                    // Replaces the pending leap with one in 0 to 0.25 s, scaled by attackSpeed.
                    Invoke("LeapTowardsHero", UnityEngine.Random.Range(0f, 0.25f) * this.attackSpeed);
                }
            }
        }
    }
    
    public virtual void OnBecameInvisible()
    {
        // An enemy with a cutscene controller assigned, or one marked for the finale, keeps its
        // state when it leaves the screen.
        if (!this.cutsceneController && !this.monster.isForFinale) 
        {
            // Full heal, back to patrolling, pending leaps dropped and arms back to idle, so the
            // next encounter starts fresh.
            this.monster.health = this.monster.maxHealth;
            this.monster.UpdateSpriteForBlood();
            ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
            ((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;
            this.CancelInvoke();
            this.isAngry = false;
            this.leftArm.InitIdle();
            this.rightArm.InitIdle();
        }
    }
    
    /// <summary>
    /// Switches both blades back on for this leap, launches the body at the hero and schedules the
    /// next leap, so the loop runs until something calls CancelInvoke.
    /// </summary>
    public virtual void LeapTowardsHero()
    {
        this.leftBlade.enabled = true;
        this.rightBlade.enabled = true;
        // The flight time is already scaled by attackSpeed, so it is scaled again in the
        // reschedule below: with 0.5, a 0.6 roll becomes 0.3, and with a 0.6 pause the next leap
        // comes after (0.3 + 0.6) * 0.5 = 0.45 s.
        float delay = UnityEngine.Random.Range(0.55f, 0.8f) * this.attackSpeed;
        // When icicles are active the leap aims only halfway to the hero.
        Vector3 end = (!((Monster)this.GetComponent(typeof(Monster))).iciclesAreActive) ? this.hero.transform.position : (this.transform.position + this.hero.transform.position) * 0.5f;
        // The launch velocity is computed from the start point, the aim point and the scaled
        // flight time.
        Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity(this.transform.position, end, delay);
        this.CancelInvoke();
        this.GetComponent<Rigidbody2D>().velocity = desiredVelocity;
        this.jumpSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        this.hero.ui.vm.PlaySoundEffect(this.jumpSound);
        // Each leap emits 35 sparks.
        this.jumpSparks.Emit(35);
        Invoke("LeapTowardsHero", (delay + UnityEngine.Random.Range(0.5f, 0.75f)) * this.attackSpeed);
    }
    
    public virtual void PlayCatchingBreathSound()
    {
        this.catchingBreathSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        this.catchingBreathSound.enabled = true;
        this.hero.ui.vm.PlaySoundEffect(this.catchingBreathSound);
    }
    
    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        // Any collision while angry, with floor, wall or hero, plays the breathing sound.
        if (this.isAngry) this.PlayCatchingBreathSound();
    }

    public virtual void Main()
    {
    }
}
