// The hero is hit, blocks with the shield, and dies.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HeroHurtTests
{
	/// <summary>
	/// Strips every tag, such as a color tag, from the newest combat-log line so it can be compared
	/// as plain text. Last throws if the log is empty.
	/// </summary>
	static string LastLine(Hero hero)
	{
		return Regex.Replace(Game.LogLines(hero).Last(), "<[^>]*>", "");
	}

	// A Zaerie where a room puts one, its saw at dx from the hero.
	static Zaerie ZaerieBeside(Hero hero, float dx)
	{
		GameObject prefab = LevelCreator.GetLevelCreator().zaeriePrefab;
		Zaerie zaerie = ((GameObject)Object.Instantiate(prefab, hero.transform.position + new Vector3(dx, 0, 0), Quaternion.identity)).GetComponent<Zaerie>();
		// Passes true as the third InitMonster argument, where EnemyTests.Spawn passes false.
		Monster.InitMonster(zaerie.monster, hero, true);
		return zaerie;
	}

	// The hero stands off for a second, then steps into the saw from its left, keys held all along.
	static void StepOnto(Hero hero, Zaerie zaerie, params KeyCode[] keys)
	{
		// Standing at -3 first means contact starts only on the step to -0.8. The 60 frames also
		// let any held key, such as K, take effect before the hit.
		hero.transform.position = zaerie.transform.position + new Vector3(-3, 0, 0);
		Game.Frames(60, keys);
		hero.transform.position = zaerie.transform.position + new Vector3(-0.8f, 0, 0);
		Game.Frames(2, keys);
	}

	[Fact]
	public void ASawCutsTheHeroTheRaisedShieldBlocksItAndAtNoHealthTheHeroDies()
	{
		Hero hero = Game.Start();
		Zaerie zaerie = ZaerieBeside(hero, 3);
		StepOnto(hero, zaerie);
		// Damage is read from lost health, because Game.Start leaves the hero at full health.
		int dealt = hero.maxHealth - hero.health;
		Assert.True(dealt > 0);
		Assert.Equal("Zaerie's Buzzsaw cut you for " + dealt + " damage.", LastLine(hero));
		// K is held throughout, which raises the shield, so health is expected to stay at
		// maxHealth - dealt.
		StepOnto(hero, zaerie, KeyCode.K);
		Assert.Equal(hero.maxHealth - dealt, hero.health);
		Assert.Equal("Your Shield blocked Zaerie's Buzzsaw.", LastLine(hero));
		// At 1 health any cut is fatal, which brings up the death screen and its log line.
		hero.health = 1;
		StepOnto(hero, zaerie);
		Assert.False(hero.isAlive);
		Assert.True(hero.ui.youHaveDied.gameObject.activeSelf);
		Assert.Equal("You have died.", LastLine(hero));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AZaeriesExplosionBesideTheHeroIsCutByResistancesAndBlockedByTheRaisedShield()
	{
		Hero hero = Game.Start();
		// With physicalResistance 4 and a baseDamage of 10, the explosion is expected to deal 8.
		hero.passives.physicalResistance = 4;
		Zaerie zaerie = ZaerieBeside(hero, 1);
		zaerie.monster.baseDamage = 10;
		zaerie.Explode();
		Assert.Equal(hero.maxHealth - 8, hero.health);
		// Searched among all stripped lines rather than only the last one.
		Assert.Contains("Zaerie's Explosion blasted you for 8 damage.", Game.LogLines(hero).Select(l => Regex.Replace(l, "<[^>]*>", "")));
		// Frames releases K only when it returns, and no frame runs before the next explosion, so
		// the shield is still up when it hits.
		Game.Frames(30, KeyCode.K);
		// A dx of localScale.x puts the new zaerie on the side the hero faces, since positive
		// scale faces right and negative faces left. Health is expected to stay at maxHealth - 8.
		ZaerieBeside(hero, hero.transform.localScale.x).Explode();
		Assert.Equal(hero.maxHealth - 8, hero.health);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void APoisonTrapsHitIsLogged()
	{
		Hero hero = Game.Start();
		// The trap is the first block-trap prefab tagged PoisonTrap, placed on the hero so it hits
		// within two frames. First throws if no prefab has that tag.
		GameObject trap = (GameObject)Object.Instantiate(hero.levelCreator.blockTrapPrefabs.First(t => t.tag == "PoisonTrap"), hero.transform.position, Quaternion.identity);
		trap.GetComponent<PoisonTrap>().damage = 2;
		Game.Frames(2);
		Assert.Equal(hero.maxHealth - 2, hero.health);
		Assert.Equal("Poison Trap poisoned you for 2 damage.", LastLine(hero));
		Assert.Empty(Game.Errors);
	}

	static void Punish(Hero hero, int index)
	{
		// Builds an enabled Punishment from the description at that position in
		// Punishments.descriptions and passes it to the punisher's toggle.
		Punishment punishment = new Punishment { description = Punishments.descriptions[index], isEnabled = true };
		hero.ui.punisher.finalPunishments.TogglePunishment(punishment);
	}

	[Fact]
	public void DamageIsLoweredByResistancesKeptFromOneToAQuarterOfMaxHealthAndDoubledByPunishment()
	{
		Hero hero = Game.Start();
		// Replaces the whole Passives object, so only these three values are set for the damage
		// checks.
		hero.passives = new Passives { physicalResistance = 4, gear_physicalResistance = 2, resistAll = 1 };
		// Ten physical damage against these resistances is expected to come out as 6, and ten fire
		// damage as 9.
		Assert.Equal(6, hero.DealDamage(10, ElementType.Physical));
		Assert.Equal(9, hero.DealDamage(10, ElementType.Fire));
		Assert.Equal(1, hero.DealDamage(2, ElementType.Physical));
		Assert.Equal(5, hero.DealDamage(5, ElementType.SacrificialKittens));
		Assert.Equal(0, hero.DealDamage(0, ElementType.SacrificialKittens));
		// Ninety damage is held to 25, a quarter of maxHealth 100. Two physical damage is kept at
		// a floor of 1, 5 of SacrificialKittens stays 5, and 0 stays 0.
		Assert.Equal(25, hero.DealDamage(90, ElementType.Physical));
		// After punishment 12 the same 10 physical damage that gave 6 gives 16, and with
		// punishment 13 added it gives 20.
		Punish(hero, 12);
		Assert.Equal(16, hero.DealDamage(10, ElementType.Physical));
		Punish(hero, 13);
		Assert.Equal(20, hero.DealDamage(10, ElementType.Physical));
		// The returned values sum to 6 + 9 + 1 + 5 + 0 + 25 + 16 + 20 = 82, so health falls from
		// 100 to 18, and stats.damageTaken records 82.
		Assert.Equal(100 - 82, hero.health);
		Assert.Equal(82, hero.stats.damageTaken);
		// While the hero is waypointing, DealDamage returns 0 and health stays at 18.
		hero.isWaypointing = true;
		Assert.Equal(0, hero.DealDamage(10, ElementType.Physical));
		Assert.Equal(18, hero.health);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AHeroDyingBesideALivingOneLiesRevivableAndTheLastDeathShowsTheDeathScreen()
	{
		Hero hero = Game.Start();
		// Cloning the hero's object adds a second hero, and one frame later the game info lists
		// both.
		Hero second = ((GameObject)Object.Instantiate(hero.gameObject)).GetComponent<Hero>();
		Game.Frames(1);
		Assert.Equal(2, hero.ui.gameInfo.heroes.Count);
		// Health is set to 0 directly after the hit, and the death takes effect on the next frame.
		second.DealDamage(25, ElementType.Physical);
		second.health = 0;
		Game.Frames(1);
		Assert.False(second.isAlive);
		// With another hero alive, the fallen one shows a revive trigger and the death screen
		// stays hidden. The screen is shown only when the first hero also reaches 0.
		Assert.True(second.reviveTrigger.activeSelf);
		Assert.False(hero.ui.youHaveDied.gameObject.activeSelf);
		hero.health = 0;
		Game.Frames(1);
		Assert.False(hero.isAlive);
		Assert.True(hero.ui.youHaveDied.gameObject.activeSelf);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheShieldRisesWhileHeldIfTheHeroCanActAHeldFlagGivesWayAndAnotherShieldSwapsIn()
	{
		Hero hero = Game.Start();
		InventoryItem axe = hero.inventory.equippedItem;
		// A bare FlagBanner on a new object is added and equipped. Raising the shield is expected
		// to put the axe back in hand and remove the flag from the items.
		FlagBanner flag = (FlagBanner)new GameObject("Flag").AddComponent(typeof(FlagBanner));
		hero.inventory.AddItemToInventory(flag);
		hero.inventory.Equip(flag.gameObject, true);
		Game.Frames(2, KeyCode.K);
		Assert.True(hero.shield.IsRaised());
		Assert.True(hero.shield.shieldCollider.gameObject.activeSelf);
		Assert.Same(axe, hero.inventory.equippedItem);
		Assert.DoesNotContain(flag, hero.inventory.items);
		// One frame without K lowers the shield and deactivates its collider.
		Game.Frames(1);
		Assert.False(hero.shield.IsRaised());
		Assert.False(hero.shield.shieldCollider.gameObject.activeSelf);
		// After one damage, two frames of K no longer raise the shield, because the hero cannot
		// act.
		hero.DealDamage(1, ElementType.Physical);
		Game.Frames(2, KeyCode.K);
		Assert.False(hero.shield.IsRaised());

		Shield old = hero.shield;
		// Clearing the old shield's attributes and recounting gear sets a baseline, so the new
		// shield's AllResistances 3 must appear as exactly +3 in gear_resistAll.
		old.GetComponent<EquipmentAttributes>().attributes.Clear();
		hero.passives.UpdateGearAmounts();
		int resistAll = hero.passives.gear_resistAll;
		Shield shield = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.defaultShield)).GetComponent<Shield>();
		EquipmentAttributes attributes = (EquipmentAttributes)shield.gameObject.AddComponent(typeof(EquipmentAttributes));
		attributes.attributes.Add(new EquipmentAttribute { type = EquipmentAttributeType.AllResistances, value = 3 });
		shield.Equip(hero);
		Assert.Same(shield, hero.shield);
		Assert.False(old.gameObject.activeSelf);
		// The old shield is kept, inactive, in the hero's shield list ahead of the new one.
		Assert.Equal(new[] { old, shield }, hero.em.shields);
		Assert.Equal(resistAll + 3, hero.passives.gear_resistAll);
		Assert.Empty(Game.Errors);
	}
}
