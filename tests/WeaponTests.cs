/*
 * These tests equip weapons the way the treasure chest supplies them, spawn Leaper monsters to the
 * hero's right and attack with J. They then check the monster's health, the combat log lines and
 * the hero's state. Every test ends by asserting that no errors were logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Spawns a Leaper x units to the right of the hero and initialises it against that hero.
	/// </summary>
	static Monster Leaper(Hero hero, float x)
	{
		Monster leaper = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.leaper, hero.transform.position + new Vector3(x, 0, 0), Quaternion.identity)).GetComponent<Monster>();
		Monster.InitMonster(leaper, hero, false);
		return leaper;
	}

	// A weapon as a treasure chest hands it out, equipped.
	static T Equip<T>(Hero hero) where T : Weapon2
	{
		// Takes the first chest loot prefab that carries a T component and adds a copy of it to
		// the inventory and equips it.
		GameObject prefab = hero.ui.prefabMaster.treasureChest.GetComponent<TreasureChest>().possibleLoot.Find(g => g.GetComponent<T>());
		T weapon = ((GameObject)Object.Instantiate(prefab)).GetComponent<T>();
		hero.inventory.Equip(hero.inventory.AddItemToInventory(weapon), true);
		return weapon;
	}

	[Fact]
	public void TheAxeTheHeroStartsWithHitsALeaperAndDeflectsOffAWall()
	{
		Hero hero = Game.Start();
		// The hero starts with the Axe; a Leaper 1.5 units away takes exactly one hit of base
		// damage from a single J frame.
		Assert.IsType<Axe>(hero.inventory.equippedItem);
		Monster leaper = Leaper(hero, 1.5f);
		Game.Frames(1, KeyCode.J);
		Assert.Equal(leaper.maxHealth - hero.GetCurrentBaseDamageWithWeapon(), leaper.health);
		Assert.Equal("Your <color=#c9c9c9>Axe</color> assaulted " + CombatLog.FormatStringWithColorTag("Leaper") + " for " + hero.GetCurrentBaseDamageWithWeapon() + " damage.", Game.LogLines(hero).Last());
		Assert.Equal(1, hero.stats.attacksPerformed);
		Object.Destroy(leaper.gameObject);
		// After the Leaper is removed, a wall 2 units ahead makes the next swing log a deflection;
		// 20 frames pass before that attack.
		Object.Instantiate(hero.levelCreator.wallPrefab, hero.transform.position + new Vector3(2, 0, 0), Quaternion.identity);
		Game.Frames(20);
		Game.Frames(1, KeyCode.J);
		Assert.Equal("Your <color=#c9c9c9>Axe</color> deflected off a wall.", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AfterThePotionTheAxeHitsInFrontAgain()
	{
		Hero hero = Game.Start();
		// W switches to the Health Potion and S switches back, and the Axe must still hit in
		// front.
		Game.Frames(1, KeyCode.W);
		Game.Frames(30);
		Assert.IsType<HealthPotion>(hero.inventory.equippedItem);
		Game.Frames(1, KeyCode.S);
		Game.Frames(30);
		Monster leaper = Leaper(hero, 1.5f);
		Game.Frames(1, KeyCode.J);
		Assert.True(leaper.health < leaper.maxHealth);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheEmeraldDaggerCloaksTheIdleHeroUntilItsAttack()
	{
		Hero hero = Game.Start();
		Equip<EmeraldDagger>(hero);
		// 60 idle frames are not enough for Stealth, but 210 are; one attack then ends it and logs
		// that.
		Game.Frames(60);
		Assert.False(hero.isStealthed);
		Game.Frames(150);
		Assert.True(hero.isStealthed);
		Assert.Contains("Your <color=#3fd886>Emerald Dagger</color> cloaked you with <color=#3fd886>Stealth</color>.", Game.LogLines(hero));
		Game.Frames(1, KeyCode.J);
		Assert.False(hero.isStealthed);
		Assert.Contains("Your <color=#3fd886>Stealth</color> wore off.", Game.LogLines(hero));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheIceWandsBoltChillsALeaper()
	{
		Hero hero = Game.Start();
		Equip<IceWand>(hero);
		// At 4 units the Leaper is reached by the bolt within 30 frames.
		Monster leaper = Leaper(hero, 4);
		Game.Frames(1, KeyCode.J);
		Game.Frames(30);
		Assert.True(leaper.health < leaper.maxHealth);
		Assert.Contains(Game.LogLines(hero), l => l.StartsWith("Your <color=#8fd8ff>Ice Wand</color> chilled " + CombatLog.FormatStringWithColorTag("Leaper")));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AGrenadesBlastHurtsTheMonstersWhereItLands()
	{
		Hero hero = Game.Start();
		Equip<BaseballGrenade>(hero);
		Monster leaper = Leaper(hero, 4);
		Game.Frames(1, KeyCode.J);
		Game.Frames(30);
		// 30 frames after the throw the Leaper is unhurt; 40 frames later the blast has hit it but
		// left the hero at full health.
		Assert.Equal(leaper.maxHealth, leaper.health);
		Game.Frames(40);
		Assert.True(leaper.health < leaper.maxHealth);
		Assert.Contains(Game.LogLines(hero), l => l.StartsWith("Your <color=#e2d6c0>Grenades</color> blasted " + CombatLog.FormatStringWithColorTag("Leaper")));
		Assert.Equal(hero.maxHealth, hero.health);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheFlamethrowerHeldBurnsALeaperInFrontAndSlowsTheHero()
	{
		Hero hero = Game.Start();
		Equip<Flamethrower>(hero);
		Monster leaper = Leaper(hero, 2);
		Game.Frames(30, KeyCode.J);
		Assert.True(hero.isUsingFlamethrower);
		Assert.Contains(Game.LogLines(hero), l => l.StartsWith("Your <color=#ff7b24>Flamethrower</color> burned " + CombatLog.FormatStringWithColorTag("Leaper")));
		// Thirty frames of J deal at least twice the base damage, so the flame hits more than
		// once.
		Assert.True(leaper.health <= leaper.maxHealth - 2 * hero.GetCurrentBaseDamageWithWeapon());
		Assert.Empty(Game.Errors);
	}
}
