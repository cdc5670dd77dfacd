/*
 * Checks melee combat by driving the game through Game.Start and Game.Frames: spiked-club hits,
 * crits, wall deflection, blood sprites by health, elite rolls, and the coins and health a kill
 * gives. Helpers spawn a monster from the first monster prefab beside the hero, gather a component
 * type from active objects only, and equip a new club through the inventory. Most tests end by
 * asserting Game.Errors is empty, so an error logged during the frames fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AttackTests
{
	/// <summary>
	/// Spawns the first monster prefab three units to the hero's right and initialises it for that
	/// hero; canBeElite goes straight to InitMonster, and the elite test depends on it.
	/// </summary>
	static Monster Bat(Hero hero, bool canBeElite = false)
	{
		LevelCreator lc = LevelCreator.GetLevelCreator();
		Monster bat = ((GameObject)Object.Instantiate(lc.monsterPrefabs[0], hero.transform.position + new Vector3(3, 0, 0), Quaternion.identity)).GetComponent<Monster>();
		Monster.InitMonster(bat, hero, canBeElite);
		return bat;
	}

	static T[] Live<T>() where T : Component
	{
		// Filters to objects active in the hierarchy before GetComponent, so deactivated pickups
		// are not counted; the last Where uses Unity's bool conversion to drop objects without the
		// component.
		return EngineHost.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c).ToArray();
	}

	static Coin[] Coins()
	{
		return Live<Coin>();
	}

	static Sprite NewSprite()
	{
		return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
	}

	internal static SpikedClub EquipClub(Hero hero)
	{
		SpikedClub club = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.spikedClub)).GetComponent<SpikedClub>();
		// Equip is given what AddItemToInventory returns, so the club is equipped as the inventory
		// entry it became.
		hero.inventory.Equip(hero.inventory.AddItemToInventory(club), true);
		return club;
	}

	[Fact]
	public void TheSpikedClubSlaysAMonsterThatDropsCoins()
	{
		// the Spiked Club Challenge starts a new game with the club in hand, as Samuel's menu does
		LevelCreator lc = Game.Start().levelCreator;
		ChallengeManager.Get().currentChallenge.type = ChallengeType.SpikedClubChallenge;
		lc.LoadNewLevel();
		Game.Frames(120);
		Hero hero = Hero.GetHero();
		Assert.IsType<SpikedClub>(hero.inventory.equippedItem);
		lc = LevelCreator.GetLevelCreator();
		// Puts the hero just below the first room's first spawn point, scaled into world units by
		// lc.scale.
		hero.transform.position = lc.roomsCreated[0].passages[0].heroSpawnVector * lc.scale - new Vector2(0, 0.25f);
		Game.Frames(20, KeyCode.D);
		Game.Frames(70);
		Monster bat = lc.currentLevelContainer.GetComponentsInChildren<Monster>().First();
		string slain = CombatLog.FormatStringWithColorTag(bat.name) + " has been slain.";	// a Bat or a Leaper
		hero.transform.position = bat.transform.position - new Vector3(1, 0, 0);
		// Swings at most ten times and stops once bat converts to false, which happens when the
		// monster is destroyed; each swing holds J for three frames and then waits thirty.
		for (int i = 0; i < 10 && bat; i++)
		{
			Game.Frames(3, KeyCode.J);
			Game.Frames(30);
		}
		Assert.Contains(slain, Game.LogLines(hero));
		Assert.Equal(1, hero.stats.enemiesSlain);
		Assert.True(Coins().Length > 0 || hero.coins > 0); // dropped, or already picked up beside the bat
		// ChallengeManager.Get returns shared state, so the challenge is set back to None for the
		// tests that follow.
		ChallengeManager.Get().currentChallenge.type = ChallengeType.None;
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ACritDoublesTheClubsDamageAndDropsATenthOfTheCoins()
	{
		Hero hero = Game.Start();
		SpikedClub club = EquipClub(hero);
		// With the gear bonuses at zero the hit is exactly hero plus club damage, and critChance
		// 100 forces the crit; if hero damage were 1 and club damage 3, the bat would fall from
		// 100 to 92.
		hero.passives.gear_baseDamage = hero.passives.gear_spikedClubDamage = hero.passives.gear_meleeDamage = 0;
		hero.passives.critChance = 100;
		Monster bat = Bat(hero);
		bat.maxHealth = bat.health = 100;
		// Moved to 1.5 units so the swing below lands, as the health assert requires.
		bat.transform.position = hero.transform.position + new Vector3(1.5f, 0, 0);
		Game.Frames(3, KeyCode.J);
		Game.Frames(2);
		Assert.Equal(100 - 2 * (hero.baseDamage + club.baseDamage), bat.health);
		Assert.Single(Coins());

		// ceil((1..10 + 95) / 10) coins: ten or eleven, paid as a 10 and at most one 1
		hero.passives.extraCoins = 95;
		bat.DealDamage(1, DamageImpactType.Melee, null, true, hero);
		Assert.Contains(10, Coins().Select(c => c.value));
		// The crit left one coin; for a roll of 7, (7 + 95) / 10 = 10.2 rounds up to 11 and adds a
		// 10 and a 1, three coins in all; a roll of 5 gives exactly 10 and two coins.
		Assert.InRange(Coins().Length, 2, 3);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AWallUnderTheClubDeflectsIt()
	{
		Hero hero = Game.Start();
		EquipClub(hero);
		Object.Instantiate(LevelCreator.GetLevelCreator().wallPrefab, hero.transform.position + new Vector3(2, 0, 0), Quaternion.identity);
		Game.Frames(3, KeyCode.J);
		Game.Frames(2);
		Assert.Equal("Your <color=#dabcb4>Spiked Club</color> deflected off a wall.", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void BloodSpritesFollowTheHealthLeft()
	{
		Hero hero = Game.Start();
		Monster bat = Bat(hero);
		Sprite[] blood = { NewSprite(), NewSprite(), NewSprite(), NewSprite() };
		bat.sprite_blood0 = blood[0];
		bat.sprite_blood1 = blood[1];
		bat.sprite_blood2 = blood[2];
		bat.sprite_blood3 = blood[3];
		bat.headBloodSprite = NewSprite();
		bat.maxHealth = 3;
		// Max health 3: health 3 shows blood0, 2 blood1, 1 blood2 and 0 blood3, and at -1 Min
		// clamps the index 4 back to blood3.
		for (int health = 3; health >= -1; health--)
		{
			bat.health = health;
			bat.UpdateSpriteForBlood();
			Assert.Same(blood[System.Math.Min(3, 3 - health)], bat.spriteRenderer.sprite);
		}
		Assert.Same(bat.headBloodSprite, bat.headRenderer.sprite);
	}

	[Fact]
	public void ElitesComeOnlyAfterThreeRoomsOrWhenForcedAndNeverAsZaeries()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// With elites allowed but no rooms cleared, twenty rolls must all come out normal.
		for (int i = 0; i < 20; i++)
			Assert.False(Bat(hero, true).isElite);
		hero.ui.devConsole.forceElites = true;
		Monster elite = Bat(hero, false);
		// Forcing elites makes even a canBeElite=false spawn elite, with 30 health, 2 damage and
		// its elite health bar shown.
		Assert.Equal(30, elite.maxHealth);
		Assert.Equal(30, elite.health);
		Assert.Equal(2, elite.baseDamage);
		Assert.True(elite.eliteHealthBar.gameObject.activeSelf);
		Monster zaerie = ((GameObject)Object.Instantiate(lc.zaeriePrefab)).GetComponent<Monster>();
		Monster.InitMonster(zaerie, hero, true);
		Assert.False(zaerie.isElite);

		hero.ui.devConsole.forceElites = false;
		lc.roomsClearedInPreviousGame = 3;
		// After three rooms cleared in a previous game, at least one of a hundred allowed rolls
		// must be elite.
		Assert.Contains(Enumerable.Range(0, 100).Select(i => Bat(hero, true)), m => m.isElite);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ASlainMonsterPaysCoinsInTensAndOnesAndHealsInjuredHeroesOnKill()
	{
		Hero hero = Game.Start();
		// With gear coins at 0, totals of 26 to 35 mean a roll of 1 to 10 plus 25, paid in tens
		// and ones; 33, for example, is three 10s and three 1s.
		hero.passives.extraCoins = 25;
		hero.passives.gear_extraCoins = 0;
		hero.passives.healthOnKill = 5;
		hero.passives.gear_healthOnKill = 0;
		hero.health = hero.maxHealth;
		Bat(hero).Slay(DamageImpactType.Melee);
		int[] values = Coins().Select(c => c.value).ToArray();
		Assert.InRange(values.Sum(), 26, 35);
		Assert.InRange(values.Count(v => v == 10), 2, 3);
		Assert.InRange(values.Count(v => v == 1), 0, 9);
		// healthOnKill does not raise a hero already at maxHealth.
		Assert.Equal(hero.maxHealth, hero.health);

		hero.health = 50;
		Bat(hero).Slay(DamageImpactType.Melee);
		// 50 plus healthOnKill 5; the hero at 0 gains nothing on the next kill.
		Assert.Equal(55, hero.health);
		hero.health = 0;
		Bat(hero).Slay(DamageImpactType.Melee);
		Assert.Equal(0, hero.health);

		// the 100-health challenge: no health on kill, no hearts and no health globes, however likely
		hero.health = 50;
		hero.passives.extraHealthDropChance = 100;
		// Counts the hearts and globes already live, so only new drops show in the comparison.
		int drops = Live<Heart>().Length + Live<HealthGlobe>().Length;
		ChallengeManager.Get().currentChallenge.type = ChallengeType.OneHundredHealthChallenge;
		for (int i = 0; i < 5; i++)
			Bat(hero).Slay(DamageImpactType.Melee);
		Assert.Equal(50, hero.health);
		Assert.Equal(drops, Live<Heart>().Length + Live<HealthGlobe>().Length);
		ChallengeManager.Get().currentChallenge.type = ChallengeType.None;
		Bat(hero).Slay(DamageImpactType.Melee);
		// With the challenge cleared and extraHealthDropChance 100, one more kill adds exactly one
		// heart or globe.
		Assert.Equal(drops + 1, Live<Heart>().Length + Live<HealthGlobe>().Length);
		Assert.Empty(Game.Errors);
	}
}
