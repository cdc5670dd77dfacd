using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrefabMaster : MonoBehaviour {

	// rooms
	public GameObject encampmentRoom;
	public GameObject forestRoom;
	public GameObject hydraLairRoom;
	public GameObject ctfRoom;
	public GameObject jazzaRoom;
	public GameObject kidnappingRoom;
	public GameObject kidnappingBossRoom;
	public GameObject screenShotSaturdayRoom;
	public GameObject attackOfTheZaeriesRoom;
	public GameObject timeFluxRoom;
	public GameObject vialsRoom;
	public GameObject treasureShopRoom;
	public GameObject finaleRoom;

	// level objects
	public GameObject treasureChest;
	public GameObject lockedBlock;
	public GameObject smallKey;
	public GameObject waypoint;
	public GameObject elevator;
	public GameObject elevatorDoor;
	public GameObject invisibleCoinWall;
	public GameObject humanCage;
	public GameObject levelUpStatue;
	public GameObject levelUpVial;
	public GameObject soulGroup;
	public GameObject vsyncTerminal;
	public GameObject jazzaLairBackground;
	public GameObject jazzaLairLights;
	public GameObject pixelKittenBasket;
	public List<GibContainer> commonGibContainers = new List<GibContainer>();
	public GameObject bloodSplat;
	public GameObject scorchMark;

	// characters
	public GameObject questGiver;
	// Mr Bigguns: rhinoCat and mrBigguns are the same prefab (the scene points both at it)
	public GameObject rhinoCat;
	public GameObject mrBigguns;
	public GameObject catLady;
	public GameObject punisher;
	public GameObject versionia;
	public GameObject guard;
	public GameObject wanderingMerchant;
	public GameObject leaper;
	public GameObject jazza;
	public GameObject exclamationMark;
	public GameObject monsterExclamation;

	// cutscenes and managers
	public GameObject finaleManager;
	public GameObject finaleCutsceneController;
	public GameObject kidnappingCutsceneController;
	public GameObject goGetLaxativeFromTownCC;
	public GameObject versionChecker;
	public GameObject newsParser;

	// starting equipment
	public GameObject defaultHair;
	public GameObject treasureHunterOutfit;
	public GameObject defaultShield;
	public GameObject axe;
	public GameObject healthPotion;
	public GameObject spikedClub;

	public static PrefabMaster GetPrefabMaster() {
		// Needs a hero to exist; before one does this fails.
		return Hero.GetHero().ui.prefabMaster;
	}

	// The pause key opens the menu on the main menu, the inventory key on the inventory (for the hero who
	// pressed it); while it is up the back key returns to the parent category and, at the top, the back,
	// pause and inventory keys close it. Screens with keys of their own (high scores, edit controls, the
	// death screen) disable this while they show.
	public virtual void Update() {
		MyUI ui = MyUI.GetUI();
		MassiveGui mg = ui.massiveGui;
		// Presses during the slide animation are ignored, so one press cannot both open and close
		// the menu.
		if (mg.slidingUp || mg.slidingDown) return;
		foreach (Hero h in ui.gameInfo.heroes) {
			bool pause = HeroInput.GetActionDown(MimAction.Pause, h);
			bool inventory = HeroInput.GetActionDown(MimAction.ShowInventory, h);
			bool back = HeroInput.GetActionDown(MimAction.GoBack, h);
			// The first hero to press opens the menu, and the return stops any other hero acting
			// in the same frame.
			if (!mg.gameObject.activeSelf && (pause || inventory)) {
				mg.hero = h;
				// The inventory lists are rebuilt before the menu shows, so they match this hero's
				// current items.
				if (inventory) { mg.UpdateWeaponItems(); mg.UpdatePotionItems(); mg.UpdateShieldItems(); mg.UpdateOutfitItems(); mg.UpdateHeadgearItems(); }
				(inventory ? mg.inventoryCat : mg.mainCat).SetAsCurrentCategory();
				mg.SlideUp();
				return;
			}
			// Only the hero who opened the menu can move back or close it.
			if (mg.gameObject.activeSelf && mg.hero == h && (pause || inventory || back)) {
				if (back && mg.currentCategory.parentCategory) {
					ui.vm.PlaySoundEffect(mg.leftPanel.backSound);
					mg.currentCategory.parentCategory.SetAsCurrentCategory();
				}
				else mg.SlideDown();
				return;
			}
		}
	}

	// Pushes every rigidbody hit by an explosion away from its source and hurts the creatures it hits.
	// A blast set off by a hero (heroIsSource) does not hurt heroes.
	public static void PushRigidbodiesFromExplosion(Collider2D[] hits, GameObject source, int damage, Hero hero, bool heroIsSource) {
		// A creature or body with several colliders is hurt and pushed only once.
		List<Rigidbody2D> pushed = new List<Rigidbody2D>();
		List<Creature> damaged = new List<Creature>();
		foreach (Collider2D hit in hits) {
			// Destroyed colliders and the source's own colliders are skipped.
			if (!hit || hit.gameObject == source) continue;
			Creature creature = hit.gameObject.GetComponent(typeof(Creature)) as Creature;
			if (creature && !damaged.Contains(creature) && creature.isAlive && !(heroIsSource && creature is Hero)) {
				damaged.Add(creature);
				// Heroes go through HurtHero for the shield check; others credit the hero only
				// when the hero set off the blast.
				if (creature is Hero) HurtHero((Hero)creature, source, damage);
				else creature.DealDamage(damage, DamageImpactType.Explosion, source, false, heroIsSource ? hero : null);
			}
			Rigidbody2D body = hit.gameObject.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
			// Kinematic bodies are not moved.
			if (body && !pushed.Contains(body) && !body.isKinematic) {
				pushed.Add(body);
				// The Vector3 difference becomes a Vector2, dropping z.
				Vector2 direction = hit.transform.position - source.transform.position;
				// A zero direction would normalize to zero, so a body at the source is pushed
				// straight up.
				if (direction == Vector2.zero) direction = new Vector2(0, 1);
				// The push is the same at any distance: a body offset by (3,4) gains (6,8)
				// velocity.
				body.velocity += direction.normalized * 10;
			}
		}
	}

	// A shield raised toward the blast blocks it; else the hero takes the hit as from a monster's weapon.
	static void HurtHero(Hero hero, GameObject source, int damage) {
		// A block takes the whole hit, so no damage is dealt.
		if (hero.CanBlockExplosion(source.transform.position)) {
			hero.shield.HitShield(source.transform.position);
			return;
		}
		hero.DealDamageAndLog(damage, ElementType.Physical, "<color=" + CombatLog.GetHexColorFromString(source.name) + ">" + source.name + "'s Explosion</color>", "blasted", hero.ui.combatLog.GetTextureFromString(source.name, 0));
	}

	public virtual GameObject CreateBloodSplat(Vector3 position) {
		return CreateDecal(bloodSplat, position);
	}

	public virtual GameObject CreateScorchMark(Vector3 position) {
		return CreateDecal(scorchMark, position);
	}

	GameObject CreateDecal(GameObject prefab, Vector3 position) {
		// Decals lie on the z = 0 plane whatever height the hit came from.
		position.z = 0;
		GameObject decal = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		Vector3 angles = decal.transform.localEulerAngles;
		// A random spin so repeated decals do not look identical.
		angles.z = UnityEngine.Random.Range(0f, 360f);
		decal.transform.localEulerAngles = angles;
		decal.SetActive(true);
		LevelCreator.GetLevelCreator().AddToCurrentLevel(decal);
		return decal;
	}
}
