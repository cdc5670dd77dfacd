/*
 * Scene-wide registry of references to UI, audio, effect and manager objects, reached through the
 * static GetUI. GetUI finds the root object by path once and caches it. It swaps in a carried-over
 * GameInfo when one exists and publishes it as GameInfo.global. Awake calls GetUI, so the cache
 * and the global are set once this object wakes. The other methods toggle the corner GUIs and emit
 * fixed-size bursts from particle systems.
 */
using System;
using UnityEngine;

[Serializable]
public class MyUI : MonoBehaviour {
	/// <summary>
	/// Cached instance; once set, GetUI skips the scene search. Unity's overloaded truth test
	/// treats a destroyed instance as unset, so the next call searches again.
	/// </summary>
	[NonSerialized]
	static MyUI ui;

	public GameInfo gameInfo;
	public Hero hero;
	public PrefabMaster prefabMaster;
	public PoolManager poolManager;
	public VolumeManager vm;
	public SoundHelper soundHelper;
	public DevConsole devConsole;
	public GameObject steamManager;
	public GameObject achievementHelper;

	public MassiveGui massiveGui;
	public CombatLog combatLog;
	public InteractionText interactionText;
	public NewCanvas newCanvas;
	public WeaponWheel weaponWheel;
	public TreasureChestPopUp treasureChestPopUp;
	public HomeTownManager homeTownManager;
	public WaypointManager waypointManager;
	public Punisher punisher;
	public CameraContainer cameraContainer;
	public BigBlackScreenOverlay bigBlackScreenOverlay;
	public BloodOverlay bloodOverlay;
	public DamageIndicator damageIndicator;
	public GUITexture stunOverlay;
	public PlayerHudManager playerHudManager;
	public PlayerColumnManager playerColumnManager;

	public HeroCollectablesText collectablesText;
	public HeroCollectablesInstructions heroCollectablesInstructions;
	public GameObject heroEquipmentText;
	public HeroEquipmentTextFadeOut heroEquipmentTextFadeOut;
	public IconGlow coinIconGlow;
	public IconGlow keyIconGlow;
	public IconGlow soulIconGlow;
	public GameObject roomName;
	public GameObject challengeInfo;
	public BigRoomText bigRoomText;
	public IntermissionText intermissionText;
	public LoadingBar loadingBar;
	public GameObject cornerGUIs;
	public GameObject cutsceneBlackBars;

	public HighScoresGUI highScoresGUI;
	public YouHaveDied youHaveDied;
	public Tutorial tutorial;
	public EditControls editControls;
	public AudioSource editControlsCloseSound;
	public InputDeviceReassigner inputDeviceReassigner;
	public FontManager fontManager;
	public FontSizeHelper fontSizeHelper;

	public LevelUpSoulExplosion levelUpSoulExplosion;
	public ParticleSystem maxSoulsIncreasedSparkles;
	public ParticleSystem maxHealthIncreasedSparkles;
	public ParticleSystem attackPowerIncreasedSparkles;
	public ParticleSystem bloodSplash;
	public ParticleSystem conductorGhost;
	public ParticleSystem iceWandBoltExplosion;
	public ParticleSystem spikedClubExplosionParticles;

	// The scene's UI root is "/UI". A GameInfo brought over from LocalCoopSetup ("/NewGameInfo") replaces the scene's own, so that gameInfo and GameInfo.global are one object.
	public static MyUI GetUI() {
		if (!ui) {
			GameObject g = GameObject.Find("/UI");
			// No root object means null, and the cache stays empty so a later call retries.
			if (!g) return null;
			ui = g.GetComponent(typeof(MyUI)) as MyUI;
			GameObject newGameInfo = GameObject.Find("/NewGameInfo");
			if (newGameInfo) ui.gameInfo = newGameInfo.GetComponent(typeof(GameInfo)) as GameInfo;
			// The global is set only when a GameInfo exists; otherwise any earlier global is left
			// in place.
			if (ui.gameInfo) GameInfo.global = ui.gameInfo;
		}
		return ui;
	}

	public virtual void Awake() {
		GetUI();
	}

	public virtual void HideCornerGUIs() {
		cornerGUIs.SetActive(false);
	}

	public virtual void ShowCornerGUIs() {
		cornerGUIs.SetActive(true);
	}

	public virtual void EmitMaxHealthIncreasedSparkles() {
		maxHealthIncreasedSparkles.Emit(30);
	}

	public virtual void EmitAttackPowerIncreasedSparkles() {
		attackPowerIncreasedSparkles.Emit(30);
	}

	public virtual void EmitBloodSplashAtPosition(Vector3 position) {
		// Moves only x and y, so the splash keeps its current z whatever z the caller passes.
		bloodSplash.transform.position = new Vector3(position.x, position.y, bloodSplash.transform.position.z);
		bloodSplash.Emit(20);
	}
}
