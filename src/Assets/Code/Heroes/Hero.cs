/*
 * Runs one player-controlled hero: it reads input, moves the hero, resolves what the hero stands
 * on, and takes damage. Awake must run first. It registers the hero in ui.gameInfo.heroes, and the
 * co-op checks, CanDoStuff, ShakeScreen and the waypoint travel all loop over that list; it also
 * hands out the starting gear. Each frame Update moves the transform directly, undoes steps into
 * walls, starts jumps, and checks the one trigger under the hero. An Interact press acts on that
 * trigger; without one, the trigger's prompt is shown. Damage enters through DealDamage, and
 * Update calls Die once health reaches zero. Delayed steps are scheduled by method name with
 * Invoke.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using InControl;

/// <summary>
/// Subclass of Creature. health, maxHealth, isAlive, baseDamage, isFlinching and drinkingVial are
/// inherited and are read and written throughout this class.
/// </summary>
[Serializable]
public class Hero : Creature{
	[NonSerialized]
	public static int maxSoulsIncrement = 15;
	public InventoryItem inventoryItemHeldBeforePickingUpFlag;
	public GameObject soulPassagePoint;
	public Vibrator vibrator;
	public InputDevice inputDevice;
	public List<GameObject> colliderCornerPoints;
	public float timeFinishedWaypointing;
	public float attackRateLimit;
	public float timeLastAttacked;
	public float timeElapsedFromPreviousSavedGame;
	public bool wasLoadedFromSave;
	public HeroInputRateLimiter rateLimiter;
	public HeroInput input;
	public HeroInputAxisHelper inputAxisHelper;
	public Hero thisHero;
	public GameObject reviveTrigger;
	public Player player;
	public Merchant homeTownMerchant;
	public HeroStats stats;
	public EquipmentManager em;
	/// <summary>
	/// Awake rolls critChance and sets rarityChance. Each gear_ value is added on top of the
	/// matching base value in the damage, resistance, crit and movement-speed sums below.
	/// </summary>
	public Passives passives = new Passives();
	public int healthVialMultiplier;
	public int attackVialMultiplier;
	public int mysteryVialMultiplier;
	public HeroBuffs buffs;
	public ParticleSystem antiStunRings,antiStunRingFlakes;
	public int level;
	public GameObject redArrow;
	public Quaternion originalWeaponRotation;
	public GameObject fireballPrefab;
	public GameObject targetMonster;
	public GameObject coinPrefab;
	public GameObject bloodSplashPrefab;
	public AudioClip hitSound;
	public AudioSource hitAudioSource;
	public GameObject floatingTextPrefab;
	public GameObject cameras;
	public float screenShakeStart;
	public float screenShakeStop;
	public Shield shield;
	public AudioClip shieldBlockSound;
	public GameObject shieldBlockSparkPrefab;
	public float timeLastPressedA;
	public float timeLastPressedD;
	public GameObject bombPrefab;
	/// <summary>
	/// Recorded in Update before the hero moves. A failed wall check snaps back to it, and
	/// fakeVelocity is measured from it.
	/// </summary>
	public Vector3 previousPosition;
	/// <summary>
	/// Units per second, taken from the frame's change in transform position. Walking edits the
	/// position directly, so the Rigidbody2D velocity does not reflect horizontal movement.
	/// </summary>
	public Vector3 fakeVelocity;
	public BloodOverlay bloodOverlay;
	public float baseMoveSpeed;
	public ActionSlot selectedActionSlot;
	public HeartBar heartBar;
	public GUIText bigRedText;
	public InteractionText interactionText;
	public GameObject rightArm,leftArm;
	public GUIText healthText;
	public ParticleSystem heartSparkles;
	public SpriteRenderer heartGradient;
	public ParticleSystem soulDust,soulDustRed,soulDustGreen,soulDustPurple;
	public AudioSource soulDustSound;
	public SpriteRenderer soulGradient;
	public AudioSource coinSound;
	public ParticleSystem feetDust;
	public AudioSource footstepSound,
		elevatorFootstepSound;
	public ParticleSystem jumpSparks;
	public Vector3 jumpSparksOrigForward;
	public GameObject feetPosition;
	public AudioSource keyPickupSound;
	public AudioSource healthWarningSound;
	public LevelCreator levelCreator;
	/// <summary>
	/// Each cage or locked-block unlock spends one key. UpdateCollectablesText shows the count.
	/// </summary>
	public int smallKeys;
	public int souls;
	public int maxSouls;
	public int coins;
	public AudioSource lightningBlockSound;
	public AudioSource shieldBlockAudioSource;
	public GameObject futureWallCheck,futureWallBackCheck;
	public bool isStunned;
	public GameObject neck;
	public ParticleSystem ogreStunParticles;
	/// <summary>
	/// While any hero holds a conversation, CanDoStuff returns false for every hero.
	/// </summary>
	public Conversation currentConversation;
	public ParticleSystem waypointSwirls;
	/// <summary>
	/// While this is true, CanTakeDamage is false, DealDamage returns 0 and CanDoStuff blocks
	/// actions. A waypointing hero also fails the co-op "everyone on the waypoint" check.
	/// </summary>
	public bool isWaypointing;
	public MyUI ui;
	public HeroDrippingHydraVomit drippingHydraVomit;
	public AudioSource starGetSound;
	public ParticleSystem starSparklesGet;
	public AudioSource keyRequiredSound;
	public Inventory inventory;
	public int flagsTurnedIn;
	public GameObject baseballGrenadeEmptyTarget;
	public AudioSource maxHealthIncreaseSound;
	public AudioSource soulsAreMaxedOutAudio;
	/// <summary>
	/// timeSpawned is set in Awake and timeDied in Die.
	/// </summary>
	public float timeSpawned,timeDied;
	public int roomsCleared;
	public CutsceneController cutsceneController;
	public HeroItemGet itemGet;
    public HealthPotionSwirls healthPotionSwirls;
	/// <summary>
	/// A fraction of maxHealth. With maxHealth 100 and a threshold of 0.25, HealthIsLow is true at
	/// 25 health or below.
	/// </summary>
	public float healthWarningThreshold;
	public ParticleSystem iceWandFloatySparkles;
	public bool isUsingFlamethrower;
	public int kittensSacrificed;
	public int eventsCompleted;
	public AudioSource healthGlobePickupSound;
	public ParticleSystem healthGlobeHealingParticles;
    
    public Color skinColor;
    public Hat hat;
    public Hair hair;
    public Outfit outfit;
    public Pants pants;
    public SpriteRenderer rightSleeve;
    public SpriteRenderer leftSleeve;
    public SpriteRenderer head;
    
    public bool isStealthed;
    public HeroIsStealthed stealthComponent;
    public SpriteRenderer eyesWhite;
    public ParticleSystem emeraldStealthSmoke,emeraldStealthSmoke2;
    public SpriteRenderer emeraldDaggerGlow;
    
    public GameObject soulGroupPoint;
    /// <summary>
    /// The level-up statue only starts when this list has at least one entry.
    /// </summary>
    public List<SoulGroup> soulGroups = new List<SoulGroup>();
    public int soulGroupsTurnedIn;
    
    public float timeLastHit;
	
	public KeybindHelper keybindHelper;
	public RevivingAHero revivingAHero;
	public ReviveBar reviveBar;
	public HeroMultiplayerGlow multiplayerGlow;
	public SpriteHitFlasher skinSpriteFlasher;
	public AudioSource revivalTune;
	/// <summary>
	/// Awake nulls both mobile areas when the button area's object is inactive. From then on a
	/// non-null mobileButtonArea means touch controls: it hides the keyboard key hint and takes
	/// part in the shield and achievement checks.
	/// </summary>
	public MobileMovementArea mobileMovementArea;
	public MobileButtonArea mobileButtonArea;
	/// <summary>
	/// Both flags are cleared at the end of every DealDamage call. A flag therefore only counts if
	/// it is set before the DealDamage call for the same hit.
	/// </summary>
	public bool hitByGrenade;
	public bool hitByRocketLauncher;
	public bool needToSpawnChestWithWeapon;
	public AudioSource healthRegenSound;
	public AudioSource healthOnKillSound;
    
    /// <summary>
    /// Needs the cheat lines hidden and no kittens sacrificed. On top of that it needs one of:
    /// ui.steamManager, a mobile button area plus an object tagged GameCenterAuthenticated, or an
    /// object tagged LOCAL_ACHIEVEMENT_MANAGER.
    /// </summary>
    public override bool CanSubmitAchievements() {
        return ((ui.steamManager || (mobileButtonArea && GameObject.FindWithTag("GameCenterAuthenticated"))) && !ui.devConsole.cheatLines.gameObject.activeSelf && kittensSacrificed==0) || ((GameObject.FindWithTag("LOCAL_ACHIEVEMENT_MANAGER")) && !ui.devConsole.cheatLines.gameObject.activeSelf && kittensSacrificed==0);
    }
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so auto-equip is off until the setting is
	/// stored as 1.
	/// </summary>
	public static bool AutoEquipBetterLoot() {
        return (PlayerPrefs.GetInt("AutoEquipBetterLoot")==1);
    }
	
	public override bool TattieBogle() {
		return false;
	}
	/// <summary>
	/// Only zeroes health; the next Update notices health &lt;= 0 while isAlive and calls Die.
	/// </summary>
	public override void SlayFromDemo() {
		health=0;
	}
	/// <summary>
	/// Adds the hero base, the weapon base and the gear base, plus the bonuses for the first
	/// matching weapon type in the chain. Example: hero 0 + axe 5 + gear 2 + axe bonus 3 + melee
	/// bonus 1 = 11. A weapon of none of the listed types gets only the three bases. A non-weapon
	/// item (a potion, say) returns the hero's baseDamage alone.
	/// </summary>
	public override int GetCurrentBaseDamageWithWeapon() {
		if (inventory.equippedItem.GetComponent(typeof(Weapon2))) {
			Weapon2 w=(Weapon2)inventory.equippedItem.GetComponent(typeof(Weapon2));
			int totalDamage=baseDamage+w.baseDamage+passives.gear_baseDamage;
			if (w.GetComponent(typeof(Axe))) totalDamage+=passives.gear_axeDamage+passives.gear_meleeDamage;
			else if (w.GetComponent(typeof(BaseballGrenade))) totalDamage+=passives.gear_grenadeDamage+passives.gear_explosionDamage;
			else if (w.GetComponent(typeof(EmeraldDagger))) totalDamage+=passives.gear_emeraldDaggerDamage+passives.gear_meleeDamage;
			else if (w.GetComponent(typeof(Flamethrower))) totalDamage+=passives.gear_flamethrowerDamage;
			else if (w.GetComponent(typeof(Katana))) totalDamage+=passives.gear_katanaDamage+passives.gear_meleeDamage;
			else if (w.GetComponent(typeof(IceWand))) totalDamage+=passives.gear_iceWandDamage;
			else if (w.GetComponent(typeof(RocketLauncher))) totalDamage+=passives.gear_rocketLauncherDamage+passives.gear_explosionDamage;
			return totalDamage;
		} else return baseDamage;
	}
	/// <summary>
	/// Changes the spendable balance and the lifetime stat together, so the stat keeps counting
	/// even after coins are spent.
	/// </summary>
	public override void GiveCoins(int amount) {
		coins+=amount;
		stats.coinsEarned+=amount;
	}
	public override void SpendCoins(int amount) {
		coins-=amount;
		stats.coinsSpent+=amount;
	}
	/// <summary>
	/// player.number is 1-based, so player 1 reads slot 0.
	/// </summary>
	public override LocalCoopSetupInputType GetPlayerInputType() {
		return ui.gameInfo.playerInputTypes[player.number-1];
	}
	/// <summary>
	/// Damage is refused while waypointing, after death, and while the big black overlay is fully
	/// shown.
	/// </summary>
	public override bool CanTakeDamage() {
		return !isWaypointing && isAlive && health>0 && ui.bigBlackScreenOverlay.state!=BigBlackScreenOverlayState.ShowingOverlay;
	}
	/// <summary>
	/// Plays only if no hero's copy of the clip is already playing. This avoids stacked clips and
	/// overlapping volume restores.
	/// </summary>
	public override void PlaySoulsAreMaxedOutAudio() {
		bool shouldPlayAudio=true;
		foreach(Hero hero in ui.gameInfo.heroes) {
			if (hero.soulsAreMaxedOutAudio.isPlaying) {
				shouldPlayAudio=false;
				break;
			}
		}
		if (shouldPlayAudio) {
			// Everything else is ducked to a quarter volume. This clip ignores the listener volume
			// and so stays at full level.
			AudioListener.volume=0.25f;
			soulsAreMaxedOutAudio.ignoreListenerVolume=true;
			ui.vm.PlaySoundEffect(soulsAreMaxedOutAudio);
			// Invoked by name, so renaming RestoreAudioListenerVolume silently breaks the restore.
			// The extra 0.15 s lets the clip finish before other audio comes back.
			Invoke("RestoreAudioListenerVolume",soulsAreMaxedOutAudio.clip.length+0.15f);
		}
	}
	public override void RestoreAudioListenerVolume() {
		AudioListener.volume=1;
	}
	/// <summary>
	/// Looks first for a root object named Hero, then falls back to the first object tagged Hero.
	/// In co-op this yields a single hero, not all of them.
	/// </summary>
	public static Hero GetHero() {
		GameObject g=GameObject.Find("/Hero");
		if (!g) g=GameObject.FindGameObjectWithTag("Hero");
		return g.GetComponent(typeof(Hero)) as Hero;
	}
	/// <summary>
	/// A stealthed hero is never in view. Otherwise a 2D linecast runs from fromPoint to the hero's
	/// position on layer mask 1, and any hit tagged Block hides the hero. Other colliders on the
	/// line do not.
	/// </summary>
	public override bool IsInViewFromPosition(Vector3 fromPoint) {
		if (isStealthed) return false;
		bool inView=true;
		RaycastHit2D[] hit=Physics2D.LinecastAll(new Vector2(fromPoint.x,fromPoint.y),new Vector2(transform.position.x,transform.position.y),1);
		for(int i=0; i<hit.Length; i++) {
			if (hit[i]) {
                if (hit[i].transform.gameObject.tag=="Block") {
                    inView=false;
                    break;
                }
            }
		}
		return inView;
	}
	/// <summary>
	/// Runs the setup every other member depends on. ui and levelCreator are looked up before input
	/// and the GUI are initialised, and the hero joins ui.gameInfo.heroes before the co-op check
	/// reads the list's count. The starting loadout is equipped before health is set, and health is
	/// set only after the challenge may have overridden maxHealth.
	/// </summary>
	public override void Awake() {
		
		// An inactive mobile button area means touch controls are not in use. Its objects are
		// disabled and both references dropped, so later "if (mobileButtonArea)" checks treat this
		// hero as non-mobile.
		if (mobileButtonArea && !mobileButtonArea.gameObject.activeSelf) {
			mobileButtonArea.DisableGameObjects();
			mobileMovementArea=null;
			mobileButtonArea=null;
		}
		
		thisHero=GetComponent(typeof(Hero)) as Hero;
		Cursor.visible=false;
		timeSpawned=Time.time;
		level=1;
		baseDamage=0;
		
		maxSouls=maxSoulsIncrement;
		
		// Random.Range with ints excludes the upper bound, so the base crit chance is 1 to 5
		// percent.
		passives.critChance=UnityEngine.Random.Range(1,6);
		passives.rarityChance=0.333f;
		
		ui=MyUI.GetUI();
		levelCreator=LevelCreator.GetLevelCreator();
		input.Init(thisHero,false);
		ui.massiveGui.Init(thisHero);
        ui.gameInfo.heroes.Add(thisHero);
        
		// n is this hero's 1-based position in the list. The second hero to wake gets "Edit
		// Controls for Player 2..." in the left panel.
		if (GameObject.FindWithTag("KEYBOARD_COOP") && ui.gameInfo.heroes.Count>1) {
			int n=ui.gameInfo.heroes.IndexOf(thisHero)+1;
			MassiveGuiPanelItem editControlsItem=ui.massiveGui.leftPanel.CreateItem("Edit Controls for Player "+n+"...","#ffffff","Edit the keyboard mappings for Player "+n+".",null,ui.massiveGui.keyboardCoopControls_ChoosePlayerCat,null);
			editControlsItem.actionText="Edit controls for Player "+n;
			editControlsItem.mobileActionText="Edit Controls";
			editControlsItem.action=MassiveGuiPanelItemAction.EditControlsForKeyboardCoopPlayer;
			editControlsItem.keyboardCoopHero=thisHero;
		}
		
		string welcome=("Welcome to Tallowmere version "+levelCreator.versionChecker.thisVersion+levelCreator.versionChecker.subPoint+".  Please enjoy your stay.");
		ui.combatLog.AddEntryWithTextures(welcome,ui.combatLog.wallTexture,ui.combatLog.wallTexture,ui.combatLog.wallTexture);
		
		
		// The overlay is hidden here only when there is no level creator and no QUICK_RESTART
		// object.
		if (!levelCreator && !GameObject.FindWithTag("QUICK_RESTART")) ui.bigBlackScreenOverlay.HideOverlay(thisHero);

		souls=0;
		isAlive=true;
		smallKeys=0;
		coins=0;
		jumpSparksOrigForward=jumpSparks.transform.forward;
		// Each piece of the starting kit is instantiated from PrefabMaster, given random
		// attributes at level 1 where it has an EquipmentAttributes, then equipped. The GUI item
		// lists are refreshed after the outfit and shield are on.
		PrefabMaster p=PrefabMaster.GetPrefabMaster();
		Hair defaultHair=(Hair)(UnityEngine.Object.Instantiate(p.defaultHair) as GameObject).GetComponent(typeof(Hair));
		defaultHair.Equip(thisHero);
		Outfit o=(Outfit)(UnityEngine.Object.Instantiate(p.treasureHunterOutfit) as GameObject).GetComponent(typeof(Outfit));
		EquipmentAttributes ea=(EquipmentAttributes)o.gameObject.AddComponent(typeof(EquipmentAttributes));
		ea.AssignRandomAttributes(1,thisHero);
		o.Equip(thisHero);
		Shield s=(Shield)(UnityEngine.Object.Instantiate(p.defaultShield) as GameObject).GetComponent(typeof(Shield));
		EquipmentAttributes shieldAttributes=(EquipmentAttributes)s.gameObject.AddComponent(typeof(EquipmentAttributes));
		shieldAttributes.panelIconTexture=ui.massiveGui.defaultShieldTexture;
		shieldAttributes.AssignRandomAttributes(1,thisHero);
		s.Equip(thisHero);
		ui.massiveGui.UpdateWeaponItems();
		ui.massiveGui.UpdateOutfitItems();
		ui.massiveGui.UpdateShieldItems();
		ui.massiveGui.UpdatePotionItems();
		ui.massiveGui.UpdateHeadgearItems();
		// Turned off while the starting items are added, so they do not trigger the acquisition
		// speech, and turned back on after the loadout.
		inventory.playAcquiredSpeech=false;
		Axe a=(Axe)(UnityEngine.Object.Instantiate(p.axe) as GameObject).GetComponent(typeof(Axe));
		EquipmentAttributes axeAttributes=(EquipmentAttributes)a.gameObject.AddComponent(typeof(EquipmentAttributes));
		axeAttributes.panelIconTexture=ui.massiveGui.axeTexture;
		axeAttributes.AssignRandomAttributes(1,thisHero);
		inventory.AddItemToInventory(a);
		
		// The 100-health challenge starts without a health potion; its maxHealth is fixed to 100
		// further down.
		if (ChallengeManager.Get().currentChallenge.type!=ChallengeType.OneHundredHealthChallenge) {
			HealthPotion hp=(HealthPotion)(UnityEngine.Object.Instantiate(p.healthPotion) as GameObject).GetComponent(typeof(HealthPotion));
			inventory.AddItemToInventory(hp);
			
		}
		// The axe is equipped first. Under the spiked club challenge the club is then added and
		// equipped, so it ends up as the held weapon.
		inventory.Equip(a.gameObject,false);
		if (ChallengeManager.Get().currentChallenge.type==ChallengeType.SpikedClubChallenge) {
			SpikedClub sc=(SpikedClub)(UnityEngine.Object.Instantiate(p.spikedClub) as GameObject).GetComponent(typeof(SpikedClub));
			((EquipmentAttributes)sc.gameObject.AddComponent(typeof(EquipmentAttributes))).AssignRandomAttributes(1,thisHero);
			inventory.Equip(inventory.AddItemToInventory(sc),false);
		}
		inventory.playAcquiredSpeech=true;
		inventory.UpdateEquipmentText(true);

		isFlinching=false;
		baseMoveSpeed=6;
		// Must precede health=maxHealth, so the hero starts at full health of the challenge's cap.
		if (ChallengeManager.Get().currentChallenge.type==ChallengeType.OneHundredHealthChallenge) maxHealth=100;
		health=maxHealth;
		
		if (!interactionText) interactionText=ui.interactionText;
		UpdateCollectablesText();
		isStunned=false;
		
		bloodOverlay=ui.bloodOverlay;
	}
	/// <summary>
	/// Every Awake in the scene finishes before any Start, so the first hero's canvas text exists
	/// to borrow when this hero has none of its own.
	/// </summary>
	public override void Start() {
		HeroCollectablesText.UpdateSoulText(thisHero);
		if (!interactionText.canvasText) interactionText.canvasText=ui.gameInfo.heroes[0].interactionText.canvasText;
	}
	/// <summary>
	/// Jump sound pitch is 1.02 when spinning, 0.95 with the shield raised, else 1. Volume is 1, or
	/// 0.5 when stealthed, then scaled by sfxLevel*0.1; at sfxLevel 10 it plays at full volume.
	/// Sparks are skipped while stealthed.
	/// </summary>
	public override void DoJumpEffects(bool playSound) {
		if (playSound) {
			if (GetComponent<HeroIsSpinning>().enabled) GetComponent<AudioSource>().pitch=1.02f;
			else GetComponent<AudioSource>().pitch=shield.IsRaised()?0.95f:1;
			GetComponent<AudioSource>().volume=isStealthed?0.5f:1;
			GetComponent<AudioSource>().volume*=(ui.vm.sfxLevel*0.1f);
			GetComponent<AudioSource>().Play();
		}
		if (!isStealthed) {
			// The sparks take the sign of the hero's x scale, so they mirror with the hero's
			// facing.
			if (transform.localScale.x<0) jumpSparks.transform.localScale=new Vector3(-1,jumpSparks.transform.localScale.y,jumpSparks.transform.localScale.z);
			else jumpSparks.transform.localScale=new Vector3(1,jumpSparks.transform.localScale.y,jumpSparks.transform.localScale.z);
			jumpSparks.transform.forward=jumpSparksOrigForward;
			SpriteRenderer s=(SpriteRenderer)GetComponent(typeof(SpriteRenderer));
			// Placed at the bottom of the hero's sprite bounds, so the sparks come from the feet.
			// A raised shield emits 15 particles instead of 30.
			jumpSparks.transform.position=new Vector3(transform.position.x,transform.position.y+s.sprite.bounds.min.y,0);
			jumpSparks.Emit(shield.IsRaised()?15:30);
		}
	}
	/// <summary>
	/// A lone hero can always use the keyboard. In co-op only the player whose input type is
	/// Keyboard can.
	/// </summary>
	public override bool CanUseKeyboard() {
		return ui.gameInfo.heroes.Count<2 || GetPlayerInputType()==LocalCoopSetupInputType.Keyboard;
	}
    /// <summary>
    /// Per-frame order: death check, pause or dead early-out, velocity sample, speed, walking, wall
    /// block, jump, interaction. The interaction part only runs when CanDoStuff allows. A RhinoCat
    /// laxative scene or the mourning scene returns from Update straight after starting.
    /// </summary>
    public override void Update() {
		
		// Die sets isAlive false, so the early-out below then runs on the same frame.
		if (isAlive && health<=0) Die();
		// While paused or dead the prompts are hidden. The singleplayer box is only used with
		// exactly one hero.
		if (Time.timeScale<=0 || !isAlive) {
			interactionText.gameObject.SetActive(false);
			if (ui.gameInfo.heroes.Count==1) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
			return;
		}
		// Time.deltaTime is not 0 here, because a zero or negative timeScale already returned
		// above.
		fakeVelocity=(transform.position-previousPosition)/Time.deltaTime;
		previousPosition=transform.position;
		if (health>maxHealth) health=maxHealth;

		// The flamethrower counts as in use only while it is equipped, the shield is down and
		// Attack is held.
		if (inventory.equippedItem.GetComponent(typeof(Flamethrower)) && !shield.IsRaised() && HeroInput.GetAction(MimAction.Attack,thisHero)) isUsingFlamethrower=true;
		else isUsingFlamethrower=false;
		
		// gear_movementSpeed is a percentage. At 20, the speed is 6 + 6*0.2 = 7.2 units per
		// second.
		float totalItemMovePercent=(passives.gear_movementSpeed*1f/100f);
		float totalItemMoveSpeed=baseMoveSpeed+(baseMoveSpeed*totalItemMovePercent);
        
		// Only the first matching slowdown applies. Flinching at 7.2 gives 1.44; the flamethrower
		// gives 3.6; the stealth-kill zoom gives 5.4.
		if (isFlinching) totalItemMoveSpeed*=0.2f;
        else if (isUsingFlamethrower) totalItemMoveSpeed*=0.5f;
        else if (ui.cameraContainer.stealthKillZoom.zoomingIn) totalItemMoveSpeed*=0.75f;
		
        // When the hero can't act, walking stops and the prompts hide; no movement, jump or
        // interaction is read.
        if (!CanDoStuff()) {
            if (GetComponent<HeroIsWalking>().enabled) GetComponent<HeroIsWalking>().enabled=false;
			if (interactionText.gameObject.activeSelf) interactionText.gameObject.SetActive(false);
			if (ui.gameInfo.heroes.Count==1 && ui.newCanvas.singleplayerInteractionBox.activeSelf) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
        } else {
            SpikedClub club=(SpikedClub)inventory.equippedItem.GetComponent(typeof(SpikedClub));
            bool A=false;
            bool D=false;
            // No movement input is read while the weapon wheel is open or the spiked club is
            // raised. A and D then stay false, so the wall check and walking logic below see no
            // input.
            if (!ui.weaponWheel.IsActive()) {
                if (!club || !club.clubIsUp) {
                    A=HeroInput.GetAction(MimAction.MoveLeft,thisHero);
                    D=HeroInput.GetAction(MimAction.MoveRight,thisHero);
                    if (A && !D) {
                        GetComponent<Rigidbody2D>().velocity=new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
						// Each key zeroes horizontal Rigidbody2D velocity and moves the transform
						// directly. A raised shield halves the step and also keeps the hero from
						// turning around.
						transform.position=new Vector3(transform.position.x-((shield.IsRaised())?(totalItemMoveSpeed/2)*Time.deltaTime:totalItemMoveSpeed*Time.deltaTime),transform.position.y,transform.position.z);
                        if (!shield.IsRaised()) {if (A && !GetComponent<ObjectIsFlipping>().enabled) GetComponent<ObjectIsFlipping>().FlipToNegative();}
                    }
                    if (D && !A) {
                        GetComponent<Rigidbody2D>().velocity=new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
						transform.position=new Vector3(transform.position.x+((shield.IsRaised())?(totalItemMoveSpeed/2)*Time.deltaTime:totalItemMoveSpeed*Time.deltaTime),transform.position.y,transform.position.z);
                        if (!shield.IsRaised()) {if (D && !GetComponent<ObjectIsFlipping>().enabled) GetComponent<ObjectIsFlipping>().FlipToPositive();}
                    }
				}
            }
            bool blockMoveKeyPress=false;
            if (A || D) {
                GameObject g=null;
                // Moving backwards (facing right with A, or facing left with D) probes
                // futureWallBackCheck; otherwise futureWallCheck is probed.
                if ((transform.localScale.x>=0 && A) || (transform.localScale.x<0 && D)) g=futureWallBackCheck;
                else g=futureWallCheck;
                Collider2D col=Physics2D.OverlapPoint(g.transform.position,1);
                // The object named TheCage is tagged Block but is let through.
                if (col && col.gameObject.tag=="Block" && col.gameObject.name!="TheCage") {
                    blockMoveKeyPress=true;
					// previousPosition was stored before this frame's step, so this undoes exactly
					// the step taken above.
					transform.position=previousPosition;
                    if (GetComponent<HeroIsWalking>().enabled) GetComponent<HeroIsWalking>().enabled=false;
                }
            }
			
            // The walking animation turns on when exactly one direction is held. It turns off when
            // that key is released or when both or neither are held.
            if (!blockMoveKeyPress) {
                bool stoppedMovingRight=HeroInput.GetActionUp(MimAction.MoveRight,thisHero);
                bool stoppedMovingLeft=HeroInput.GetActionUp(MimAction.MoveLeft,thisHero);
				if (D && !A) {
					if (!GetComponent<HeroIsWalking>().enabled) GetComponent<HeroIsWalking>().enabled=true;
				} else if (stoppedMovingRight && !A) GetComponent<HeroIsWalking>().enabled=false;
				if (A && !D) {
					if (!GetComponent<HeroIsWalking>().enabled) GetComponent<HeroIsWalking>().enabled=true;
				} else if (stoppedMovingLeft && !D) GetComponent<HeroIsWalking>().enabled=false;
				if (GetComponent<HeroIsWalking>().enabled && ((!A && !D) || (A && D))) GetComponent<HeroIsWalking>().enabled=false;
            }
            
            // Jump is ignored while the club is raised. The force depends on state: 775 normally,
            // 581.25 (three quarters) during the stealth-kill zoom, 387.5 (half) with the shield
            // raised or the flamethrower in use.
            if (HeroInput.GetActionDown(MimAction.Jump,thisHero)) {
                if (!club || !club.clubIsUp) {
                    // Unstealth is called only when the hero is not stealthed, so jumping does not
                    // break stealth.
                    if (!isStealthed) stealthComponent.Unstealth();
                feetDust.enableEmission=false;
                float jumpHeight=0;
                if (shield.IsRaised() || isUsingFlamethrower) jumpHeight=387.5f;
                else if (ui.cameraContainer.stealthKillZoom.zoomingIn) jumpHeight=581.25f;
                else jumpHeight=775;
				
				// Vertical velocity is zeroed before the impulse, so a jump while falling gets the
				// full height. A held but unused flamethrower also loses horizontal speed.
				GetComponent<Rigidbody2D>().velocity=new Vector2(GetComponent<Rigidbody2D>().velocity.x,0);
				if (!isUsingFlamethrower && inventory.equippedItem.GetComponent(typeof(Flamethrower))) GetComponent<Rigidbody2D>().velocity=new Vector2(0,GetComponent<Rigidbody2D>().velocity.y);
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0,jumpHeight));
				stats.jumps++;
                // A stealthed hero always spins. Otherwise the hero spins on about a third of
                // jumps (random value at most 0.333), and only when not already spinning, the
                // shield is down, and no flamethrower or flag banner is held.
                if (isStealthed || (!GetComponent<HeroIsSpinning>().enabled && !shield.IsRaised() && !(UnityEngine.Random.Range(0f,1f)>0.333f) && !inventory.equippedItem.GetComponent(typeof(Flamethrower)) && !inventory.equippedItem.GetComponent(typeof(FlagBanner)))) Spin();
                
				DoJumpEffects(true);
                }
			}
			// Only one slot is filled, so only the first collider found under the hero's position,
			// on the given layer mask, is considered.
			Collider2D[] colliders=new Collider2D[1];
			int n=Physics2D.OverlapPointNonAlloc(new Vector2(transform.position.x,transform.position.y),colliders,8388608);
			// && binds tighter than ||. The branch runs when the weapon wheel is open and showing
			// (with no flag banner held), or when a collider was found. In both cases it is
			// skipped for 0.5 s after a waypoint trip ends.
			if ((ui.weaponWheel.wheelObjectRectTransform.gameObject.activeSelf && !ui.weaponWheel.hiding && inventory.equippedItem.gameObject.tag!="FlagBanner" || n>0) && !(Time.time-thisHero.timeFinishedWaypointing<0.5f)) {
					TreasureChest chest=null;
					// An Interact press acts here. Without a press the else branch builds the
					// prompt for the same target.
					if (HeroInput.GetActionDown(MimAction.Interact,thisHero)) {
						// The open weapon wheel takes priority over any object underfoot: Interact
						// switches it between Normal and Edit mode.
						if (ui.weaponWheel.wheelObjectRectTransform.gameObject.activeSelf && !ui.weaponWheel.hiding && inventory.equippedItem.gameObject.tag!="FlagBanner") {
							if (ui.weaponWheel.mode==WeaponWheelMode.Normal) ui.weaponWheel.ActivateEditMode();
							else if (ui.weaponWheel.mode==WeaponWheelMode.Edit) ui.weaponWheel.ExitEditMode();
						} else {
							// Dispatch is by the collider's tag. The hero, cage, quest giver and
							// flag components sit on the collider's parent; the other components
							// sit on the collider's own object.
							string tag=colliders[0].gameObject.tag;
							if (tag=="DeadHero") {
								Hero deadHero=((Hero)colliders[0].gameObject.transform.parent.gameObject.GetComponent(typeof(Hero)));
								if (!deadHero.reviveBar.gameObject.activeSelf) revivingAHero.BeginRevivingHero(deadHero);
							}
							else if (tag=="LevelUpStatue") {
								LevelUpStatue statue=((LevelUpStatue)colliders[0].gameObject.GetComponent(typeof(LevelUpStatue)));
								if (!statue.isBusy) {
									vibrator.AddVibration(0.4f,0.1f);
									// A statue that is busy ignores the press. With no soul group
									// the press only shakes the screen and plays the key-required
									// sound.
									if (thisHero.soulGroups.Count>0) statue.StartSequence(thisHero);
									else {
										ShakeScreen();
										ui.vm.PlaySoundEffect(keyRequiredSound);
									}
								}
							}
							else if (tag=="PixelKittenBasket") {
								if (ChallengeManager.Get().currentChallenge.type!=ChallengeType.Zen) {
									ShakeScreen();
									ui.vm.PlaySoundEffect(keyRequiredSound);
								} else {
									stealthComponent.Unstealth();
									PixelKittenBasket pkb=(PixelKittenBasket)colliders[0].gameObject.GetComponent(typeof(PixelKittenBasket));
									pkb.SacrificeAKitten();
								}
							} else if (tag=="ButtonsController") {
								stealthComponent.Unstealth();
								ControllerSetup cs=(ControllerSetup)colliders[0].gameObject.GetComponent(typeof(ControllerSetup));
								cs.Begin(thisHero);
							}
							else if (tag=="VsyncTerminal") {
								vibrator.AddVibration(0.4f,0.1f);
								VsyncTerminal vt=(VsyncTerminal)colliders[0].gameObject.GetComponent(typeof(VsyncTerminal));
								vt.ToggleVsync();
							}
							else if (tag=="CageUnlockTrigger") {
								vibrator.AddVibration(0.4f,0.1f);
								// A key is spent only when the hero has one; the cage then opens
								// through the QuestGiver on the trigger's parent.
								if (smallKeys!=0) {
									smallKeys--;
									stealthComponent.Unstealth();
									UpdateCollectablesText();
									QuestGiver qg=(QuestGiver)colliders[0].gameObject.transform.parent.GetComponent(typeof(QuestGiver));
									qg.EscapeFromCage();
								}
								else {
									ui.vm.PlaySoundEffect(keyRequiredSound);
									ShakeScreen();
								}
							} else if (tag=="FinaleTrigger") {
								stealthComponent.Unstealth();
								// The trigger's collider is disabled before the scene starts, so a
								// second press cannot restart it.
								colliders[0].gameObject.GetComponent<BoxCollider2D>().enabled=false;
								((FinaleCC)GameObject.FindWithTag("FinaleCC").GetComponent(typeof(FinaleCC))).StartScene(thisHero);
							} else if (tag=="MrBigguns") {
								stealthComponent.Unstealth();
								((GoGetLaxativeFromTownCCTrigger)colliders[0].gameObject.GetComponent(typeof(GoGetLaxativeFromTownCCTrigger))).Engage(thisHero);
							} else if (tag=="ElevatorButtonPanel") {
								vibrator.AddVibration(0.4f,0.1f);
								ElevatorButtonPanel ebp=(ElevatorButtonPanel)colliders[0].gameObject.GetComponent(typeof(ElevatorButtonPanel));
								ebp.Activate(thisHero);
							}
							else if (tag=="LevelUpVial") {
								LevelUpVial v=((LevelUpVial)colliders[0].gameObject.GetComponent(typeof(LevelUpVial)));
								// Only an Idle vial can be consumed. A punishment that bans its
								// colour rejects it with a shake, the key-required sound and
								// floating text.
								if (v.state==LevelUpVialState.Idle) {
									bool canConsume=true;
									LevelUpVialType vialType=v.vialType;
									if (vialType==LevelUpVialType.MaxHealth) {
										if (ui.punisher.finalPunishments.NoRedLevelUpVials()) {
											canConsume=false;
											ui.vm.PlaySoundEffect(keyRequiredSound);
											ShakeScreen();
											FloatingText.CreateFloatingText(transform.position,"No red vials allowed!",Color.white,FloatingText.PotionConsumptionFontSize,thisHero);
											
										}
										
									} else if (vialType==LevelUpVialType.AttackPower) {
										if (ui.punisher.finalPunishments.NoGreenLevelUpVials()) {
											canConsume=false;
											ui.vm.PlaySoundEffect(keyRequiredSound);
											ShakeScreen();
											FloatingText.CreateFloatingText(transform.position,"No green vials allowed!",Color.white,FloatingText.PotionConsumptionFontSize,thisHero);
											
										}
										
									} else if (vialType==LevelUpVialType.Mystery) {
										if (ui.punisher.finalPunishments.NoPurpleLevelUpVials()) {
											canConsume=false;
											ui.vm.PlaySoundEffect(keyRequiredSound);
											ShakeScreen();
											FloatingText.CreateFloatingText(transform.position,"No purple vials allowed!",Color.white,FloatingText.PotionConsumptionFontSize,thisHero);
											
										}
										
									}
									if (canConsume) {
										stealthComponent.Unstealth();
										v.Consume(thisHero);
									}
								}
							}
							else if (tag=="Conversation") {
								// A press is ignored while this hero already has a conversation,
								// or on the frame the big GUI slid down.
								if (!currentConversation && ui.massiveGui.slideDownFrameNumber!=Time.frameCount) {
									Conversation c=(Conversation)colliders[0].gameObject.GetComponent(typeof(Conversation));
									c.hero=thisHero;
									// Inside an AttackOfTheZaeries room currentConversation stays
									// null, so CanDoStuff does not freeze the heroes during that
									// talk.
									if (levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>().prefab!=LevelCreatorRoomPrefab.AttackOfTheZaeries) currentConversation=c;
									stealthComponent.Unstealth();
									string convObjName=colliders[0].gameObject.name;
									if (convObjName=="Conversation Merchant") {
										((Merchant)colliders[0].transform.parent.GetComponent(typeof(Merchant))).hero=this;
									} else if (convObjName=="Conversation Wizard") {
										LilWizard lw=(LilWizard)colliders[0].transform.parent.GetComponent(typeof(LilWizard));
										lw.PrepForSmallTalk();
									} else if (convObjName=="Conversation CatLady") {
										CatLady cl=(CatLady)colliders[0].transform.parent.GetComponent(typeof(CatLady));
										cl.PrepConvo();
									} else if (convObjName=="Conversation RhinoCat") {
										RhinoCat rc=(RhinoCat)colliders[0].transform.parent.GetComponent(typeof(RhinoCat));
										// When the hero carries the laxative, the conversation
										// collider is switched off and the scene starts. Update
										// then returns, skipping c.Advance.
										if (ui.homeTownManager.heroHasLaxativeForBigguns) {
											rc.conversation.GetComponent<CircleCollider2D>().enabled=false;
											rc.giveLaxativeToBiggunsCC.StartScene(thisHero);
											return;
										} else rc.PrepareConversation(true);
									} else if (convObjName=="Conversation OldMan1") {
										OldMan1 om=(OldMan1)colliders[0].transform.parent.GetComponent(typeof(OldMan1));
										om.hasIntroducedHimself=true;
										om.PrepareConversation(true);
									} else if (convObjName=="Conversation ChallengeKeeper") {
										ChallengeKeeper ck=(ChallengeKeeper)colliders[0].transform.parent.GetComponent(typeof(ChallengeKeeper));
										ck.PrepareConversation();
									} else if (convObjName=="Conversation Audiophile") {
										Audiophile au=(Audiophile)colliders[0].transform.parent.GetComponent(typeof(Audiophile));
										au.PrepareConversation();
									} else if (convObjName=="Conversation Scorekeeper") {
										Scorekeeper sk=(Scorekeeper)colliders[0].transform.parent.GetComponent(typeof(Scorekeeper));
										sk.PrepareConversation();
									} else if (convObjName=="Conversation QuestGiver") {
										QuestGiver qg=(QuestGiver)colliders[0].transform.parent.GetComponent(typeof(QuestGiver));
										// The mourning scene replaces the talk.
										// currentConversation is cleared first so CanDoStuff stops
										// blocking the heroes, then Update returns.
										if (qg.GetComponent(typeof(LadyTMournsBiggunsCC))) {
											currentConversation.isImportant=false;
											currentConversation.CheckForImportance();
											currentConversation=null;
											((LadyTMournsBiggunsCC)qg.GetComponent(typeof(LadyTMournsBiggunsCC))).StartScene(thisHero);
											return;
										}
										if (inventory.equippedItem.GetComponent(typeof(FlagBanner))) qg.PrepForFlagTurnIn();
										else {
											if (!qg.hasIntroducedHerself && (levelCreator.roomsCreated.Count+levelCreator.roomsClearedInPreviousGame)>2) qg.hasIntroducedHerself=true;
											FlagBanner fb=(FlagBanner)inventory.equippedItem.GetComponent(typeof(FlagBanner));
											if (fb && !fb.hasBeenTurnedIn) fb.hasBeenTurnedIn=true;
											else if (qg.hasIntroducedHerself) qg.PrepForHealing();
											else qg.PrepForIntroduction();
										}
									}
									// Every hero turns toward the speaker before the first line is
									// advanced.
									c.enabled=true;
									foreach(Hero hero in ui.gameInfo.heroes) {
										hero.GetComponent<ObjectIsFlipping>().FlipTowardsX(colliders[0].transform.position.x);
									}
									c.Advance();
								}
							}
							
							else if (tag=="TreasureChest") {
								chest=((TreasureChest)colliders[0].gameObject.GetComponent(typeof(TreasureChest)));
								// A closed chest opens unless a boss or elite lock is on it. An
								// open chest hands out its loot, or just closes when empty.
								if (chest.state==TreasureChestState.Closed) {
									vibrator.AddVibration(0.4f,0.1f);
									if (chest.lockedByBoss || chest.lockedByElite) {
										ui.vm.PlaySoundEffect(keyRequiredSound);
										ShakeScreen();
									} else {
										stealthComponent.Unstealth();
										chest.Open();
									}
								} else if (chest.state==TreasureChestState.Open) {
									vibrator.AddVibration(0.4f,0.1f);
									stealthComponent.Unstealth();
									if (chest.loot) {
										// lootIsAnUpgrade was set by the prompt pass on a frame
										// without a press, when SetText filled the pop-up. The
										// press reuses that verdict instead of comparing again.
										bool shouldEquip=ui.treasureChestPopUp.lootIsAnUpgrade;
										// Auto-equip is cancelled for consumables, for a weapon
										// whose tag differs from the held item's tag, and whenever
										// the AutoEquipBetterLoot setting is off.
										if (chest.loot.GetComponent(typeof(Consumable)) || (shouldEquip && chest.loot.GetComponent(typeof(Weapon2)) && chest.loot.tag!=inventory.equippedItem.gameObject.tag || !AutoEquipBetterLoot())) shouldEquip=false;
										TreasureChest.InitLootForHero(chest,chest.loot,thisHero,shouldEquip);
										chest.loot=null;

										if (chest.unbossedGlow.gameObject.activeSelf) ((FadeOutSpriteRenderer)chest.unbossedGlow.gameObject.AddComponent(typeof(FadeOutSpriteRenderer))).duration=1.5f;
										stats.itemsGainedFromChests++;
										chest.Close();
									} else chest.Close();
								}
							}
							else if (tag=="Waypoint") {
								// Travel needs both ends of the waypoint pair and an idle level
								// creator.
								if (ui.waypointManager.waypointA && ui.waypointManager.waypointB && levelCreator.state==LevelCreatorState.Idle) {
									
									Waypoint w=(Waypoint)colliders[0].gameObject.GetComponent(typeof(Waypoint));
									// Setting the state to CreatingLevel makes the idle check fail
									// on later presses, so the trip starts once. The destination
									// is always the room of the other waypoint in the pair.
									if (ui.gameInfo.heroes.Count<2) {
										levelCreator.state=LevelCreatorState.CreatingLevel;
										if (ui.waypointManager.waypointA==w) {
											levelCreator.containerToEnable=ui.waypointManager.roomB.gameObject;
											levelCreator.waypointHeroIsEntering=ui.waypointManager.waypointB;
										} else {
											levelCreator.containerToEnable=ui.waypointManager.roomA.gameObject;
											levelCreator.waypointHeroIsEntering=ui.waypointManager.waypointA;
										}
										soulPassagePoint=levelCreator.waypointHeroIsEntering.gameObject;
										levelCreator.passageHeroIsEntering=null;
										
										Invoke("ShowBigBlackOverlay",Waypoint.swirlDuration);
										// ShowBigBlackOverlay fires once the swirl ends.
										// SwitchLevel fires the overlay duration plus
										// creationDelay after that, so the level changes behind
										// the overlay.
										Invoke("SwitchLevel",BigBlackScreenOverlay.duration+LevelCreator.creationDelay+Waypoint.swirlDuration);
										GetComponent<HeroIsWaypointing>().isDeparting=true;
										GetComponent<HeroIsWaypointing>().enabled=true;
										ui.vm.PlaySoundEffect(w.departureSound);
									} else if (ui.gameInfo.heroes.Count>1) {
										//all heroes must be standing at this waypoint to travel together
										bool allCanTransport=true;
										// A hero passes only if it is not already waypointing and
										// its position is inside this waypoint's box collider.
										// Anyone else stops the whole group.
										foreach(Hero hero in ui.gameInfo.heroes) {
											if (!hero.isWaypointing) {
												if (((BoxCollider2D)w.GetComponent(typeof(BoxCollider2D))).bounds.Contains(hero.transform.position)) continue;
											}
											allCanTransport=false;
											break;
										}
										if (allCanTransport) {
											levelCreator.state=LevelCreatorState.CreatingLevel;
											if (ui.waypointManager.waypointA==w) {
												levelCreator.containerToEnable=ui.waypointManager.roomB.gameObject;
												levelCreator.waypointHeroIsEntering=ui.waypointManager.waypointB;
											} else {
												levelCreator.containerToEnable=ui.waypointManager.roomA.gameObject;
												levelCreator.waypointHeroIsEntering=ui.waypointManager.waypointA;
											}
											foreach(Hero hero in ui.gameInfo.heroes) {
												hero.soulPassagePoint=levelCreator.waypointHeroIsEntering.gameObject;
											}
											levelCreator.passageHeroIsEntering=null;
											Invoke("ShowBigBlackOverlay",Waypoint.swirlDuration);
											Invoke("SwitchLevel",BigBlackScreenOverlay.duration+LevelCreator.creationDelay+Waypoint.swirlDuration);
											foreach(Hero hero in ui.gameInfo.heroes) {
												hero.GetComponent<HeroIsWaypointing>().isDeparting=true;
												hero.GetComponent<HeroIsWaypointing>().enabled=true;
											}
											ui.vm.PlaySoundEffect(w.departureSound);
										} else { //only shake screen if can't coop transport
											ShakeScreen();
											ui.vm.PlaySoundEffect(keyRequiredSound);
										}
									}
								}
							}
							else if (tag=="LockedBlock") {
								vibrator.AddVibration(0.4f,0.1f);
								// A key is not spent while ui.homeTownManager.ladyTIsCaged is
								// true; the press then gets the key-required feedback.
								if (smallKeys!=0 && !ui.homeTownManager.ladyTIsCaged) {
									smallKeys--;
									UpdateCollectablesText();
										LockedBlockTrigger lbt=((LockedBlockTrigger)colliders[0].gameObject.GetComponent(typeof(LockedBlockTrigger)));
										lbt.Unlock(thisHero);
								}
								else {
									ui.vm.PlaySoundEffect(keyRequiredSound);
									ShakeScreen();
								}
								
								
							}
							else if (tag=="FlagBanner") {
								// Only a flag whose parent object is on layer 12 can be picked up.
								if (colliders[0].transform.parent.gameObject.layer==12) {
									stealthComponent.Unstealth();
									// The shield is lowered, and the mobile shield flag cleared,
									// before the flag is added and equipped.
									if (shield.IsRaised()) {
										if (mobileButtonArea) mobileButtonArea.shield=false;
										shield.LowerShield(true);
									}
									
									FlagBanner flag=(FlagBanner)colliders[0].transform.parent.gameObject.GetComponent(typeof(FlagBanner));
									inventory.AddItemToInventory(flag);
									inventory.Equip(flag.gameObject,true);
									vibrator.AddVibration(0.4f,0.1f);
								}
							}
						}
					} else {
						InteractiveObject interactiveObject=null;
						string s=null;
						
						// Keyboard players see their interact key in colour before the text, while
						// mobile players get no prefix. Controller players get blank spaces where
						// the button icon is drawn. The icon material is set only when the icon or
						// the prompt has just become visible.
						if (ui.gameInfo.playerInputTypes[player.number-1]==LocalCoopSetupInputType.Keyboard) {
							if (mobileButtonArea) s="";
							else s="<color=#ffd800>["+input.interact.keyboardKeyCode+"]</color> ";
							if (interactionText.controllerButton.gameObject.activeSelf) interactionText.controllerButton.gameObject.SetActive(false);
							if (ui.newCanvas.singleplayerInteractionButtonImage.gameObject.activeSelf) ui.newCanvas.singleplayerInteractionButtonImage.gameObject.SetActive(false);
						} else {
							s="      ";
							if (!interactionText.controllerButton.gameObject.activeSelf || !interactionText.gameObject.activeSelf) {
								interactionText.controllerButton.material=HeroInput.GetButtonMaterialFromButtonName("P"+player.number+" "+input.interact.GetDisplayName(thisHero),thisHero);
								interactionText.controllerButton.gameObject.SetActive(true);
							}
						}
						interactionText.canvasText.text="Interact";
						if (ui.weaponWheel.wheelObjectRectTransform.gameObject.activeSelf && !ui.weaponWheel.hiding && inventory.equippedItem.gameObject.tag!="FlagBanner") {
							if (ui.weaponWheel.mode==WeaponWheelMode.Normal) {
								EquipmentAttributes ea=(EquipmentAttributes)inventory.equippedItem.GetComponent(typeof(EquipmentAttributes));
								// Without EquipmentAttributes the held item is coloured as rarity
								// 1.
								int r=(ea)?ea.rarity:1;
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Assign your <color="+EquipmentAttributes.GetRarityHexColorFromInt(r)+">"+inventory.equippedItem.GetItemName()+"</color> to a new slot...";
								interactionText.canvasText.text="Assign Item to Slot...";
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							}
							else if (ui.weaponWheel.mode==WeaponWheelMode.Edit) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Finish editing slot assignment";
								interactionText.canvasText.text="Finish Editing";
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							}
							
						} else {
						string tag=colliders[0].gameObject.tag;
						if (tag=="LevelUpStatue") {
							LevelUpStatue ls=((LevelUpStatue)colliders[0].gameObject.GetComponent(typeof(LevelUpStatue)));
							if (!ls.isBusy) {
								// The statue prompt says whether a soul group is needed. A busy
								// statue leaves the prompt unchanged.
								interactionText.gameObject.GetComponent<GUIText>().text=s+((soulGroups.Count>0)?"Activate statue":"(Soul group required)");
								interactionText.canvasText.text=(soulGroups.Count>0)?"Activate Statue":"(Soul Group Required)";
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							}
						}
						else if (tag=="DeadHero") {
							Hero deadHero=((Hero)colliders[0].gameObject.transform.parent.gameObject.GetComponent(typeof(Hero)));
							if (deadHero.reviveBar.gameObject.activeSelf) interactionText.gameObject.SetActive(false);
							else {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Revive (press and hold)";
								interactionText.canvasText.text="Revive";
								interactionText.gameObject.SetActive(true);
							}
							
						} else if (tag=="PixelKittenBasket") {
							if (ChallengeManager.Get().currentChallenge.type==ChallengeType.Zen) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Sacrifice a kitten";
								interactionText.canvasText.text="Sacrifice a Kitten";
							} else {
								interactionText.gameObject.GetComponent<GUIText>().text="(Can't sacrifice with challenge active)";
								interactionText.canvasText.text="(Can't Sacrifice)";
							}
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						} else if (tag=="ButtonsController") {
							string padName=null;
							if (colliders[0].gameObject.name=="XboxButtonsController") padName="\"ABXY\"";
							else padName="\"Shapes\"";
							interactionText.gameObject.GetComponent<GUIText>().text=s+"Initialise "+padName+" gamepad";
							interactionText.gameObject.SetActive(true);
						}
						else if (tag=="VsyncTerminal") {
							if (PlayerPrefs.GetInt("EnableVsync")==1) interactionText.gameObject.GetComponent<GUIText>().text=s+"Disable VSync";
							else interactionText.gameObject.GetComponent<GUIText>().text=s+"Enable VSync";
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						}
						else if (tag=="CageUnlockTrigger") {
							if (smallKeys!=0) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Unlock";
								interactionText.canvasText.text="Unlock";
							} else {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"(Key required to unlock)";
								interactionText.canvasText.text="(Key Required)";
							}
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						} else if (tag=="FinaleTrigger") {
							interactionText.gameObject.GetComponent<GUIText>().text=s+"Investigate";
							interactionText.canvasText.text="Investigate";
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						} else if (tag=="MrBigguns") {
							interactionText.gameObject.GetComponent<GUIText>().text=s+"Investigate";
							interactionText.canvasText.text="Investigate";
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						} else if (tag=="ElevatorButtonPanel") {
							interactionText.gameObject.GetComponent<GUIText>().text=s+"Push the button";
							interactionText.canvasText.text="Push the Button";
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						}
						else if (tag=="LevelUpVial") {
							LevelUpVial v=((LevelUpVial)colliders[0].gameObject.GetComponent(typeof(LevelUpVial)));
							bool canConsume=true;
							LevelUpVialType vialType=v.vialType;
							if (vialType==LevelUpVialType.MaxHealth) {
								if (ui.punisher.finalPunishments.NoRedLevelUpVials()) {
									canConsume=false;
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Red vials not allowed)";
									
								}
							} else if (vialType==LevelUpVialType.AttackPower) {
								if (ui.punisher.finalPunishments.NoGreenLevelUpVials()) {
									canConsume=false;
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Green vials not allowed)";
									
								}
							} else if (vialType==LevelUpVialType.Mystery) {
								if (ui.punisher.finalPunishments.NoPurpleLevelUpVials()) {
									canConsume=false;
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Purple vials not allowed)";
								}
							}
							// An allowed vial overwrites the text with Consume. A banned vial
							// keeps its ban message, which was written above.
							if (canConsume) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Consume";
								interactionText.canvasText.text="Consume";
							}
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						}
						else if (tag=="Conversation") {
							
							if (colliders[0].gameObject.name=="Conversation RhinoCat") {
								if (ui.homeTownManager.heroHasLaxativeForBigguns) {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"Administer laxative";
									interactionText.canvasText.text="Give Laxative";
								} else {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"Talk to Mr Bigguns";
									interactionText.canvasText.text="Talk";
								}
							} else {
								NPC npc=(NPC)colliders[0].transform.parent.GetComponent(typeof(NPC));
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Talk to "+npc.npcName;
								interactionText.canvasText.text="Talk";
							}
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						}
						
						else if (tag=="TreasureChest") {
							chest=((TreasureChest)colliders[0].gameObject.GetComponent(typeof(TreasureChest)));
							if (chest.state==TreasureChestState.Closed) {
								if (chest.lockedByBoss) {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Defeat boss to open)";
									interactionText.canvasText.text="(Defeat Boss to Open)";
								}
								else if (chest.lockedByElite) {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Defeat elite to open)";
									interactionText.canvasText.text="(Defeat Elite to Open)";
								} else {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"Open";
									interactionText.canvasText.text="Open";
								}
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							} else if (chest.state==TreasureChestState.Open) {
								// The pop-up is pointed at this chest and filled each frame.
								// SetText returns whether the loot should be equipped, and the
								// prompt reads Equip only when that is true and auto-equip is on.
								if (chest.loot) {
									ui.treasureChestPopUp.chest=chest;
									string lootName=null;
									EquipmentAttributes ia=(EquipmentAttributes)chest.loot.GetComponent(typeof(EquipmentAttributes));
									bool shouldEquip=false;
									if (ia) {
										shouldEquip=ui.treasureChestPopUp.SetText(ia.equipmentName,ia.GetRarityColorColor(),ia.rarity,ia.condensedDescription,ia.gameObject,thisHero);
										
										lootName=ia.equipmentName;
									}
									else {
										Consumable c=(Consumable)chest.loot.GetComponent(typeof(Consumable));
										shouldEquip=ui.treasureChestPopUp.SetText(chest.loot.name,Color.white,0,((c)?c.description:null),chest.loot,thisHero);
										lootName=chest.loot.name;
									}
									interactionText.gameObject.GetComponent<GUIText>().text=s+((shouldEquip && AutoEquipBetterLoot())?"Equip ":"Take ")+lootName;
									interactionText.canvasText.text=(shouldEquip && AutoEquipBetterLoot())?"Equip Loot":"Take Loot";
								} else {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"Close";
									interactionText.canvasText.text="Close";
								}
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							}
							else {
								interactionText.gameObject.SetActive(false);
								if (ui.gameInfo.heroes.Count==1) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
							}
						}
						
						else if (tag=="Door") {
							if (levelCreator.state==LevelCreatorState.Idle) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Open";
								interactionText.canvasText.text="Open";
								interactionText.gameObject.SetActive(true);
								interactiveObject=((Door)colliders[0].gameObject.GetComponent(typeof(Door)));
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}

							} else {
								interactionText.gameObject.SetActive(false);
								if (ui.gameInfo.heroes.Count==1) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
							}
						} else if (tag=="Waypoint") {
							WaypointManager wm=(WaypointManager)ui.GetComponent(typeof(WaypointManager));
							if (levelCreator.state==LevelCreatorState.Idle && !isWaypointing && wm.waypointA && wm.waypointB) {
								
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Use waypoint";
								interactionText.canvasText.text="Use Waypoint";
								interactionText.gameObject.SetActive(true);
								interactiveObject=((Waypoint)colliders[0].gameObject.GetComponent(typeof(Waypoint)));
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}

							} else {
								interactionText.gameObject.SetActive(false);
								if (ui.gameInfo.heroes.Count==1) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
							}
						} else if (tag=="LockedBlock") {
							if (smallKeys!=0) {
								if (ui.homeTownManager.ladyTIsCaged) {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"(Rescue Lady Tallowmere first!)";
									interactionText.canvasText.text="(Rescue Lady Tallowmere First!)";
								} else {
									interactionText.gameObject.GetComponent<GUIText>().text=s+"Unlock";
									interactionText.canvasText.text="Unlock";
								}
							}
							else {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"(Key required to unlock)";
								interactionText.canvasText.text="(Key Required)";
							}
							interactionText.gameObject.SetActive(true);
							if (ui.gameInfo.heroes.Count==1) {
								ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
								ui.newCanvas.singleplayerInteractionBox.SetActive(true);
							}
						}
						else if (tag=="FlagBanner") {
							if (colliders[0].transform.parent.gameObject.layer==12) {
								interactionText.gameObject.GetComponent<GUIText>().text=s+"Pick up Lady Tallowmere's flag";
								interactionText.canvasText.text="Pick Up";
								interactionText.gameObject.SetActive(true);
								if (ui.gameInfo.heroes.Count==1) {
									ui.newCanvas.singleplayerInteractionText.text=interactionText.gameObject.GetComponent<GUIText>().text;
									ui.newCanvas.singleplayerInteractionBox.SetActive(true);
								}
							} else {
								interactionText.gameObject.SetActive(false);
								if (ui.gameInfo.heroes.Count==1) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
							}
						}
						}
						// The background is resized after the text is set, so it fits the prompt
						// shown this frame.
						if (interactionText && interactionText.gameObject.activeSelf) interactionText.UpdateBackgroundWidth();
					}
			} else {
				// With nothing underfoot and the wheel closed, the prompt and the singleplayer box
				// are hidden.
				if (interactionText && interactionText.gameObject.activeSelf) interactionText.gameObject.SetActive(false);
				if (ui.gameInfo.heroes.Count==1 && ui.newCanvas.singleplayerInteractionBox.activeSelf) ui.newCanvas.singleplayerInteractionBox.SetActive(false);
			}
        }
	}
	public override void LoadNewLevel() {
		levelCreator.CreateNewLevel();
	}
	public override void SwitchLevel() {
		levelCreator.SwitchLevel();
	}
	/// <summary>
	/// Only a raised shield facing the blast can block. A negative x scale faces left, so the
	/// explosion must lie at a smaller x. A blast at exactly the hero's x is never blocked.
	/// </summary>
	public override bool CanBlockExplosion(Vector3 explosionPosition) {
		if (CanDoStuff() && shield.IsRaised() &&
			((explosionPosition.x<transform.position.x && transform.localScale.x<0) ||
			(explosionPosition.x>transform.position.x && transform.localScale.x>0))) return true;
		return false;
	}
	/// <summary>
	/// A lone hero shakes the whole screen. In co-op only this player's HUD shakes.
	/// </summary>
	public override void ShakeScreen() {
		if (ui.gameInfo.heroes.Count==1) ((ScreenIsShaking)GetComponent(typeof(ScreenIsShaking))).BeginShaking();
		else {
			ui.playerHudManager.huds[player.number-1].isShaking.Shake();
		}
	}
	/// <summary>
	/// Random.Range(1,101) rolls 1 to 100. A roll at or below the total crit chance doubles the
	/// damage. With base 3 and gear 2, rolls 1 to 5 crit, which is 5 percent.
	/// </summary>
	public override int GetAdjustedDamage(int d) {
		if (UnityEngine.Random.Range(1,101)>passives.critChance+passives.gear_critChance) return d;
		else return d*2;
	}
	/// <summary>
	/// Steps in order: waypointing cancels the hit; punishments double it; resistances reduce it;
	/// it is capped at a quarter of maxHealth; health drops, floored at 0. Feedback, vibration,
	/// flinch and the low-health warning follow. The hit-source flags are cleared on every path.
	/// Example with maxHealth 100: a 40-point fire hit against 5 fire resistance and 1 resist-all
	/// loses ceil(6*0.5)=3, giving 37, then is capped to 25.
	/// </summary>
	public override int DealDamage(int amount,ElementType elementType) {
		if (isWaypointing) {
			ResetLastHitByDamageSources();
			return 0;
		}
		if (ui.punisher.finalPunishments.EnemiesDealDoubleDamage()) amount*=2;
		// Sacrificial kitten damage skips resistances and the minimum of 1, but is still capped.
		if (elementType!=ElementType.SacrificialKittens) {
			if (!ui.punisher.finalPunishments.ResistancesAreNulled()) {
				int resValue=0;
				switch(elementType) {
					case ElementType.Physical: resValue+=passives.physicalResistance+passives.gear_physicalResistance; break;
					case ElementType.Fire: resValue+=passives.fireResistance+passives.gear_fireResistance; break;
					case ElementType.Lightning: resValue+=passives.lightningResistance+passives.gear_lightningResistance; break;
					case ElementType.Acid: resValue+=passives.acidResistance+passives.gear_acidResistance; break;
				}
				resValue+=passives.resistAll+passives.gear_resistAll;
				// Half the summed resistance is subtracted, rounded up, so 5 points of resistance
				// remove 3 damage.
				amount-=Mathf.CeilToInt(resValue*0.5f);
			}
			if (amount<1) amount=1; //ensure minimum of 1 damage
		}
		//limit maximum damage per hit to 1/4 of total health
		int maxHit=Mathf.RoundToInt(maxHealth*0.25f);
		if (amount>maxHit) amount=maxHit;
		health-=amount;
		stats.damageTaken+=amount;
		timeLastHit=Time.time;
		
        if (health<0) health=0;
		// The killed-by achievements fire only on the hit that brings health to exactly 0. They
		// need a platform or local achievement source and the cheat lines hidden.
		if (health==0 && ((mobileButtonArea && GameObject.FindWithTag("GameCenterAuthenticated")) || (ui.steamManager || LocalAchievementManager.Get())) && !ui.devConsole.cheatLines.gameObject.activeSelf) {
			if (hitByGrenade) ui.achievementHelper.SendMessage("KilledByGrenade");
			else if (hitByRocketLauncher) ui.achievementHelper.SendMessage("KilledByRocketLauncher");
		}
		
		if (isAlive) {
        	ShakeScreen();
			if (amount>0) {
				if (ui.gameInfo.heroes.Count==1) {
					bloodOverlay.Enable();
					ui.damageIndicator.Indicate();
				}
				else ui.playerHudManager.huds[player.number-1].ShowDamageGlow();
			}
		}
		if (amount>0) {
			hitAudioSource.enabled=true;
			ui.vm.PlaySoundEffect(hitAudioSource);
		}
		
		// Vibration strength is the share of health missing, with a floor of 0.35. At 25 of 100
		// health it is 0.75; at 90 health it is 0.35.
		float healthPercentMissing=1-(health/(maxHealth*1f));
		
		vibrator.AddVibration(Mathf.Max(0.35f,healthPercentMissing),0.15f);
		
        // An unstealthed hero always flinches. A stealthed hero only loses stealth and flinches
        // when a random roll is at most 0.15, about 15 percent of hits.
        if (!isStealthed || !(UnityEngine.Random.Range(0f,1f)>0.15f)) {
            stealthComponent.Unstealth();
			((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).Flinch();
			
			if (amount>0) {
				outfit.spriteHitFlasher.FlashSprites();
				hair.spriteHitFlasher.FlashSprites();
				if (hat) hat.spriteHitFlasher.FlashSprites();
				skinSpriteFlasher.FlashSprites();
			}
        }
        
		// The check runs before the warning component is enabled, so "Low health!" appears only on
		// the hit that first turns the warning on.
		if (HealthIsLow() && !GetComponent<HeroHealthWarning>().enabled && health>0) FloatingText.CreateFloatingText(transform.position,"Low health!",Color.white,FloatingText.WarningFontSize,thisHero);
		if (HealthIsLow() && health>0) GetComponent<HeroHealthWarning>().enabled=true;
		
		ResetLastHitByDamageSources();
		return amount;
	}
	// A hit from a trap, a blast or a boss's touch: dealt as above, "-N Health" floats up and the log names its source.
	public virtual int DealDamageAndLog(int amount,ElementType elementType,string source,string verb,Texture texture) {
		// The floating text and the log report the damage after punishments, resistances and the
		// cap, not the amount passed in.
		int damageDealt=DealDamage(amount,elementType);
		FloatingText.CreateFloatingText(transform.position,FloatingText.FormatDamageForText(damageDealt),Color.white,FloatingText.HeroTookDamageFontSize,this);
		ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(source+" "+verb+" you for "+damageDealt+" damage."),texture,null,null);
		return damageDealt;
	}
	// No health left: the hero lies dead; in co-op another living hero can revive it, else the death screen shows.
	public virtual void Die() {
		isAlive=false;
		timeDied=Time.time;
		// isAlive was already set to false, so only other heroes count here. If any is alive, this
		// hero's revive trigger is shown; otherwise the death screen opens.
		foreach (Hero hero in ui.gameInfo.heroes) {
			if (hero.isAlive) {
				reviveTrigger.SetActive(true);
				return;
			}
		}
		ui.youHaveDied.Show();
	}
	/// <summary>
	/// Called at the end of each DealDamage, so a grenade or rocket flag never carries over to a
	/// later hit.
	/// </summary>
	public override void ResetLastHitByDamageSources() {
			hitByGrenade=false;
			hitByRocketLauncher=false;
	}
	/// <summary>
	/// Disabling and then re-enabling the component fires Unity's OnDisable and OnEnable,
	/// restarting the spin even if one is already running.
	/// </summary>
	public override void Spin() {
		GetComponent<HeroIsSpinning>().enabled=false;
		GetComponent<HeroIsSpinning>().enabled=true;
	}
	public override bool HealthIsLow() {
		return (health<=maxHealth*healthWarningThreshold);
	}
	/// <summary>
	/// Only the small key count is written to the collectables text, then its sizes are refreshed.
	/// </summary>
	public override void UpdateCollectablesText() {
        ui.collectablesText.GetComponent<GUIText>().text=""+smallKeys;
        ui.collectablesText.UpdateSizes();
    }
	/// <summary>
	/// Called by name through Invoke from the waypoint code, so its name must not change.
	/// </summary>
	public override void ShowBigBlackOverlay() {
		ui.bigBlackScreenOverlay.ShowOverlay();
	}
	/// <summary>
	/// The loop includes this hero, so any hero's open conversation blocks everyone. An open big
	/// GUI only blocks actions when it is not sliding down; a running revive or an active cutscene
	/// controller also blocks.
	/// </summary>
	public override bool CanDoStuff() {
		bool otherHeroHasConversationActive=false;
		foreach(Hero hero in ui.gameInfo.heroes) {
			if (hero.currentConversation) {
				otherHeroHasConversationActive=true;
				break;
			}
		}
		return (isAlive && Time.timeScale>0 && !isFlinching && !isStunned && !otherHeroHasConversationActive && !isWaypointing && !drinkingVial && !cutsceneController && !ui.devConsole.IsOpen() && (!ui.massiveGui.gameObject.activeSelf || ui.massiveGui.slidingDown) && !revivingAHero.enabled);
	}
}
