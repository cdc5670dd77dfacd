// Pickups: the coin's trigger and sparkles, the small key's trigger and sparkles, the soul's level-up
// burst and the soul group a level-up leaves, the health potion's healing effect, hearts and health globes.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void BuildPickups(PrefabMaster p, PoolManager pool)
	{
		// the level-up blast reads its radius off a circle that only marks it
		CircleCollider2D blast = (CircleCollider2D)Add(Get<MyUI>(GameObject.Find("/UI")).levelUpSoulExplosion.gameObject, typeof(CircleCollider2D));
		blast.radius = 5;
		blast.enabled = false;
		Coin coin = Get<Coin>(pool.coinPrefab);
		coin.pickupSparklesPrefab = Prefab("CoinPickupSparkles", typeof(CoinPickupSparkles));
		GameObject trigger = Child(pool.coinPrefab, "trigger", typeof(CircleCollider2D), typeof(CoinTriggerHandler));
		Get<CircleCollider2D>(trigger).isTrigger = true;
		Get<CoinTriggerHandler>(trigger).coin = coin;
		// a heart or health globe heals the hero that touches its trigger
		Get<Heart>(pool.heartPrefab).healing = 10;
		Get<HealthGlobe>(pool.healthGlobePrefab).healing = 25;
		foreach (GameObject pickup in new GameObject[] { pool.heartPrefab, pool.healthGlobePrefab })
			Get<CircleCollider2D>(Child(pickup, "trigger", typeof(CircleCollider2D))).isTrigger = true;
		Get<SmallKey>(p.smallKey).pickupSparklesPrefab = Prefab("SmallKeyPickupSparkles", typeof(SmallKeyPickupSparkles));
		Get<BoxCollider2D>(Child(p.smallKey, "trigger", typeof(BoxCollider2D))).isTrigger = true;
		EngineHost.LeaveUnset(Get<SmallKey>(p.smallKey), "hero");
		Get<Soul>(pool.soulPrefab).levelUpExplosionPrefab = Prefab("SoulLevelUpExplosion", typeof(SoulLevelUpExplosion));
		HealthPotion potion = Get<HealthPotion>(p.healthPotion);
		potion.healthPotionEffectPrefab = Prefab("HealthPotionEffect", typeof(HealthPotionEffect));
		EngineHost.LeaveUnset(Get<HealthPotionEffect>(potion.healthPotionEffectPrefab), "hero");
		foreach (GameObject h in EngineHost.AllObjects().ToArray())
			if (Get<Hero>(h) != null && !Get<Hero>(h).neck.GetComponent<CreatureNeck>())
				Add(Get<Hero>(h).neck, typeof(CreatureNeck));
		if (!p.soulGroup)
		{
			p.soulGroup = Prefab("SoulGroup", typeof(SoulGroup));
			EngineHost.LeaveUnset(Get<SoulGroup>(p.soulGroup), "hero", "statue");
		}
	}
}
