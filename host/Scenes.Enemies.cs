// The parts the Leaper and the Hydra look up: arms, blades and the hero check of the Leaper; neck
// segments, head, jaw and vomit of the Hydra.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Gives a Leaper object facing and patrolling components, its Monster, a trigger circle of
	/// radius 2 for the hero check, and two arms, each with a blade.
	/// </summary>
	static void LeaperParts(GameObject go)
	{
		go.AddComponent(typeof(MonsterAlwaysFacesHero));
		go.AddComponent(typeof(MonsterIsPatrolling));
		Leaper leaper = Get<Leaper>(go);
		leaper.monster = Get<Monster>(go);
		leaper.heroCheckPoint = Get<CircleCollider2D>(Child(go, "heroCheckPoint", typeof(CircleCollider2D)));
		leaper.heroCheckPoint.isTrigger = true;
		leaper.heroCheckPoint.radius = 2;
		// Each out argument stores that arm's blade straight into leaper.leftBlade or
		// leaper.rightBlade as the arm is built. Side -1 mirrors the left blade's geometry.
		leaper.leftArm = LeaperArm(go, leaper, "LeftArm", -1, out leaper.leftBlade);
		leaper.rightArm = LeaperArm(go, leaper, "RightArm", 1, out leaper.rightBlade);
		EngineHost.LeaveUnset(leaper, "hero", "cutsceneController");
	}

	/// <summary>
	/// Each arm gets durations of 1 and 0.3 and a child blade whose pointB sits 0.6 × side along x:
	/// -0.6 for the left arm and 0.6 for the right. The blade component starts disabled.
	/// </summary>
	static LeaperArm LeaperArm(GameObject go, Leaper leaper, string name, float side, out LeaperBlade blade)
	{
		LeaperArm arm = Get<LeaperArm>(Child(go, name, typeof(LeaperArm), typeof(SpriteRenderer)));
		arm.leaper = leaper;
		arm.duration = 1;
		arm.fastDuration = 0.3f;
		blade = Get<LeaperBlade>(Child(arm.gameObject, "blade", typeof(LeaperBlade), typeof(SpriteRenderer)));
		blade.leaper = leaper;
		blade.pointA = Child(blade.gameObject, "pointA");
		blade.pointB = Child(blade.gameObject, "pointB");
		blade.pointB.transform.localPosition = new Vector3(0.6f * side, 0, 0);
		blade.enabled = false;
		return arm;
	}

	/// <summary>
	/// Expects hydra.head to be set already. This method adds flinch and boss-body components to
	/// the head, then builds the jaw, the vomit prefab and the neck segments.
	/// </summary>
	static void HydraParts(Hydra hydra)
	{
		GameObject go = hydra.gameObject;
		go.AddComponent(typeof(SpriteHitFlasher));
		hydra.isAlive = true;
		hydra.attackSpeed = 1;
		hydra.bodySprites = new Sprite[4];
		hydra.headSprites = new Sprite[4];
		for (int i = 0; i < 4; i++)
		{
			// Each sprite is a whole 1×1 texture with its pivot at the centre and 100 pixels per
			// unit. The names run from hydraBody0 to hydraBody3 and from hydraHead0 to hydraHead3.
			hydra.bodySprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
			hydra.bodySprites[i].name = "hydraBody" + i;
			hydra.headSprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
			hydra.headSprites[i].name = "hydraHead" + i;
		}
		HydraHead head = hydra.head;
		head.gameObject.AddComponent(typeof(HydraHeadFlinch));
		head.gameObject.AddComponent(typeof(BossBody));
		Get<BossBody>(head.gameObject).boss = hydra;
		head.canVomit = true;
		head.lookAtHelper = Child(go, "lookAtHelper");
		head.vomitSpawnPoint = Child(head.gameObject, "vomitSpawnPoint");
		head.jaw = Get<HydraJaw>(Child(head.gameObject, "jaw", typeof(HydraJaw), typeof(SpriteRenderer)));
		head.jaw.spitSplash = Get<ParticleSystem>(Child(head.jaw.gameObject, "spitSplash", typeof(ParticleSystem)));
		head.vomitPrefab = Prefab("HydraVomit", typeof(HydraVomit), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
		Get<CircleCollider2D>(head.vomitPrefab).radius = 0.2f;
		EngineHost.LeaveUnset(Get<HydraVomit>(head.vomitPrefab), "hero");
		// the neck: segments from the body up to the head, each turning toward the one above
		HydraBody above = null;
		hydra.bodySpriteRenderers = new SpriteRenderer[3];
		// The loop counts down so each segment can link to the one built just before it. neck2 (y
		// = 0.4·2 − 1.2 = −0.4, part Head) comes first and, with nothing above it, points
		// bodyAbove at itself. neck1 (y = −0.8) then points at neck2, and neck0 (y = −1.2) points
		// at neck1.
		for (int i = 2; i >= 0; i--)
		{
			GameObject segment = Child(go, "neck" + i, typeof(HydraBody), typeof(BoxCollider2D), typeof(SpriteRenderer));
			segment.layer = 30;
			segment.tag = "BossBody";
			segment.transform.localPosition = new Vector3(0, i * 0.4f - 1.2f, 0);
			HydraBody body = Get<HydraBody>(segment);
			body.boss = hydra;
			body.part = i == 2 ? HydraBodyPart.Head : HydraBodyPart.Body;
			body.bodyAbove = above ?? body;
			above = body;
			// Index i matches neck i, so bodySpriteRenderers[2] is the top segment.
			hydra.bodySpriteRenderers[i] = Get<SpriteRenderer>(segment);
		}
	}

	/// <summary>
	/// BuildCombat stores this prefab on the pool manager as zaerieExplosionPrefab.
	/// </summary>
	static GameObject ZaerieExplosion()
	{
		GameObject go = Prefab("ZaerieExplosion", typeof(ZaerieExplosion), typeof(PooledObject), typeof(AudioSource));
		EngineHost.LeaveUnset(Get<ZaerieExplosion>(go), "hero");
		return go;
	}
}
