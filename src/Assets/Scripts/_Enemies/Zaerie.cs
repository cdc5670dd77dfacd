/*
 * Drives a flying enemy that pushes itself toward the hero's last known position with a random
 * force. It turns physics and its own Update off while off-screen. With several heroes, it
 * retargets the closest living hero it can see, and it keeps the Monster and hand saw pointing at
 * the same hero. After death, it explodes on its next collision or when a timed countdown ends,
 * whichever comes first.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityScript.Lang;

[Serializable]
public class Zaerie : MonoBehaviour
{
	public Monster monster;
	
	public ZaerieHandSaw handSaw;
	
	public float handSawSpinSpeed;
	
	public GameObject rightArm;
	
	[NonSerialized]
	public static string fontColor = "#9198aa";
	
	public GameObject bodyContainer;
	
	public Hero hero;
	
	public float forceSpeed;
	
	public ObjectIsFlipping flip;
	
	public float lastTimeHitHero;
	
	public AudioSource bounceSound;
	
	public ParticleSystem flame;
	
	public AudioSource deathSound;
	
	public GameObject explosionPrefab;
	
	public ParticleSystem healthSmoke;
	
	public bool isDead;
	
	public bool hasMoved;
	
	public Vector3 heroLastKnownPosition;
	
	public bool canSeeHero;
	
	public virtual void Init(Hero newHero)
	{
		// Starting at -2 means the hand saw's 0.85 s hit cooldown never blocks the first hit, even
		// at time 0.
		lastTimeHitHero = -2;
		gameObject.name = "Zaerie";
		forceSpeed = Random.Range(125f, 175f);
		hero = newHero;
		handSaw.hero = hero;
		MonsterStats monsterStats = hero.levelCreator.zaerieStats;
		monster.baseDamage = monsterStats.damage;
		// Health scales with the number of heroes; for example, 40 base health with 2 heroes gives
		// 80.
		monster.maxHealth = monsterStats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		GetComponent<Rigidbody2D>().inertia = 0.07f;
		gameObject.SetActive(true);
	}
	
	public virtual void OnBecameVisible()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		((Zaerie)GetComponent(typeof(Zaerie))).enabled = true;
	}
	
	public virtual void OnBecameInvisible()
	{
		GetComponent<Rigidbody2D>().isKinematic = true;
		((Zaerie)GetComponent(typeof(Zaerie))).enabled = false;
	}
	
	public virtual void Update()
	{
		handSaw.transform.Rotate(new Vector3(0f, 0f, handSawSpinSpeed * Time.deltaTime));
		if (monster.isAlive)
		{
			// Tilts back upright at up to 200 degrees per second after bounces rotate the body.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, 200 * Time.deltaTime);
			if (hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero closestHero = null;
				float closestDistance = default(float);
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Hero))
					{
						current = RuntimeServices.Coerce(current, typeof(Hero));
					}
					Hero candidate = (Hero)current;
					if (candidate.isAlive && candidate.IsInViewFromPosition(transform.position))
					{
						float distance = Vector2.Distance(candidate.transform.position, transform.position);
						UnityRuntimeServices.Update(enumerator, candidate);
						// A closest distance of 0 counts as none picked yet, so the first visible
						// living hero is always taken.
						if (closestDistance == 0f || !(distance >= closestDistance))
						{
							closestHero = candidate;
							UnityRuntimeServices.Update(enumerator, candidate);
							closestDistance = distance;
						}
					}
				}
				if (closestHero && hero != closestHero)
				{
					hero = closestHero;
					monster.hero = hero;
					handSaw.hero = hero;
				}
			}
			bool heroInView = hero.IsInViewFromPosition(transform.position);
			// The arm only aims while no flip is running, or once a flip is at least halfway done.
			if (heroInView && (!flip.enabled || !(flip.ssh.GetPercentage() < 0.5f)))
			{
				rightArm.transform.LookAt(hero.transform.position);
				if (!(base.transform.localScale.x < 0f))
				{
					rightArm.transform.localEulerAngles = new Vector3(0, 0, (rightArm.transform.localEulerAngles.x - rightArm.transform.localEulerAngles.y) * -1);
				}
				else
				{
					rightArm.transform.localEulerAngles = new Vector3(0, 0, rightArm.transform.localEulerAngles.y - rightArm.transform.localEulerAngles.x + 180);
				}
			}
			float force = forceSpeed;
			if (((Creature)GetComponent(typeof(Creature))).iciclesAreActive)
			{
				force *= 0.5f;
			}
			if (heroInView)
			{
				heroLastKnownPosition = hero.transform.position;
				if (!canSeeHero)
				{
					canSeeHero = true;
					monster.Exclaim();
				}
			}
			else if (!hasMoved)
			{
				// If the hero was never in view, a single random point within ±1 on each axis
				// becomes the target, so the enemy drifts slightly instead of idling.
				hasMoved = true;
				heroLastKnownPosition = transform.position + (Vector3)new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			}
			if (!heroInView && canSeeHero)
			{
				canSeeHero = false;
			}
			// The push is scaled by frame time and halved while icicles are active.
			GetComponent<Rigidbody2D>().AddForce((heroLastKnownPosition - transform.position).normalized * force * Time.deltaTime);
		}
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		if (monster.isAlive)
		{
			if (((SpriteRenderer)bodyContainer.GetComponent(typeof(SpriteRenderer))).isVisible)
			{
				if (!hero)
				{
					hero = Hero.GetHero();
				}
				hero.ui.vm.PlaySoundEffect(bounceSound);
			}
		}
		else
		{
			// A dead enemy explodes on any collision; Explode's isDead flag keeps this to once.
			Explode();
		}
	}
	
	public virtual void BeginExplosionCountdown()
	{
		Invoke("Explode", Random.Range(3f, 5f));
	}
	
	public virtual void Explode()
	{
		if (!isDead)
		{
			isDead = true;
			// Cancels the pending BeginExplosionCountdown call so a collision-triggered explosion
			// isn't followed by a second one.
			CancelInvoke();
			Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, 1f, 5382912);
			PrefabMaster.PushRigidbodiesFromExplosion(hits, gameObject, monster.baseDamage, hero, false);
			monster.Slay(DamageImpactType.Explosion);
		}
	}
	
	public virtual void Main()
	{
	}
}
