/*
 * Drives enemies through real frames of a freshly started game and checks combat-log lines,
 * health, anger and sprites. Each test starts the game with Game.Start, places monsters by the
 * hero with Spawn or by instantiating prefabs directly, steps frames with Game.Frames, and then
 * reads state. Log lines are matched by substring because they carry color markup such as
 * "</color>". Game.Errors collects every error or exception logged through Debug.logged, so
 * asserting it empty at the end covers the whole test. All tests share Game's static state, so
 * they run one at a time, as the assembly attribute in Game sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Instantiates the prefab at the hero's position plus offset and initialises it as a Monster
	/// tied to that hero. The third InitMonster argument is false here, while
	/// HeroHurtTests.ZaerieBeside passes true.
	/// </summary>
	static Monster Spawn(GameObject prefab, Hero hero, Vector3 offset)
	{
		Monster monster = ((GameObject)Object.Instantiate(prefab, hero.transform.position + offset, Quaternion.identity)).GetComponent<Monster>();
		Monster.InitMonster(monster, hero, false);
		return monster;
	}

	[Fact]
	public void AZaerieCutsTheHeroAndExplodesWhenSlain()
	{
		Hero hero = Game.Start();
		// Placed 0.4 units to the right, the saw is close enough to hit within the 30 frames (half
		// a second at 60 frames a second) run below.
		Monster zaerie = Spawn(hero.levelCreator.zaeriePrefab, hero, new Vector3(0.4f, 0, 0));
		int health = hero.health;
		Game.Frames(30);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Zaerie's Buzzsaw</color> cut you for "));
		Assert.True(hero.health < health);
		// Dealing exactly its remaining health kills it at once. The object is then expected to be
		// destroyed within the next 330 frames (5.5 s).
		zaerie.DealDamage(zaerie.health, DamageImpactType.Melee, hero.gameObject, false, hero);
		Assert.False(zaerie.isAlive);
		Game.Frames(330);
		// Unity's bool conversion of an object is false once it has been destroyed, so this checks
		// destruction rather than a null reference.
		Assert.False(zaerie);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Zaerie</color> has been slain."));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ALeaperNearTheHeroTurnsAngryAndLashes()
	{
		Hero hero = Game.Start();
		Monster monster = Spawn(hero.ui.prefabMaster.leaper, hero, new Vector3(1, 0, 0));
		Leaper leaper = monster.GetComponent<Leaper>();
		// Two frames are enough for a leaper 1 unit away to turn angry and enable its blade.
		Game.Frames(2);
		Assert.True(leaper.isAngry);
		Assert.True(leaper.rightBlade.enabled);
		// Moving the leaper onto the hero brings the blade into contact, so two frames later a
		// lash is logged.
		leaper.transform.position = hero.transform.position;
		Game.Frames(2);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Leaper's Blades</color> lashed you for "));
		monster.DealDamage(monster.health, DamageImpactType.Melee, hero.gameObject, false, hero);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Leaper</color> has been slain."));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AHydraHeadVomitsAndItsNeckPassesDamageToTheBoss()
	{
		Hero hero = Game.Start();
		HydraLairRoom room = hero.ui.prefabMaster.hydraLairRoom.GetComponent<HydraLairRoom>();
		HydraManager manager = ((GameObject)Object.Instantiate(room.managerPrefab)).GetComponent<HydraManager>();
		Hydra hydra = ((GameObject)Object.Instantiate(room.hydraPrefab, hero.transform.position + new Vector3(4, 1, 0), Quaternion.identity)).GetComponent<Hydra>();
		hydra.hero = hero;
		hydra.number = 1;
		hydra.head.hydra = hydra;
		hydra.baseDamage = 1;
		hydra.maxHealth = hydra.health = 12;
		manager.hydras[0] = hydra;
		HydraVomit vomit = null;
		// Waits up to 200 frames for the hydra to produce an active vomit object and stops on the
		// first frame one is found. If none appears, vomit stays null and the next line throws.
		for (int i = 0; i < 200 && !vomit; i++)
		{
			Game.Frames(1);
			// Scans every engine object for a HydraVomit. Inactive ones are skipped, so only a
			// vomit in play counts.
			vomit = EngineHost.AllObjects().Select(g => g.GetComponent<HydraVomit>()).FirstOrDefault(v => v && v.gameObject.activeInHierarchy);
		}
		vomit.transform.position = hero.transform.position;
		Game.Frames(2);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Hydra's Vomit</color> burned you for "));
		// The neck is the first child HydraBody whose part is Body. Hurting it is expected to
		// lower the hydra's own health: 12 - 2 = 10.
		HydraBody neck = hydra.GetComponentsInChildren<HydraBody>().First(b => b.part == HydraBodyPart.Body);
		neck.DealDamageAndStuff(2, neck.transform.position, true, false);
		Assert.Equal(10, hydra.health);
		// At 10 of 12 health the first body sprite is expected to be hydraBody1, in line with the
		// table in HydraSpritesFollowHealthQuarters.
		Assert.Equal("hydraBody1", hydra.bodySpriteRenderers[0].sprite.name);
		// Ten more damage takes health from 10 to 0, so after two frames the hydra object is gone
		// and its death is logged.
		neck.DealDamageAndStuff(10, neck.transform.position, true, false);
		Game.Frames(2);
		Assert.False(hydra);
		Assert.Contains(Game.LogLines(hero), l => l.Contains("Hydra</color> has been slain."));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ALeaperAngersOnlyWhenHurtOrAnUnstealthedHeroIsNear()
	{
		Hero hero = Game.Start();
		Leaper far = Spawn(hero.ui.prefabMaster.leaper, hero, new Vector3(4, 0, 0)).GetComponent<Leaper>();
		hero.isStealthed = true;
		// Stealth is set before the nearer leaper spawns. At 1.7 units a stealthed hero is
		// expected not to anger it, and 4 units is too far for the other.
		Leaper near = Spawn(hero.ui.prefabMaster.leaper, hero, new Vector3(1.7f, 0, 0)).GetComponent<Leaper>();
		Game.Frames(5);
		Assert.False(far.isAngry);
		Assert.False(near.isAngry);
		// Lowering health by one, with no attacker, is enough to anger the far leaper on the next
		// frame.
		far.monster.health--;
		Game.Frames(1);
		Assert.True(far.isAngry);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void HydraSpritesFollowHealthQuarters()
	{
		Hero hero = Game.Start();
		Hydra hydra = ((GameObject)Object.Instantiate(hero.ui.prefabMaster.hydraLairRoom.GetComponent<HydraLairRoom>().hydraPrefab)).GetComponent<Hydra>();
		hydra.hero = hero;
		hydra.maxHealth = 12;
		// Each pair is a health value and the expected sprite index, with maxHealth 12. The cases
		// sit on both sides of each step: 12 gives 0, 11 and 8 give 1, 7 and 4 give 2, and 3 gives
		// 3.
		foreach (int[] c in new[] { new[] { 12, 0 }, new[] { 11, 1 }, new[] { 8, 1 }, new[] { 7, 2 }, new[] { 4, 2 }, new[] { 3, 3 } })
		{
			hydra.health = c[0];
			hydra.UpdateSpritesForBlood();
			Assert.Equal("hydraBody" + c[1], hydra.bodySpriteRenderers[2].sprite.name);
			Assert.Equal("hydraHead" + c[1], hydra.head.GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void AZaerieExplosionHurtsAndPushesWhatIsNear()
	{
		Hero hero = Game.Start();
		Monster zaerie = Spawn(hero.levelCreator.zaeriePrefab, hero, new Vector3(-0.8f, 0, 0));
		// The component is disabled so that the explosion comes only from the direct Explode call
		// below.
		zaerie.GetComponent<Zaerie>().enabled = false;
		// The monster from the first prefab stands at -1.4, left of the zaerie at -0.8, with the
		// hero to the zaerie's right at 0.
		Monster bat = Spawn(hero.levelCreator.monsterPrefabs[0], hero, new Vector3(-1.4f, 0, 0));
		int heroHealth = hero.health, batHealth = bat.health;
		// Velocity is zeroed first, so a positive x afterwards can only come from the blast.
		hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		zaerie.GetComponent<Zaerie>().Explode();
		Assert.True(hero.health < heroHealth);
		Assert.True(bat.health < batHealth);
		// The hero, right of the blast, is pushed toward +x. The monster, left of it, is pushed
		// toward -x.
		Assert.True(hero.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.True(bat.GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.False(zaerie.isAlive);
	}
}
