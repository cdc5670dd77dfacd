// The scenes the scripts load by name, built as Unity would read them from its scene and prefab files:
// root objects named and tagged as the scripts look them up, the game's components on them and wired to
// each other, prefabs as objects out of the scene. Art and sound are blank (the engine stand-in fills
// unset engine fields with placeholders when a scene loads).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string Dungeon = "Dungeon-Day14";
	public const string LocalCoop = "LocalCoopSetup";

	// The scene's one object of each of these types; fields of that type on any scene script point at it.
	static Dictionary<Type, Component> shared;
	/// <summary>
	/// Parent of every prefab. Wire treats objects under it as out of the scene, so they never take
	/// the scene's shared objects.
	/// </summary>
	static Transform prefabs;

	public static void Register()
	{
		// The numbers are the scenes' build indices: Dungeon is 0 and the coop setup is 1.
		EngineHost.RegisterScene(0, Dungeon, BuildDungeon);
		EngineHost.RegisterScene(1, LocalCoop, BuildLocalCoopSetup);
		// Script Execution Order: the pad flags are read from the device before the menus read them.
		EngineHost.SetExecutionOrder(typeof(HeroInputAxisHelper), -100);
	}

	// A root object with the given components.
	public static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			Add(go, t);
		return go;
	}

	/// <summary>
	/// Reuses a component of the type already on the object rather than adding a second one. While
	/// a scene is being built (between Begin and End), the first non-engine component of each type
	/// becomes that type's shared object.
	/// </summary>
	static Component Add(GameObject go, Type t)
	{
		Component c = go.GetComponent(t) ?? go.AddComponent(t);
		if (shared != null && !shared.ContainsKey(t) && !Engine(t))
			shared[t] = c;
		return c;
	}

	// A child object of the given components.
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		// Its components are added directly, not through Add, so they never become shared objects.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent(typeof(T)) as T;
	}

	// A prefab: an object out of the scene that Instantiate copies into it.
	public static GameObject Prefab(string name, params Type[] components)
	{
		// Like Child, its components never become shared. Parenting under prefabs keeps Wire from
		// giving them scene objects.
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			go.AddComponent(t);
		go.transform.parent = prefabs;
		return go;
	}

	// A child object of the owner, set on the owner's field of that name, carrying the field's type.
	public static Component Part(Component owner, string field)
	{
		// The field has to be public, or f is null and the next lines throw. A GameObject field
		// gets the child itself, and the call returns the child's transform so callers can use
		// .gameObject either way.
		FieldInfo f = owner.GetType().GetField(field);
		GameObject child = new GameObject(field);
		child.transform.parent = owner.transform;
		if (f.FieldType == typeof(GameObject))
		{
			f.SetValue(owner, child);
			return child.transform;
		}
		Component c = Add(child, f.FieldType);
		f.SetValue(owner, c);
		return c;
	}

	public static void Parts(Component owner, params string[] fields)
	{
		foreach (string field in fields)
			Part(owner, field);
	}

	static bool Engine(Type t)
	{
		return t.Assembly == typeof(UnityEngine.Object).Assembly;
	}

	// Engine types get the engine's blank placeholders, except colliders and rigidbodies.
	static bool Placeholder(Type t)
	{
		return Engine(t) && !typeof(Collider2D).IsAssignableFrom(t) && t != typeof(Rigidbody2D);
	}

	// Points every unset field of a shared type, on every script of the scene, at the shared object,
	// and every unset field whose type is a component on the script's own object at that component
	// (but those the scene leaves unset).
	static void Wire()
	{
		foreach (GameObject go in EngineHost.AllObjects())
		{
			// Scripts under prefabs are wired only from their own object and children, never from
			// the scene's shared objects.
			bool inScene = !go.transform.IsChildOf(prefabs);
			foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					// Skips fields that are not components, engine types left to placeholders,
					// fields already set (Unity's null check) and fields the scene marked to stay
					// unset.
					if (!typeof(Component).IsAssignableFrom(f.FieldType) || Placeholder(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) || EngineHost.IsLeftUnset(c, f.Name))
						continue;
					// Looks at the object and its children, inactive ones included. The script is
					// never pointed at itself.
					Component[] own = go.GetComponentsInChildren(f.FieldType, true);
					Component found = own.Length > 0 && own[0] != c ? own[0] : null;
					// Every shared entry is checked. When several types fit the field, the last
					// one matched wins.
					if (found == null && inScene)
						foreach (KeyValuePair<Type, Component> s in shared)
							if (f.FieldType.IsAssignableFrom(s.Key))
								found = s.Value;
					if (found != null && found != c)
						f.SetValue(c, found);
				}
		}
	}

	static void Begin()
	{
		// A fresh table per scene. The Prefabs container is itself made a prefab, so it stays out
		// of the scene.
		shared = new Dictionary<Type, Component>();
		prefabs = EngineHost.MakePrefab(new GameObject("Prefabs")).transform;
	}

	static void End()
	{
		// Wire runs only once every builder has run, so all shared objects are known. Clearing
		// shared stops later Add calls from registering anything.
		Wire();
		shared = null;
	}

	static void BuildDungeon()
	{
		Begin();
		// A GameInfo carried in from the coop setup takes precedence. Without one, the run has a
		// single keyboard player. The carried object was not added through Add, so it is
		// registered as shared by hand.
		GameObject newGameInfo = GameObject.Find("/NewGameInfo");
		if (newGameInfo == null)
		{
			GameInfo info = (GameInfo)Add(Root("GameInfo"), typeof(GameInfo));
			info.totalPlayers = 1;
			info.playerNames = new List<string> { "Player 1" };
			info.playerInputTypes = new List<LocalCoopSetupInputType> { LocalCoopSetupInputType.Keyboard };
		}
		else
			shared[typeof(GameInfo)] = Get<GameInfo>(newGameInfo);
		Root("ChallengeManager", typeof(ChallengeManager));
		Root("GameSaver", typeof(GameSaver));
		GameObject checker = Root("VersionChecker", typeof(VersionChecker));
		checker.tag = "VersionChecker";
		Get<VersionChecker>(checker).thisVersion = 303;
		Get<VersionChecker>(checker).dateText = "1 August 2026";
		Get<VersionChecker>(checker).latestVersionUrl = "file://" + System.IO.Path.Combine(AppContext.BaseDirectory, "web", "latestVersion.txt");
		GameObject cameras = Root("CameraContainer", typeof(CameraContainer));
		cameras.tag = "CameraContainer";
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.parent = cameras.transform;
		Add(camera, typeof(Camera));
		BuildUI();
		PrefabMaster prefabMaster = BuildPrefabs();
		Get<MyUI>(GameObject.Find("/UI")).prefabMaster = prefabMaster;
		GameInfo gameInfo = (GameInfo)shared[typeof(GameInfo)];
		// Always at least one hero, even with an empty input list. Heroes are named "Hero", "Hero
		// 2", "Hero 3" and so on, numbered from 1.
		for (int i = 0; i < Math.Max(1, gameInfo.playerInputTypes.Count); i++)
			BuildHero(i == 0 ? "Hero" : "Hero " + (i + 1), i + 1);
		BuildTouchControls(Get<MyUI>(GameObject.Find("/UI")));
		BuildLevelCreator(prefabMaster, Get<VersionChecker>(checker));
		BuildCombat(prefabMaster);
		BuildPickups(prefabMaster, Get<MyUI>(GameObject.Find("/UI")).poolManager);
		BuildItems(prefabMaster, Get<MyUI>(GameObject.Find("/UI")));
		End();
	}

	static void BuildUI()
	{
		GameObject uiObject = Root("UI", typeof(MyUI));
		MyUI ui = Get<MyUI>(uiObject);
		Add(uiObject, typeof(WaypointManager));
		ui.waypointManager = Get<WaypointManager>(uiObject);
		Parts(ui, "poolManager", "vm", "soundHelper", "devConsole", "combatLog", "interactionText", "newCanvas", "weaponWheel",
			"treasureChestPopUp", "homeTownManager", "punisher", "bigBlackScreenOverlay", "bloodOverlay", "damageIndicator",
			"playerHudManager", "playerColumnManager", "collectablesText", "heroCollectablesInstructions",
			"coinIconGlow", "keyIconGlow", "soulIconGlow", "bigRoomText", "intermissionText", "loadingBar", "highScoresGUI",
			"youHaveDied", "tutorial", "editControls", "inputDeviceReassigner", "fontManager", "fontSizeHelper", "levelUpSoulExplosion");
		Add(Part(ui, "roomName").gameObject, typeof(RoomNumber));
		Add(Part(ui, "challengeInfo").gameObject, typeof(RoomNumber));
		Add(Part(ui, "heroEquipmentText").gameObject, typeof(HeroEquipmentText));
		Part(ui.weaponWheel, "wheelObjectRectTransform").gameObject.SetActive(false);
		// the cutscene's black bars show only while a cutscene runs
		ui.cutsceneBlackBars = Child(uiObject, "cutsceneBlackBars");
		ui.cutsceneBlackBars.SetActive(false);
		BuildMenu(ui);
		// the parts that show their text on their own object
		foreach (Component c in new Component[] { ui.interactionText, ui.combatLog, ui.roomName.transform, ui.challengeInfo.transform, ui.collectablesText,
			ui.bigRoomText, ui.intermissionText, ui.heroEquipmentText.transform, ui.treasureChestPopUp })
			c.gameObject.AddComponent(typeof(GUIText));
		BuildEditControls(ui);
		BuildScreen(ui);
		BuildDeath(ui);
		// These start switched off, and only after the builders above have filled them.
		foreach (Component hidden in new Component[] { ui.combatLog, ui.youHaveDied, ui.levelUpSoulExplosion, ui.highScoresGUI, ui.editControls, ui.inputDeviceReassigner })
			hidden.gameObject.SetActive(false);
	}

	static PrefabMaster BuildPrefabs()
	{
		PrefabMaster p = (PrefabMaster)Add(Root("PrefabMaster"), typeof(PrefabMaster));
		p.defaultHair = Prefab("Hair", typeof(Hair), typeof(SpriteRenderer));
		p.treasureHunterOutfit = Prefab("Treasure Hunter Outfit", typeof(Outfit), typeof(SpriteRenderer));
		p.defaultShield = Prefab("Shield", typeof(Shield), typeof(SpriteRenderer));
		Shield shield = Get<Shield>(p.defaultShield);
		shield.prefabLocalScale = new Vector3(1, 1, 1);
		shield.textID = "DefaultShield";
		shield.shieldColliderPrefab = Prefab("ShieldCollider", typeof(ShieldCollider), typeof(BoxCollider2D));
		BuildShield(shield);
		p.axe = Weapon("Axe", "Axe", typeof(Axe));
		p.healthPotion = Prefab("HealthPotion", typeof(HealthPotion), typeof(SpriteRenderer));
		p.healthPotion.tag = "HealthPotion";
		((MassiveGuiPanelItemVars)p.healthPotion.AddComponent(typeof(MassiveGuiPanelItemVars))).itemName = "Health Potion";	// its name in the menus
		p.healthPotion.SetActive(false);	// saved off: a potion shows (and reads the attack key) only while equipped
		p.versionChecker = Prefab("VersionChecker", typeof(VersionChecker));
		p.newsParser = Prefab("NewsParser", typeof(NewsParser));
		return p;
	}

	static Hero BuildHero(string name, int number)
	{
		GameObject go = Root(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
		go.tag = "Hero";
		go.layer = 13;
		foreach (Type t in new Type[] { typeof(HeroIsWalking), typeof(HeroIsSpinning), typeof(HeroIsFlinching), typeof(HeroIsStealthed),
			typeof(HeroIsStunned), typeof(HeroIsWaypointing), typeof(HeroHealthWarning), typeof(RevivingAHero) })
			((Behaviour)go.AddComponent(t)).enabled = false;
		foreach (Type t in new Type[] { typeof(ObjectIsFlipping), typeof(ScreenIsShaking), typeof(Inventory), typeof(Vibrator), typeof(HeroInputAxisHelper) })
			go.AddComponent(t);
		// Enabled only while a flip runs; StartFlip turns it on.
		Get<ObjectIsFlipping>(go).enabled = false;
		Get<BoxCollider2D>(go).size = new Vector2(1, 2.5f);
		// 100 x 250 pixels at 100 pixels per unit gives 1 x 2.5 units, the same as the box
		// collider. The feet at -1.25 sit on its bottom edge.
		Get<SpriteRenderer>(go).sprite = Sprite.Create(new Texture2D(100, 250), new Rect(0, 0, 100, 250), new Vector2(0.5f, 0.5f), 100);
		GameObject feet = Child(go, "FeetFloorCollider", typeof(CircleCollider2D));
		feet.transform.localPosition = new Vector3(0, -1.25f, 0);
		Get<CircleCollider2D>(feet).radius = 0.25f;
		Get<CircleCollider2D>(feet).isTrigger = true;
		Child(go, "futureWallCheck").transform.localPosition = new Vector3(0.75f, 0, 0);
		Child(go, "futureWallBackCheck").transform.localPosition = new Vector3(-0.75f, 0, 0);
		// Hero is added after its check children so the Find calls below succeed.
		Hero hero = (Hero)go.AddComponent(typeof(Hero));
		hero.futureWallCheck = go.transform.Find("futureWallCheck").gameObject;
		hero.futureWallBackCheck = go.transform.Find("futureWallBackCheck").gameObject;
		// Only player 1 is the shared Hero, so scene fields of type Hero point at the first hero.
		if (number == 1)
			shared[typeof(Hero)] = hero;
		hero.player = new Player { number = number };
		hero.maxHealth = 100;
		hero.healthWarningThreshold = 0.25f;
		hero.attackRateLimit = 0.25f;
		hero.baseballGrenadeEmptyTarget = Child(go, "baseballGrenadeEmptyTarget");
		hero.baseballGrenadeEmptyTarget.transform.localPosition = new Vector3(6, 0, 0);
		hero.skinColor = Color.white;
		Part(hero, "neck");
		Get<HeroIsFlinching>(go).neck = hero.neck;
		BuildHeroHurt(hero);
		BuildHeroInteraction(hero);
		return hero;
	}

	static void BuildLevelCreator(PrefabMaster prefabMaster, VersionChecker checker)
	{
		GameObject go = Root("LevelCreator", typeof(LevelCreator), typeof(AudioSource));
		LevelCreator lc = Get<LevelCreator>(go);
		lc.prefabMaster = prefabMaster;
		lc.versionChecker = checker;
		BuildLevelPrefabs(prefabMaster, lc);
		lc.roomToCreate = BuildHome(prefabMaster);
		BuildTalk(prefabMaster, lc);
		// Wire leaves these two fields unset.
		EngineHost.LeaveUnset(lc, "currentLevelContainer", "containerToEnable");
	}

	static void BuildLocalCoopSetup()
	{
		Begin();
		BuildCoopSetupScene();
		End();
	}
}
