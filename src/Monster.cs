/*
 * Sets up, damages and kills an enemy built on Creature. The static InitMonster runs one subtype's
 * Init, registers the monster with the level, may promote it to elite, and ends with Init, which
 * marks it alive and sets its hero. DealDamage lowers health, plays hit feedback, and on the first
 * drop to zero or below either starts a Zaerie's delayed death or calls Slay. Slay hands out
 * coins, a heart or health globe, stored loot, gibs and souls at the monster's position, then
 * destroys the monster. health, isAlive, hero and the loots list are the state these steps share.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class Monster : Creature
{
	public GameObject bloodSplashPrefab;
	public GameObject bloodExplosionPrefab;
	public AudioClip deathSound;
	public GameObject heartPrefab;
	public MonsterType monsterType;
	public int level;
	public GameObject gibs;
	public GameObject spawnedGibContainer;
	public SpriteRenderer spriteRenderer;
	public Sprite sprite_blood0;
	public Sprite sprite_blood1;
	public Sprite sprite_blood2;
	public Sprite sprite_blood3;
	public SpriteRenderer headRenderer;
	public Sprite headSprite;
	public Sprite headBloodSprite;
	public GameObject lastDamageDealer;
	public AudioSource hitAudioSource;
	public GameObject monsterBodyCheck;
	public GameObject futureFloorCheck;
	public float baseMoveSpeed;
	/// <summary>
	/// Filled by AddLoot; entries stay inactive children of the monster until Slay releases them.
	/// </summary>
	public List<GameObject> loots;
	public AudioSource exclamationSound;
	/// <summary>
	/// Init sets this to -2, so the first Exclaim passes its two-second check, since Time.time is
	/// never below -2 + 2 = 0.
	/// </summary>
	public float timeLastExclaimed;
	public GameObject redArrowPosition;
	/// <summary>
	/// Set only by InitMonster; Slay reads it to enlarge the gib head.
	/// </summary>
	public bool isElite;
	public SpriteRenderer eliteGlow;
	public GameObject neck;
	public CreatureHealthBar eliteHealthBar;
	/// <summary>
	/// When set, Slay unlocks this chest and plays its release effects.
	/// </summary>
	public TreasureChest eliteChest;
	public bool isForFinale;

	/// <summary>
	/// The list is created here so AddLoot and Slay's Count check always have one to use.
	/// </summary>
	public Monster()
	{
		loots = new List<GameObject>();
	}

	/// <summary>
	/// The subtype Init runs first, then elite promotion, then the dev-console health boost, and
	/// the monster's own Init runs last so its health check sees the final health.
	/// </summary>
	public static void InitMonster(Monster monster, Hero hero, bool canBeElite)
	{
		// Of the listed subtypes, only the first one found in this order gets its Init call.
		var typedMonster = new
		{
			Archer = monster.gameObject.GetComponent<Archer>(),
			Conductor = monster.gameObject.GetComponent<Conductor>(),
			FireMage = monster.gameObject.GetComponent<FireMage>(),
			Leaper = monster.gameObject.GetComponent<Leaper>(),
			Ogre = monster.gameObject.GetComponent<Ogre>(),
			Zaerie = monster.gameObject.GetComponent<Zaerie>(),
			FlailKnight = monster.gameObject.GetComponent<FlailKnight>()
		};

		if (typedMonster.Archer)
			typedMonster.Archer.Init(hero);
		else if (typedMonster.Conductor)
			typedMonster.Conductor.Init(hero);
		else if (typedMonster.FireMage)
			typedMonster.FireMage.Init(hero);
		else if (typedMonster.Leaper)
			typedMonster.Leaper.Init(hero);
		else if (typedMonster.Ogre)
			typedMonster.Ogre.Init(hero);
		else if (typedMonster.Zaerie)
			typedMonster.Zaerie.Init(hero);
		else if (typedMonster.FlailKnight)
			typedMonster.FlailKnight.Init(hero);

		hero.levelCreator.AddToCurrentLevel(monster.gameObject);
		// forceElite skips the room count and the random roll, but not the Boss and Zaerie
		// exclusion below.
		var forceElite = hero.ui.devConsole.forceElites || monster.isForFinale || ChallengeManager.Get().currentChallenge.type == ChallengeType.EliteChallenge;
		if (canBeElite || forceElite)
		{
			// Counts rooms from this run plus rooms cleared in a previous game; for example, 1 + 2
			// = 3 qualifies.
			if (hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame >= 3 || forceElite)
			{
				// A float roll in [0, 1] against 0.1 gives about a one-in-ten chance.
				if (UnityEngine.Random.Range(0, 1.0f) <= 0.1f || forceElite)
				{
					if (!monster.GetComponent<Boss>() && !typedMonster.Zaerie)
					{
						monster.isElite = true;
						if (monster.neck)
						{
							monster.neck.transform.localScale = monster.neck.transform.localScale * 1.5f;
						}

						if (monster.eliteGlow)
						{
							monster.eliteGlow.gameObject.SetActive(true);
						}

						// For example, a monster with 30 max health becomes 300 and is healed to
						// 300. eliteHealthBar, redArrowPosition and floatingTextSpawnPoint are
						// used without checks, so any monster that can become elite needs them
						// set.
						monster.baseDamage = monster.baseDamage * 2;
						monster.maxHealth = monster.maxHealth * 10;
						monster.health = monster.maxHealth;
						monster.eliteHealthBar.gameObject.SetActive(true);
						// Vector3 is a struct, so each position is copied, changed and written
						// back; this raises both anchors by 0.43 local units.
						Vector3 redArrowLocalPosition = monster.redArrowPosition.transform.localPosition;
						redArrowLocalPosition.y = monster.redArrowPosition.transform.localPosition.y + 0.43f;
						monster.redArrowPosition.transform.localPosition = redArrowLocalPosition;
						Vector3 floatTextLocalPosition = monster.floatingTextSpawnPoint.transform.localPosition;
						floatTextLocalPosition.y = monster.floatingTextSpawnPoint.transform.localPosition.y + 0.43f;
						monster.floatingTextSpawnPoint.transform.localPosition = floatTextLocalPosition;
					}
				}
			}
		}

		// This stacks with elite promotion: an elite with 30 base max health ends at 3000.
		if (hero.ui.devConsole.tankyMonsters)
		{
			monster.maxHealth = monster.maxHealth * 10;
			monster.health = monster.maxHealth;
		}

		monster.Init(hero);
	}

	/// <summary>
	/// The gib container is made at spawn and parented to the monster so it moves with it. Slay
	/// later reparents it and activates it.
	/// </summary>
	public override void Start()
	{
		if (gibs)
		{
			spawnedGibContainer = (GameObject)Instantiate(gibs, transform.position, Quaternion.identity);
			spawnedGibContainer.transform.parent = transform;
		}
	}

	/// <summary>
	/// Both timers start at -2, so time-window checks such as Exclaim's do not block right after
	/// spawn.
	/// </summary>
	public override void Init(Hero newHero)
	{
		timeLastExclaimed = -2;
		timeLastHitByFire = -2;
		// isAlive is only ever set to true here; with zero health it keeps its earlier value.
		if (health > 0)
		{
			isAlive = true;
		}

		Vector3 localScale = transform.localScale;
		// Range(0, 2) on ints gives 0 or 1, so the monster faces either way at even odds. This
		// also resets the x scale to unit size.
		localScale.x = UnityEngine.Random.Range(0, 2) != 0 ? -1 : 1;
		transform.localScale = localScale;
		hero = newHero;
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A touch from a stealthed hero breaks its stealth. This assumes every object tagged "Hero"
	/// has a Hero component.
	/// </summary>
	public override void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Hero")
		{
			Hero heroScript = (Hero)coll.gameObject.GetComponent(typeof(Hero));
			if (heroScript.isStealthed)
			{
				heroScript.stealthComponent.Unstealth();
			}
		}
	}

	/// <summary>
	/// A call inside the two-second window still records its time, so repeated calls keep the
	/// monster silent. For example, with calls at 10, 11 and 12.5, only the call at 10 shows, and
	/// the next one that shows must come at 14.5 or later.
	/// </summary>
	public override void Exclaim()
	{
		if (Time.time < timeLastExclaimed + 2)
		{
			timeLastExclaimed = Time.time;
			return;
		}

		// The exclamation mark spawns 0.2 above the arrow anchor, is registered with the level and
		// is linked back to this monster.
		Vector3 exclamationPosition = redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
		GameObject exclamationPoint = (GameObject)Instantiate(hero.ui.prefabMaster.monsterExclamation, exclamationPosition, Quaternion.identity);
		hero.levelCreator.AddToCurrentLevel(exclamationPoint);
		var monsterExclamationPoint = (MonsterExclamation)exclamationPoint.GetComponent(typeof(MonsterExclamation));
		monsterExclamationPoint.monster = (Monster)gameObject.GetComponent(typeof(Monster));
		exclamationSound.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		hero.ui.vm.PlaySoundEffect(exclamationSound);
		// Zaerie gets no hop; all other monsters get an upward impulse of 125 to 135.
		if (!gameObject.GetComponent<Zaerie>())
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, UnityEngine.Random.Range(125f, 135f)));
		}

		var hexColor = CombatLog.GetHexColorFromString(gameObject.name);
		var combatLog = hero.ui.combatLog;
		string message = "<color=" + hexColor + ">" + gameObject.name + "</color> spotted you!";
		// Only an identical last entry is skipped, so back-to-back sightings by monsters with the
		// same name log one line.
		if (combatLog.GetLastEntry() != message)
		{
			combatLog.AddEntryWithTextures(message, combatLog.GetTextureFromString(gameObject.name, 0), combatLog.monsterExclaimTexture, combatLog.heroTextureLeft);
		}

		timeLastExclaimed = Time.time;
	}

	/// <summary>
	/// Hides the loot and parents it to the monster, so it travels with the monster until Slay
	/// activates it.
	/// </summary>
	public override void AddLoot(GameObject loot)
	{
		loot.SetActive(false);
		loot.transform.parent = transform;
		loots.Add(loot);
	}

	/// <summary>
	/// Objects without a Rigidbody2D are left alone. The sideways base is a value in [-120, 120]
	/// times a factor in [1, 2]; for example, 100 × 1.5 = 150, which a Coin scales to 120, with an
	/// upward force of 150 to 200. Tags not listed get y = 0, so they are only pushed sideways.
	/// </summary>
	public static void MakeLootFly(GameObject lootObject)
	{
		if (lootObject.GetComponent<Rigidbody2D>())
		{
			var x = UnityEngine.Random.Range(-120f, 120f) * UnityEngine.Random.Range(1f, 2);
			float y;

			switch (lootObject.tag)
			{
				case "Gib":
					y = UnityEngine.Random.Range(450f, 550f);
					break;
				case "Coin":
					x *= 0.8f;
					y = UnityEngine.Random.Range(150f, 200f);
					break;
				case "Heart":
					x *= 0.8f;
					y = UnityEngine.Random.Range(125f, 150f);
					break;
				case "SmallKey":
					x *= 2.0f;
					y = UnityEngine.Random.Range(400f, 500f);
					break;
				case "FlailKnightBall":
					x *= 0.8f;
					y = UnityEngine.Random.Range(200f, 250f);
					break;
				case "FlailKnightLink":
					x *= 0.8f;
					y = UnityEngine.Random.Range(200f, 250f);
					break;
				default:
					y = default(float);
					break;
			}

			lootObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(x, y), lootObject.transform.position);
		}
	}

	/// <summary>
	/// Runs only when the renderer and all four blood sprites are set. Exactly full health gives
	/// blood0, a fraction of at least 0.666 gives blood1, and at least 0.333 gives blood2. For
	/// example, 50 of 120 is 0.4167, which gives blood2. 99 of 100 already gives blood1. The head
	/// is switched to its bloody sprite only in the last band and is never switched back here.
	/// </summary>
	public override void UpdateSpriteForBlood()
	{
		if (spriteRenderer && sprite_blood0 && sprite_blood1 && sprite_blood2 && sprite_blood3)
		{
			var healthPercentage = health * 1f / maxHealth;
			Sprite s = null;
			if (health == maxHealth)
			{
				s = sprite_blood0;
			}
			else if (!(healthPercentage < 0.666f))
			{
				s = sprite_blood1;
			}
			else if (!(healthPercentage < 0.333f))
			{
				s = sprite_blood2;
			}
			else
			{
				s = sprite_blood3;
				if (headBloodSprite)
				{
					headRenderer.sprite = headBloodSprite;
				}
			}

			spriteRenderer.sprite = s;
		}
	}

	/// <summary>
	/// Rewards and effects all use transform.position, so they must run before the Destroy at the
	/// end. isAlive is cleared early, before any rewards are made.
	/// </summary>
	public override void Slay(DamageImpactType impactType)
	{
		if (eliteChest != null)
		{
			eliteChest.lockedByElite = false;
			eliteChest.bossParticles.enableEmission = false;
			eliteChest.bossParticlesFinale.Emit(100);
			hero.ui.vm.PlaySoundEffect(eliteChest.unbossedSound);
			eliteChest.unbossedGlow.gameObject.SetActive(true);
		}

		// Snaps the x scale to ±1 and keeps the facing. The gib flipping below reads this sign.
		if (transform.localScale.x >= 0)
		{
			Vector3 localScale = transform.localScale;
			localScale.x = 1;
			transform.localScale = localScale;
		}
		else
		{
			Vector3 localScale = transform.localScale;
			localScale.x = -1;
			transform.localScale = localScale;
		}

		Hero currentHero = null;
		isAlive = false;
		// hero is the hero DealDamage last took from the damage dealer, when one was given.
		hero.stats.enemiesSlain = hero.stats.enemiesSlain + 1;
		var hexColor = CombatLog.GetHexColorFromString(gameObject.name);
		hero.ui.combatLog.AddEntryWithTextures("<color=" + hexColor + ">" + gameObject.name + "</color> has been slain.", hero.ui.combatLog.skullTexture, hero.ui.combatLog.GetTextureFromString(gameObject.name, 0),
			hero.ui.combatLog.skullTexture);
		hero.ui.bloodSplash.transform.position = transform.position;
		hero.ui.bloodSplash.Emit(UnityEngine.Random.Range(45, 56));
		// Every hero in gameInfo.heroes vibrates, not just the killer.
		var vibrationEnumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
		while (vibrationEnumerator.MoveNext())
		{
			var item = vibrationEnumerator.Current;
			if (!(item is Hero))
				item = (Hero)RuntimeServices.Coerce(item, typeof(Hero));
			currentHero = (Hero)(item);
			currentHero.vibrator.AddVibration(0.4f, 0.15f);
			UnityRuntimeServices.Update(vibrationEnumerator, currentHero);
		}

		if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
		{
			// Range(1, 11) on ints gives 1 to 10. The total is split into tens and ones: for
			// example, 7 + 16 = 23 gives two 10-coins and three 1-coins.
			var numberOfOnes = UnityEngine.Random.Range(1, 11) + Coin.GetExtraCoinsFromAllHeroPassives(hero);
			var numberOfTens = 0;
			for (; numberOfOnes >= 10; numberOfOnes -= 10)
			{
				numberOfTens++;
			}

			var index = 0;
			for (; index < numberOfOnes; index++)
			{
				GameObject coinObject = hero.ui.poolManager.PutCoinAtPosition(transform.position, 1).gameObject;
				MakeLootFly(coinObject);
			}

			index = 0;
			for (; index < numberOfTens; index++)
			{
				GameObject coinObject = hero.ui.poolManager.PutCoinAtPosition(transform.position, 10).gameObject;
				MakeLootFly(coinObject);
			}
		}

		// The bonus is summed over all heroes and added to the base 0.333 drop threshold below.
		float extraHeartsPercentage = 0;
		var dropChanceEnumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
		while (dropChanceEnumerator.MoveNext())
		{
			var item = dropChanceEnumerator.Current;
			if (!(item is Hero))
				item = (Hero)RuntimeServices.Coerce(item, typeof(Hero));
			currentHero = (Hero)(item);
			extraHeartsPercentage = extraHeartsPercentage + currentHero.passives.GetExtraHealthDropChance();
			UnityRuntimeServices.Update(dropChanceEnumerator, currentHero);
		}

		// The OneHundredHealthChallenge drops neither. Otherwise a coin toss picks heart or globe,
		// and that item drops with chance 0.333 + bonus; a bonus of 0.1 gives about 43%, and a
		// bonus of 0.667 or more makes the drop certain.
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
		{
			var diceRoll = UnityEngine.Random.Range(0, 2);
			if (diceRoll == 0)
			{
				if (!hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies())
				{
					var randomExtra = UnityEngine.Random.Range(0, 1.0f);

					if (randomExtra <= (0.333f + extraHeartsPercentage))
					{
						var heartObject = hero.ui.poolManager.PutHeartAtPosition(transform.position);
						MakeLootFly(heartObject.gameObject);
					}
				}
			}
			else if (diceRoll == 1)
			{
				if (!hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies())
				{
					var randomExtra = UnityEngine.Random.Range(0, 1.0f);
					if (randomExtra <= (0.333f + extraHeartsPercentage))
					{
						var healthGlobeObject = hero.ui.poolManager.PutHealthGlobeAtPosition(transform.position);
						MakeLootFly(healthGlobeObject.gameObject);
					}
				}
			}
		}

		// On-kill healing runs whether or not anything dropped.
		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		// Entries that are null or already destroyed are skipped. Each remaining entry is
		// registered with the level, a SmallKey gets its Init with the hero, and the entry is then
		// activated and flung.
		if (loots.Count > 0)
		{
			var lootEnumerator = UnityRuntimeServices.GetEnumerator(loots);
			while (lootEnumerator.MoveNext())
			{
				var item = lootEnumerator.Current;
				if (!(item is GameObject))
					item = (GameObject)RuntimeServices.Coerce(item, typeof(GameObject));
				var lootObject = (GameObject)(item);
				if (lootObject)
				{
					hero.levelCreator.AddToCurrentLevel(lootObject);
					UnityRuntimeServices.Update(lootEnumerator, lootObject);
					if (lootObject.tag == "SmallKey")
					{
						((SmallKey)lootObject.GetComponent(typeof(SmallKey))).Init(hero);
						UnityRuntimeServices.Update(lootEnumerator, lootObject);
					}

					lootObject.SetActive(true);
					UnityRuntimeServices.Update(lootEnumerator, lootObject);
					MakeLootFly(lootObject);
					UnityRuntimeServices.Update(lootEnumerator, lootObject);
				}
			}
		}

		// The volume is sfxLevel × 0.1; for example, sfxLevel 5 plays at 0.5.
		if (deathSound)
		{
			AudioSource.PlayClipAtPoint(deathSound, transform.position, hero.ui.vm.sfxLevel * 0.1f);
		}

		switch (monsterType)
		{
			case MonsterType.Conductor:
				hero.ui.conductorGhost.transform.position = transform.position;
				hero.ui.conductorGhost.Emit(30);
				break;
			case MonsterType.Zaerie:
			{
				hero.ui.poolManager.PutZaerieExplosionAtPosition(transform.position);
				hero.ui.prefabMaster.CreateScorchMark(transform.position);
				break;
			}
			// The ball's behaviour is disabled and it is added to the level. It gets a Rigidbody2D
			// with its circle collider off and removes itself once invisible. Each call to
			// MakeLootFly adds its own random impulse, and both the ball and every link get two.
			case MonsterType.FlailKnight:
			{
				FlailKnightBall ball = ((FlailKnight)GetComponent(typeof(FlailKnight))).spinner.ball;
				ball.enabled = false;
				hero.levelCreator.AddToCurrentLevel(ball.gameObject);
				ball.gameObject.layer = 22;
				// Sets x and y to the z scale, making the ball uniform.
				ball.transform.localScale = new Vector3(ball.transform.localScale.z, ball.transform.localScale.z, ball.transform.localScale.z);
				ball.gameObject.AddComponent(typeof(Rigidbody2D));
				ball.GetComponent<Rigidbody2D>().angularDrag = 1.2f;
				ball.GetComponent<Rigidbody2D>().mass = 0.8f;
				((CircleCollider2D)ball.GetComponent(typeof(CircleCollider2D))).enabled = false;
				ball.gameObject.AddComponent(typeof(DestroyWhenInvisible));
				MakeLootFly(ball.gameObject);
				MakeLootFly(ball.gameObject);
				var linkEnumerator = UnityRuntimeServices.GetEnumerator(ball.flailKnight.spinner.links);
				while (linkEnumerator.MoveNext())
				{
					var item = linkEnumerator.Current;
					if (!(item is GameObject))
						item = (GameObject)RuntimeServices.Coerce(item, typeof(GameObject));
					GameObject link = (GameObject)(item);
					link.transform.localScale = new Vector3(2, 2, 1);
					UnityRuntimeServices.Update(linkEnumerator, link);
					hero.levelCreator.AddToCurrentLevel(link);
					UnityRuntimeServices.Update(linkEnumerator, link);
					link.gameObject.layer = 22;
					UnityRuntimeServices.Update(linkEnumerator, link);
					link.AddComponent(typeof(Rigidbody2D));
					UnityRuntimeServices.Update(linkEnumerator, link);
					link.GetComponent<Rigidbody2D>().angularDrag = 1.6f;
					UnityRuntimeServices.Update(linkEnumerator, link);
					link.GetComponent<Rigidbody2D>().mass = 0.6f;
					UnityRuntimeServices.Update(linkEnumerator, link);
					link.AddComponent(typeof(DestroyWhenInvisible));
					UnityRuntimeServices.Update(linkEnumerator, link);
					MakeLootFly(link);
					UnityRuntimeServices.Update(linkEnumerator, link);
					MakeLootFly(link);
					UnityRuntimeServices.Update(linkEnumerator, link);
				}

				break;
			}
		}

		// The container is moved to the monster's parent, so it is not destroyed along with the
		// monster's children at the end.
		if (spawnedGibContainer)
		{
			var gibContainer = (GibContainer)spawnedGibContainer.GetComponent(typeof(GibContainer));
			gibContainer.transform.parent = transform.parent;
			Vector3 localScale = gibContainer.transform.localScale;
			// The container's x scale is made positive, and if the monster faced left, each
			// child's x scale is set to -1 instead.
			localScale.x = Mathf.Abs(gibContainer.transform.localScale.x);
			gibContainer.transform.localScale = localScale;
			Transform child = null;
			if (transform.localScale.x < 0)
			{
				var flippedGibEnumerator = UnityRuntimeServices.GetEnumerator(gibContainer.transform);
				while (flippedGibEnumerator.MoveNext())
				{
					var item = flippedGibEnumerator.Current;
					if (!(item is Transform))
						item = (Transform)RuntimeServices.Coerce(item, typeof(Transform));
					child = (Transform)(item);
					Vector3 childLocalScale = child.localScale;
					childLocalScale.x = -1;
					child.localScale = childLocalScale;
					UnityRuntimeServices.Update(flippedGibEnumerator, child);
				}
			}

			gibContainer.hero = hero;
			// Matches the 1.5 neck enlargement done at elite promotion.
			if (isElite && gibContainer.head != null)
			{
				gibContainer.head.transform.localScale = gibContainer.head.transform.localScale * 1.5f;
			}

			gibContainer.gameObject.SetActive(true);
			// Each gib takes the monster's velocity. Explosions fling it with MakeLootFly; other
			// impacts push it ±80 sideways and 80 to 90 up, with torque equal to the sideways
			// value.
			var gibEnumerator = UnityRuntimeServices.GetEnumerator(gibContainer.transform);
			while (gibEnumerator.MoveNext())
			{
				var item = gibEnumerator.Current;
				if (!(item is Transform))
					item = (Transform)RuntimeServices.Coerce(item, typeof(Transform));
				child = (Transform)(item);
				child.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
				UnityRuntimeServices.Update(gibEnumerator, child);
				if (impactType == DamageImpactType.Explosion)
				{
					MakeLootFly(child.gameObject);
					UnityRuntimeServices.Update(gibEnumerator, child);
				}
				else
				{
					var randomForce = UnityEngine.Random.Range(-80f, 80f);
					child.GetComponent<Rigidbody2D>().AddForce(new Vector2(randomForce, UnityEngine.Random.Range(80f, 90f)));
					UnityRuntimeServices.Update(gibEnumerator, child);
					child.GetComponent<Rigidbody2D>().AddTorque(randomForce);
					UnityRuntimeServices.Update(gibEnumerator, child);
				}

				// Gibs with an "OnFire" child are ignited and tinted charred while the monster is
				// burning.
				if (onFire)
				{
					Transform onFireChild = child.transform.Find("OnFire");
					UnityRuntimeServices.Update(gibEnumerator, child);
					if (onFireChild)
					{
						((GibOnFire)onFireChild.GetComponent(typeof(GibOnFire))).Engulf();
						((SpriteRenderer)child.GetComponent(typeof(SpriteRenderer))).color = GibOnFire.charredColor;
						UnityRuntimeServices.Update(gibEnumerator, child);
					}
				}
			}
		}

		// Each hero gets 1 + extraSouls + gear_extraSouls souls; for example, 1 + 1 + 1 = 3. The
		// first spawns at the exact position and the rest are offset by up to 0.5 on each axis.
		var soulEnumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
		while (soulEnumerator.MoveNext())
		{
			var item = soulEnumerator.Current;
			if (!(item is Hero))
				item = (Hero)RuntimeServices.Coerce(item, typeof(Hero));
			currentHero = (Hero)(item);
			var soulsAvailable = 1 + currentHero.passives.extraSouls + currentHero.passives.gear_extraSouls;
			var soulIndex = 0;
			for (; soulIndex < soulsAvailable; soulIndex++)
			{
				if (soulIndex == 0)
				{
					currentHero.ui.poolManager.PutSoulAtPosition(transform.position, currentHero);
					UnityRuntimeServices.Update(soulEnumerator, currentHero);
				}
				else
				{
					currentHero.ui.poolManager.PutSoulAtPosition(transform.position + (Vector3)new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)), currentHero);
					UnityRuntimeServices.Update(soulEnumerator, currentHero);
				}
			}
		}

		// The fire effect is added to the level, its emission is stopped, and then its own destroy
		// is invoked.
		if (onFire)
		{
			hero.levelCreator.AddToCurrentLevel(onFire.gameObject);
			onFire.ps.enableEmission = false;
			onFire.InvokeDestroy();
		}

		FloatingText.CreateFloatingText(transform.position, gameObject.name + " slain!", Color.white, FloatingText.EnemySlainFontSize, hero);
		ShatterIcicles();
		Destroy(gameObject);
	}

	/// <summary>
	/// Health is subtracted even when the monster is already dead; death handling runs only while
	/// isAlive is true.
	/// </summary>
	public override void DealDamage(int amount, DamageImpactType impactType, GameObject damageDealer, bool isCrit, Hero dealtByHero)
	{
		// A null dealtByHero keeps the current hero; otherwise rewards, sounds and logs use the
		// dealer's hero.
		if (dealtByHero)
		{
			hero = dealtByHero;
		}

		lastDamageDealer = damageDealer;
		health -= amount;
		if (isCrit)
		{
			hero.ui.soundHelper.critSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.critSound);
			if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies())
			{
				// A crit drops a tenth of the slay coins, rounded up: 23 × 0.1 = 2.3 gives three
				// 1-coins. A 10-coin only comes when the total is above 90.
				var numberOfOnes = Mathf.CeilToInt((UnityEngine.Random.Range(1, 11) + Coin.GetExtraCoinsFromAllHeroPassives(hero)) * 0.1f);
				var numberOfTens = 0;
				for (; numberOfOnes >= 10; numberOfOnes -= 10)
				{
					numberOfTens++;
				}

				var index = 0;
				for (; index < numberOfOnes; index++)
				{
					GameObject coinObject = hero.ui.poolManager.PutCoinAtPosition(transform.position, 1).gameObject;
					MakeLootFly(coinObject);
				}

				index = 0;
				for (; index < numberOfTens; index++)
				{
					GameObject coinObject = hero.ui.poolManager.PutCoinAtPosition(transform.position, 10).gameObject;
					MakeLootFly(coinObject);
				}
			}
		}

		// A hit Zaerie has its velocity reversed and doubled.
		if (monsterType == MonsterType.Zaerie)
		{
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * (-2);
		}

		hero.ui.EmitBloodSplashAtPosition(transform.position);
		// A crit adds a second blood splash.
		if (isCrit)
		{
			hero.ui.EmitBloodSplashAtPosition(transform.position);
		}

		UpdateSpriteForBlood();
		if (GetComponent<MonsterIsFlinching2>())
		{
			((MonsterIsFlinching2)GetComponent(typeof(MonsterIsFlinching2))).Flinch();
		}

		// The hit source is used when set. Otherwise Bat, Slime and Archer have their own sounds,
		// and other types play none.
		if (hitAudioSource)
		{
			hitAudioSource.enabled = true;
			hitAudioSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			hero.ui.vm.PlaySoundEffect(hitAudioSource);
		}
		else
		{
			switch (monsterType)
			{
				case MonsterType.Bat:
					AudioSource.PlayClipAtPoint(((Bat)gameObject.GetComponent(typeof(Bat))).squeal, transform.position);
					break;
				case MonsterType.Slime:
					AudioSource.PlayClipAtPoint(((Slime)gameObject.GetComponent(typeof(Slime))).deathSound, transform.position);
					break;
				case MonsterType.Archer:
					var archer = (Archer)gameObject.GetComponent(typeof(Archer));
					archer.takingDamageAudioSource.enabled = true;
					archer.takingDamageAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1f);
					hero.ui.vm.PlaySoundEffect(archer.takingDamageAudioSource);
					break;
			}
		}

		hero.ui.prefabMaster.CreateBloodSplat(transform.position);
		var conductor = (Conductor)GetComponent(typeof(Conductor));
		if (conductor)
		{
			if (impactType == DamageImpactType.Melee || impactType == DamageImpactType.Ranged)
			{
				conductor.sparksHit.Emit(18);
			}
		}

		// The smoke rate scales with the health fraction: 30 at full health, 12 at 40 of 100.
		if (monsterType == MonsterType.Zaerie)
		{
			((Zaerie)GetComponent(typeof(Zaerie))).healthSmoke.emissionRate = Mathf.RoundToInt(30 * (health * 1f / maxHealth));
		}

		if (isAlive)
		{
			if (health <= 0)
			{
				// A Zaerie does not call Slay right away. It is marked dead, falls under gravity
				// with its flame off and its facing turned off, is pushed up and spun depending on
				// its facing, and then starts its explosion countdown.
				if (monsterType == MonsterType.Zaerie)
				{
					isAlive = false;
					GetComponent<Rigidbody2D>().gravityScale = 1;
					((Zaerie)GetComponent(typeof(Zaerie))).flame.enableEmission = false;
					hero.ui.vm.PlaySoundEffect(((Zaerie)GetComponent(typeof(Zaerie))).deathSound);
					((MonsterAlwaysFacesHero)GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;
					GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0, 100), transform.position);
					GetComponent<Rigidbody2D>().AddTorque(transform.localScale.x < 0 ? UnityEngine.Random.Range(90f, 180f) : UnityEngine.Random.Range(-90f, -180f));
					((Zaerie)GetComponent(typeof(Zaerie))).BeginExplosionCountdown();
				}
				else
				{
					Slay(impactType);
				}
			}
			else
			{
				// A monster that survives the hit flashes its sprites when it has a
				// SpriteHitFlasher.
				var spriteHitFlasher = (SpriteHitFlasher)GetComponent(typeof(SpriteHitFlasher));
				if (spriteHitFlasher)
				{
					spriteHitFlasher.FlashSprites();
				}
			}
		}
	}
}
