/*
 * Exercises the level-up statue and the old man's vials in a started game, and the random passive
 * upgrade on its own. Statue finds the first active statue among all engine objects. GiveSoulGroup
 * makes a soul group at the hero and adds it to the hero's list for the statue to use up. Forbid
 * adds an enabled punishment, picking its description from Punishments.descriptions by index; the
 * tests use it to turn a reward off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StatueTests
{
	static LevelUpStatue Statue()
	{
		// GetComponent gives null for objects without a statue, and Unity's bool conversion in s
		// skips those.
		return EngineHost.AllObjects().Select(g => (LevelUpStatue)g.GetComponent(typeof(LevelUpStatue))).First(s => s && s.gameObject.activeInHierarchy);
	}

	static void GiveSoulGroup(Hero hero)
	{
		SoulGroup group = (SoulGroup)((GameObject)Object.Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity)).GetComponent(typeof(SoulGroup));
		group.Init(hero);
		hero.soulGroups.Add(group);
	}

	[Fact]
	public void TheHeroSpendsASoulGroupAtTheStatue()
	{
		Hero hero = Game.Start();
		LevelUpStatue statue = Statue();
		GiveSoulGroup(hero);
		int maxHealth = hero.maxHealth, damage = hero.baseDamage;
		hero.transform.position = statue.transform.position;
		Game.Frames(2);
		Game.Frames(1, KeyCode.E);
		Assert.True(statue.isBusy);
		// The 720 frames give the statue time to finish its sequence.
		Game.Frames(60 * 12);
		Assert.False(statue.isBusy);
		Assert.Equal(1, hero.soulGroupsTurnedIn);
		Assert.Empty(hero.soulGroups);
		Assert.InRange(hero.maxHealth - maxHealth, 3, 10);
		Assert.InRange(hero.baseDamage - damage, 3, 6);
		Assert.Contains("You gained +1 Max Health.", Game.LogLines(hero));
		Assert.Contains("You gained +1 Base Damage.", Game.LogLines(hero));
		// Besides health and damage, exactly one other gain is logged: the passive.
		Assert.Single(Game.LogLines(hero), l => l.StartsWith("You gained +") && !l.Contains("Max Health") && !l.Contains("Base Damage"));
		Assert.Empty(Game.Errors);
	}

	static void Forbid(Hero hero, int index)
	{
		hero.ui.punisher.finalPunishments.active.Add(new Punishment { description = Punishments.descriptions[index], isEnabled = true });
	}

	[Fact]
	public void TheHundredHealthChallengeAndForbiddenPurpleGiveNoHealthNorPassive()
	{
		Hero hero = Game.Start();
		LevelUpStatue statue = Statue();
		GiveSoulGroup(hero);
		ChallengeManager.Get().currentChallenge.type = ChallengeType.OneHundredHealthChallenge;
		Forbid(hero, 9);
		int maxHealth = hero.maxHealth, damage = hero.baseDamage;
		// The sequence is started directly, so the reward amounts can be read before any frame
		// runs.
		statue.StartSequence(hero);
		Assert.Equal(0, statue.healthToGive);
		Assert.Equal(0, statue.passivesToGive);
		Game.Frames(60 * 10);
		Assert.False(statue.isBusy);
		Assert.Equal(maxHealth, hero.maxHealth);
		Assert.InRange(hero.baseDamage - damage, 3, 6);
		Assert.All(Game.LogLines(hero).Where(l => l.StartsWith("You gained")), l => Assert.Equal("You gained +1 Base Damage.", l));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheOldMansVialsStandBesideHimAForbiddenOneIsRefusedAndAnAllowedOneConsumed()
	{
		Hero hero = Game.Start();
		OldMan1 oldMan = EngineHost.AllObjects().Select(g => (OldMan1)g.GetComponent(typeof(OldMan1))).First(o => o && o.gameObject.activeInHierarchy);
		Assert.Equal(new[] { LevelUpVialType.MaxHealth, LevelUpVialType.AttackPower, LevelUpVialType.Mystery }, oldMan.vialsSpawned.Select(v => v.vialType));
		LevelUpVial vial = oldMan.vialsSpawned[0];
		Assert.Same(oldMan.transform, vial.transform.parent);
		hero.transform.position = vial.transform.position;
		Forbid(hero, 7);
		int maxHealth = hero.maxHealth;
		Game.Frames(2);
		Assert.Contains("(Red vials not allowed)", hero.interactionText.GetComponent<GUIText>().text);
		Game.Frames(1, KeyCode.E);
		Game.Frames(2);
		// Unity's bool conversion is false once an object is destroyed, so a vial still present
		// here was refused.
		Assert.True(vial);
		Assert.Equal(maxHealth, hero.maxHealth);
		hero.ui.punisher.finalPunishments.active.Clear();
		Game.Frames(1, KeyCode.E);
		Game.Frames(2);
		Assert.False(vial);
		Assert.InRange(hero.maxHealth - maxHealth, 3, 10);
		// The next assertions show that one vial of the three was consumed and two remain.
		Assert.Equal(1, hero.healthVialMultiplier);
		Assert.Equal(1, oldMan.vialsHeroHasConsumed);
		Assert.Equal(2, oldMan.vialsSpawned.Count);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AMysteryUpgradeRaisesExactlyOnePassive()
	{
		for (int seed = 0; seed < 20; seed++)
		{
			// Seeding makes each of the 20 rolls repeatable.
			UnityEngine.Random.InitState(seed);
			Passives passives = new Passives();
			string[] text = passives.UpgradeRandomPassive();
			// Reflection collects every int field except purpleSoulsToSpawn and keeps the non-zero
			// values, so exactly one passive may have changed.
			int[] raised = typeof(Passives).GetFields().Where(f => f.FieldType == typeof(int) && f.Name != "purpleSoulsToSpawn").Select(f => (int)f.GetValue(passives)).Where(v => v != 0).ToArray();
			Assert.Single(raised);
			// The third line must read "+", the raised value, "%" when the second line ends with
			// one, a space, then the first line. For example, a raise of 5 with a percent line
			// gives "+5% " followed by the name.
			Assert.Equal("+" + raised[0] + (text[1].EndsWith("%") ? "%" : "") + " " + text[0], text[2]);
			Assert.Equal(1, passives.purpleSoulsToSpawn);
		}
	}
}
