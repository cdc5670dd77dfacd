// The fight: the Spiked Club (found in chests and sold by merchants), the hero's arms that hold weapons,
// and what a slain monster leaves from the pool manager (coins, hearts, health globes, souls).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Fills the pool manager on the "/UI" object's MyUI with its drop prefabs, adds the Spiked
	/// Club to the treasure chest's loot and gives each Hero object two arms. The "/UI" object and
	/// p.treasureChest are read here, so both must exist before this runs.
	/// </summary>
	static void BuildCombat(PrefabMaster p)
	{
		PoolManager pool = Get<MyUI>(GameObject.Find("/UI")).poolManager;
		pool.coinPrefab = Loot("Coin", typeof(Coin));
		pool.heartPrefab = Loot("Heart", typeof(Heart));
		pool.healthGlobePrefab = Loot("HealthGlobe", typeof(HealthGlobe));
		pool.soulPrefab = Prefab("Soul", typeof(Soul), typeof(Rigidbody2D));
		EngineHost.LeaveUnset(Get<Soul>(pool.soulPrefab), "hero");
		pool.zaerieExplosionPrefab = ZaerieExplosion();
		p.spikedClub = SpikedClub();
		Get<TreasureChest>(p.treasureChest).possibleLoot.Add(p.spikedClub);
		// ToArray walks a copy of the object sequence, so any objects the loop body creates cannot
		// change the sequence while it is being enumerated.
		foreach (GameObject h in EngineHost.AllObjects().ToArray())
		{
			Hero hero = Get<Hero>(h);
			if (hero == null)
				continue;
			hero.rightArm = Child(h, "rightArm", typeof(SpriteRenderer));
			hero.leftArm = Child(h, "leftArm", typeof(SpriteRenderer));
			// In the chained assignment, the left arm's local position is set first and the right
			// arm then gets the same vector, 0.3 above the hero's origin.
			hero.rightArm.transform.localPosition = hero.leftArm.transform.localPosition = new Vector3(0, 0.3f, 0);
		}
	}

	/// <summary>
	/// A pickup prefab whose tag equals its name: Loot("Coin", typeof(Coin)) gives an object tagged
	/// "Coin" with Coin, Rigidbody2D, CircleCollider2D and SpriteRenderer.
	/// </summary>
	static GameObject Loot(string tag, Type type)
	{
		GameObject go = Prefab(tag, type, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
		go.tag = tag;
		EngineHost.LeaveUnset(go.GetComponent(type), "hero");
		return go;
	}

	// Its circles only mark where the head lands: their colliders stay off.
	static GameObject SpikedClub()
	{
		GameObject go = Prefab("SpikedClub", typeof(SpikedClub), typeof(SpriteRenderer));
		go.tag = "SpikedClub";
		SpikedClub club = Get<SpikedClub>(go);
		club.baseDamage = 1;
		club.armToUse = ArmToUse.Right;
		club.localPosition = new Vector3(-0.141f, -0.592f, 0);
		club.heroJumpAmount = 4;
		club.maxKnockbackAmount = 3;
		club.resetDelay = 0.3f;
		club.point = Child(go, "point");
		club.point.transform.localPosition = new Vector3(0, 5, 0);
		// The circle at height 5 gets radius 3 and the one at height 3 gets radius 1.5, so
		// circles[0] is the large one and circles[1] the small one.
		foreach (float y in new float[] { 5, 3 })
		{
			CircleCollider2D circle = Get<CircleCollider2D>(Child(go, "circle", typeof(CircleCollider2D)));
			circle.transform.localPosition = new Vector3(0, y, 0);
			circle.radius = y == 5 ? 3 : 1.5f;
			circle.enabled = false;
			club.circles.Add(circle);
		}
		// This relies on the loop order above: index 1 is the circle at y = 3 with radius 1.5.
		club.smallCircle = club.circles[1];
		club.physicsMaterials = new List<PhysicsMaterial2D>();
		// Builds ten materials named Bounce0 to Bounce9, with bounciness rising in steps of 0.1: i
		// = 0 gives 0.1 and i = 9 gives 1.0.
		for (int i = 0; i < 10; i++)
			club.physicsMaterials.Add(new PhysicsMaterial2D { name = "Bounce" + i, bounciness = 0.1f * (i + 1) });
		EngineHost.LeaveUnset(club, "hero");
		return go;
	}
}
