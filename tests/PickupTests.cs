/*
 * Each test starts a game with Game.Start, places or triggers a pickup at the hero, steps frames
 * with Game.Frames, then checks the hero's counters, the pickup's active state and the combat log
 * read through Game.LogLines. Pickups come from the hero's PoolManager, so a collected one is
 * deactivated rather than destroyed, and the next request can hand the same object back. Keys and
 * potions are checked as destroyed through UnityEngine.Object's boolean conversion. Every test
 * ends by asserting Game.Errors is empty, so any error logged along the way fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
	/// <summary>
	/// Spawns the first monster prefab at the given point and initialises it against the hero.
	/// </summary>
	static Monster Bat(Hero hero, Vector3 at)
	{
		LevelCreator lc = LevelCreator.GetLevelCreator();
		Monster bat = ((GameObject)Object.Instantiate(lc.monsterPrefabs[0], at, Quaternion.identity)).GetComponent<Monster>();
		Monster.InitMonster(bat, hero, false);
		return bat;
	}

	[Fact]
	public void ASlainMonstersCoinsAndSoulReachTheHero()
	{
		Hero hero = Game.Start();
		int coins = hero.coins;
		// The monster dies on the hero's own spot, and 120 frames give its drops time to be
		// collected.
		Bat(hero, hero.transform.position).Slay(DamageImpactType.Melee);
		Game.Frames(120);
		Assert.True(hero.coins > coins);
		Assert.Equal(1, hero.souls);
		Assert.Contains("You collected a <color=#8aeffe>Soul</color>.", Game.LogLines(hero));
		// StartsWith with the computed difference matches both "Coin" and "Coins", whatever amount
		// dropped.
		Assert.Contains(Game.LogLines(hero), l => l.StartsWith("You picked up <color=#ffef58>" + (hero.coins - coins) + " Coin"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AHeartAndAHealthGlobeHealAnInjuredHeroUpToMaxHealth()
	{
		Hero hero = Game.Start();
		// Fifteen below max: the heart's 10 leaves maxHealth - 5, and the globe's 5 then reaches
		// max exactly.
		hero.health = hero.maxHealth - 15;
		Heart heart = hero.ui.poolManager.PutHeartAtPosition(hero.transform.position);
		Game.Frames(2);
		Assert.False(heart.gameObject.activeSelf);
		Assert.Equal(hero.maxHealth - 5, hero.health);
		Assert.Equal("The <color=#de4d50>Heart</color> let you recover <color=#24ec2e>10 health</color>.", Game.LogLines(hero).Last());
		hero.ui.poolManager.PutHealthGlobeAtPosition(hero.transform.position);
		Game.Frames(2);
		Assert.Equal(hero.maxHealth, hero.health);
		Assert.Equal("The <color=#e23d3d>Health Globe</color> let you recover <color=#24ec2e>5 health</color>.", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void CoinsGoToLivingHeroesOnceAndKeysCountUp()
	{
		Hero hero = Game.Start();
		PoolManager pool = hero.ui.poolManager;
		int coins = hero.coins;
		// The coin is placed 20 units to the right so the hero's collider does not touch it, and
		// the trigger is driven by hand instead.
		Coin coin = pool.PutCoinAtPosition(hero.transform.position + new Vector3(20, 0, 0), 10);
		CoinTriggerHandler trigger = coin.GetComponentInChildren<CoinTriggerHandler>();
		// The trigger is entered twice but must pay once: coins rise by 10, not 20.
		trigger.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		trigger.OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(coins + 10, hero.coins);
		Assert.False(coin.gameObject.activeSelf);
		Coin one = pool.PutCoinAtPosition(hero.transform.position + new Vector3(20, 0, 0), 1);
		// The deactivated coin is the object the pool hands out again.
		Assert.Same(coin, one);
		one.GetComponentInChildren<CoinTriggerHandler>().OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		// The last log line shows the combined total, 10 + 1 = 11.
		Assert.Equal("You picked up <color=#ffef58>11 Coins</color>.", Game.LogLines(hero).Last());
		hero.isAlive = false;
		coin = pool.PutCoinAtPosition(hero.transform.position + new Vector3(20, 0, 0), 1);
		// A dead hero's touch leaves the total at coins + 11.
		coin.GetComponentInChildren<CoinTriggerHandler>().OnTriggerEnter2D(hero.GetComponent<Collider2D>());
		Assert.Equal(coins + 11, hero.coins);
		// The hero is made alive again so the key pickups below count.
		hero.isAlive = true;

		// a room's coin wall pushes coins back in and ignores anything else that touches it
		coin = pool.PutCoinAtPosition(hero.transform.position + new Vector3(20, 0, 0), 1);
		InvisibleCoinWall wall = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.invisibleCoinWall)).GetComponent<InvisibleCoinWall>();
		wall.sideOfRoom = "right";
		// With sideOfRoom "right", the push must give the coin a negative x velocity.
		wall.PushCoin(coin.GetComponentInChildren<CoinTriggerHandler>().GetComponent<Collider2D>());
		Assert.True(coin.GetComponent<Rigidbody2D>().velocity.x < 0);
		// A key's trigger is pushed too; this must log no error, which is checked at the end.
		wall.PushCoin(Object.Instantiate(hero.ui.prefabMaster.smallKey).transform.Find("trigger").GetComponent<Collider2D>());

		for (int i = 0; i < 2; i++)
		{
			SmallKey key = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.smallKey, hero.transform.position, Quaternion.identity)).GetComponent<SmallKey>();
			key.Init(hero);
			Game.Frames(2);
			// Each collected key is destroyed, so its Unity null test is false.
			Assert.False(key);
		}
		Assert.Equal(2, hero.smallKeys);
		// Both key pickups merge into one log line that counts 2.
		Assert.Equal("You picked up 2 <color=#f0e34e>Keys</color>.", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheLastSoulLevelsUpALivingHeroOnly()
	{
		Hero hero = Game.Start();
		int maxSouls = hero.maxSouls;
		hero.souls = maxSouls - 1;
		// The dead hero goes first: the soul is used up and goes inactive, but souls stay at
		// maxSouls - 1.
		hero.isAlive = false;
		Soul soul = hero.ui.poolManager.PutSoulAtPosition(hero.transform.position, hero);
		Game.Frames(2);
		Assert.False(soul.gameObject.activeSelf);
		Assert.Equal(maxSouls - 1, hero.souls);
		hero.isAlive = true;
		hero.health = 10;
		// The soul is placed two units away, so it has to reach the hero within the 120 frames.
		hero.ui.poolManager.PutSoulAtPosition(hero.transform.position + new Vector3(2, 0, 0), hero);
		Game.Frames(120);
		// The last soul empties the counter, raises maxSouls by Hero.maxSoulsIncrement, heals to
		// full and adds one soul group.
		Assert.Equal(0, hero.souls);
		Assert.Equal(maxSouls + Hero.maxSoulsIncrement, hero.maxSouls);
		Assert.Equal(hero.maxHealth, hero.health);
		Assert.Single(hero.soulGroups);
		// The room number after those created, roomsCreated.Count + 1, is queued for an enemy stat
		// level-up.
		Assert.Contains(hero.levelCreator.roomsCreated.Count + 1, hero.levelCreator.roomNumbersToLevelUpEnemyStats);
		Assert.Contains("You have earned enough souls to level up!  Find a demon statue to activate.", Game.LogLines(hero));

		// the 100-health challenge: a level-up heals nothing
		ChallengeManager.Get().currentChallenge.type = ChallengeType.OneHundredHealthChallenge;
		hero.souls = hero.maxSouls - 1;
		hero.health = 10;
		hero.ui.poolManager.PutSoulAtPosition(hero.transform.position, hero);
		Game.Frames(2);
		Assert.Equal(2, hero.soulGroups.Count);
		Assert.Equal(10, hero.health);
		// ChallengeManager.Get() is reached statically, so the challenge type is set back to None
		// before the test ends.
		ChallengeManager.Get().currentChallenge.type = ChallengeType.None;
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void APotionHealsAnInjuredHeroUnlessForbiddenAndIsGoneWhenUsedUp()
	{
		Hero hero = Game.Start();
		HealthPotion potion = hero.inventory.items.OfType<HealthPotion>().First();
		// The potion is equipped so that J uses it.
		hero.inventory.Equip(potion.gameObject, false);
		potion.quantity = 2;
		hero.health = hero.maxHealth;
		// At full health, holding J for three frames leaves the quantity at 2.
		Game.Frames(3, KeyCode.J);
		Game.Frames(2);
		Assert.Equal(2, potion.quantity);

		Punishment noPotions = new Punishment { description = Punishments.descriptions[5], isEnabled = true };
		hero.ui.punisher.finalPunishments.TogglePunishment(noPotions);
		hero.health = 10;
		// With the punishment held in noPotions toggled on, J is refused and health stays at 10
		// through 150 frames.
		Game.Frames(3, KeyCode.J);
		Game.Frames(150);
		Assert.Equal(10, hero.health);
		noPotions.isEnabled = false;
		hero.ui.punisher.finalPunishments.TogglePunishment(noPotions);

		Game.Frames(3, KeyCode.J);
		Game.Frames(150);
		// Worked: with maxHealth 100 this is 10 + CeilToInt(50) = 60; an odd maxHealth rounds the
		// half up.
		Assert.Equal(10 + Mathf.CeilToInt(hero.maxHealth * 0.5f), hero.health);
		Assert.Equal(0, potion.quantity);
		Assert.DoesNotContain(potion, hero.inventory.items);
		// The used-up potion leaves the item list and is destroyed.
		Assert.False(potion);
		Assert.Empty(Game.Errors);
	}
}
