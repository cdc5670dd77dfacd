// The demon statue's parts (where its souls rise, the souls it hands out, the blast) and the old man's vial.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the statue's soul parts and the old man's vial prefab.
	/// </summary>
	static void BuildStatue(PrefabMaster p, LevelUpStatue statue)
	{
		// The souls rise 1.5 units above the statue's origin.
		statue.soulSpawnPoint = Child(statue.gameObject, "soulSpawnPoint");
		statue.soulSpawnPoint.transform.localPosition = new Vector3(0, 1.5f, 0);
		statue.soulDoorExplosionPrefab = Prefab("SoulDoorExplosion");
		// Soul types 1, 2 and 3 go to the red, green and purple soul prefabs.
		statue.redSoulPrefab = StatueSoul("RedSoul", 1);
		statue.greenSoulPrefab = StatueSoul("GreenSoul", 2);
		statue.purpleSoulPrefab = StatueSoul("PurpleSoul", 3);
		statue.spawnRate = 0.2f;
		EngineHost.LeaveUnset(statue, "hero");
		// The vial prefab belongs to the PrefabMaster, not to the statue.
		p.levelUpVial = Prefab("LevelUpVial", typeof(LevelUpVial), typeof(BoxCollider2D), typeof(SpriteRenderer));
		p.levelUpVial.tag = "LevelUpVial";
		// Station gives the pad stations this same layer, 23.
		p.levelUpVial.layer = 23;
		EngineHost.LeaveUnset(Get<LevelUpVial>(p.levelUpVial), "oldMan");
	}

	/// <summary>
	/// Each soul prefab gets a physics body and its type number.
	/// </summary>
	static GameObject StatueSoul(string name, int soulType)
	{
		GameObject soul = Prefab(name, typeof(LevelUpStatueSoul), typeof(Rigidbody2D));
		Get<LevelUpStatueSoul>(soul).soulType = soulType;
		EngineHost.LeaveUnset(Get<LevelUpStatueSoul>(soul), "hero");
		return soul;
	}
}
