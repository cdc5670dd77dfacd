/*
 * Builds and runs an in-game pause menu made of nested categories of entries. Init creates every
 * category and entry once for a hero: each entry either opens a category or carries an action
 * value, and CreateCategory registers each category in a shared list, where the first one created
 * becomes current. Each frame, Update slides the menu in or out, lays out the frame and panels in
 * UpdatePositions, turns keyboard, gamepad and hero input into moves, left/right changes or a
 * confirm, and dispatches the chosen entry's action. The Update*Items methods rebuild inventory
 * and merchant lists through CreatePanelItemForEquippableObject, which also prices items for
 * buying and selling. Starting a game goes through CreateNewGame, which proceeds only while the
 * level creator is idle.
 */
using UnityEngine;
using System.Collections.Generic;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1911

[System.Serializable]
public class MassiveGui : MonoBehaviour
{
    [System.NonSerialized]
    public static float MerchantSellReduction = 0.4f;
    /// <summary>
    /// Every category made by CreateCategory, in creation order. Only the first one added becomes
    /// currentCategory automatically.
    /// </summary>
    public System.Collections.Generic.List<MassiveGuiCategory> categories = new System.Collections.Generic.List<MassiveGuiCategory>();
    /// <summary>
    /// Category whose entries are shown and navigated. Update and UpdatePositions read it every
    /// frame, so it must be set once Update runs.
    /// </summary>
    public MassiveGuiCategory currentCategory;
    /// <summary>
    /// Found by tag or instantiated from a prefab in Init when nothing is assigned in the scene;
    /// Init calls its Init only in that case.
    /// </summary>
    public NewsParser newsParser;
    public MassiveGuiCategory mainCat;
    public MassiveGuiCategory newGameCat;
    public MassiveGuiCategory challengesCat;
    public MassiveGuiCategory newsCat;
    /// <summary>
    /// Main menu entry whose label UpdateUnreadNewsCount rewrites with the unread count.
    /// </summary>
    public MassiveGuiPanelItem newsPanelItem;
    /// <summary>
    /// Colour placed in a color tag around flavour text appended to item details.
    /// </summary>
    public string flavourStringColor;
    public System.Collections.Generic.List<Color> panelItemBackgroundRarityColors = new System.Collections.Generic.List<Color>();
    public string equippedColor;
    public AudioSource slideUpSound;
    public AudioSource slideDownSound;
    public AudioSource errorSound;
    public GUITexture background;
    public GUITexture borderTop;
    public GUITexture borderRight;
    public GUITexture borderBottom;
    public GUITexture borderLeft;
    public GUITexture innerShadowTop;
    public GUITexture innerShadowRight;
    public GUITexture innerShadowBottom;
    public GUITexture innerShadowLeft;
    public GUITexture outerShadowTop;
    public GUITexture outerShadowRight;
    public GUITexture outerShadowBottom;
    public GUITexture outerShadowLeft;
    public GUITexture cornerShadowTopRight;
    public GUITexture cornerShadowBottomRight;
    public GUITexture cornerShadowBottomLeft;
    public GUITexture cornerShadowTopLeft;
    public GUIText titleText;
    public GUIText titleTextShadow;
    public GUITexture titleIcon;
    public MassiveGuiBreadcrumbTrail breadcrumbTrail;
    public MassiveGuiPanelLeft leftPanel;
    public MassiveGuiPanelRight rightPanel;
    public GUIText actions;
    public GUIText actionsShadow;
    public int lastScreenWidth;
    public int lastScreenHeight;
    /// <summary>
    /// Time base for held-key repeat: a fresh press sets it 0.18 s into the future, and a held key
    /// moves again once real time passes this value plus 0.08 s.
    /// </summary>
    public float lastTimeMovedUp;
    public float lastTimeMovedDown;
    /// <summary>
    /// Shows the green and red result messages for actions; it is deactivated when a slide-down
    /// finishes.
    /// </summary>
    public MassiveGuiAlert alert;
    public Hero hero;
    /// <summary>
    /// Set by the two co-op start actions; CreateNewGame then loads the co-op setup scene instead
    /// of asking for a new level.
    /// </summary>
    public bool loadLocalCoopScene;
    /// <summary>
    /// New categories are instantiated from categoryPrefab and parented at the origin of
    /// categoriesContainer.
    /// </summary>
    public GameObject categoriesContainer;
    public GameObject categoryPrefab;
    /// <summary>
    /// These three textures are compared by identity in UpdatePositions to nudge the title text and
    /// icon for those categories.
    /// </summary>
    public Texture titleTextureInventory;
    public Texture titleTextureShields;
    public Texture titleTextureWeapons;
    public Texture axeTexture;
    public Texture defaultShieldTexture;
    public Texture darsonsShieldTexture;
    /// <summary>
    /// Timer shared by both slide directions; each SlideUp or SlideDown replaces it with a new 0.3
    /// s helper.
    /// </summary>
    public SmoothStepHelperRealTime sshSlide;
    /// <summary>
    /// While true, Update eases the menu from y = -1 toward 0. It is checked before slidingDown, so
    /// it wins if both are set.
    /// </summary>
    public bool slidingUp;
    public bool slidingDown;
    public MassiveGuiCategory shieldsCat;
    public MassiveGuiCategory weaponsCat;
    public MassiveGuiCategory outfitCat;
    public MassiveGuiCategory headgearCat;
    public MassiveGuiCategory potionsCat;
    /// <summary>
    /// Parent entries of the inventory lists; the matching Update*Items call resets each one's
    /// label after rebuilding.
    /// </summary>
    public MassiveGuiPanelItem weaponsPanelItem;
    public MassiveGuiPanelItem shieldsPanelItem;
    public MassiveGuiPanelItem outfitsPanelItem;
    public MassiveGuiPanelItem headgearPanelItem;
    /// <summary>
    /// Frame count at which the last SlideDown began.
    /// </summary>
    public int slideDownFrameNumber;
    /// <summary>
    /// The volume and decal entries are compared against the selection in Update and
    /// UpdateActionsText to route left/right presses and confirms to volume or decal changes.
    /// </summary>
    public MassiveGuiPanelItem musicPanelItem;
    public MassiveGuiPanelItem soundEffectsPanelItem;
    public MassiveGuiPanelItem traitsPanelItem;
    public MassiveGuiPanelItem statsPanelItem;
    public MassiveGuiPanelItem aboutPanelItem;
    public MassiveGuiPanelItem decalLimitPanelItem;
    public MassiveGuiPanelItem autoEquipPanelItem;
    public MassiveGuiPanelItem autoSelectControllerInputPanelItem;
    public MassiveGuiPanelItem upDownNavigatesWeaponWheelPanelItem;
    public MassiveGuiCategory inventoryCat;
    public MassiveGuiCategory playerInputSetupCat;
    public MassiveGuiCategory autoEquipCat;
    /// <summary>
    /// Created only on desktop layouts when an object tagged KEYBOARD_COOP exists; it holds one
    /// control-editing entry per hero.
    /// </summary>
    public MassiveGuiCategory keyboardCoopControls_ChoosePlayerCat;
    /// <summary>
    /// Real time of the last accepted fresh Up/Down press. With keyDownTimeLimit it throttles
    /// non-keyboard input, so a second fresh press inside the limit is ignored.
    /// </summary>
    public float timeLastPressedKeyDown;
    public float keyDownTimeLimit;
	/// <summary>
	/// Relabels the news entry with the number of news entries whose id has no NewsUpdate_ key in
	/// PlayerPrefs, so an entry counts as read once that key exists. With 5 entries and 3 keys
	/// present the label shows 2 new in yellow; with none unread it goes back to the plain white
	/// label.
	/// </summary>
	public void UpdateUnreadNewsCount ()
	{
		int numUnReadNews = 0;
		
		// An empty news category leaves the entry's label as it was.
		if ( this.newsCat.items.Count > 0 )
		{
			foreach (MassiveGuiPanelItem pi in this.newsCat.items)
			{
				if ( !PlayerPrefs.HasKey("NewsUpdate_" + pi.newsUpdateId ) )
				{
					numUnReadNews++;
				}
			}
			
			if ( numUnReadNews > 0 ) this.newsPanelItem.SetText( "Tips & Tricks... (" + numUnReadNews + " new)" , "#ffea00" );
			else this.newsPanelItem.SetText( "Tips & Tricks..." , "#ffffff" );
		}
	}
	
	/// <summary>
	/// Starts showing the menu: it parks the menu at y = -1, activates it and lets Update ease it
	/// up to y = 0 over 0.3 s, while clearing other on-screen text that would compete with it.
	/// </summary>
	public void SlideUp ()
	{
		// If the inventory is opened while the tutorial is enabled and at step 5, the tutorial is
		// marked as having shown the inventory.
		if ( this.currentCategory == this.inventoryCat && this.hero.ui.tutorial.enabled && this.hero.ui.tutorial.position == 5 ) this.hero.ui.tutorial.inventoryHasBeenShown = true;
		
		this.slidingUp = true;
		Vector3 newPos = this.transform.position;
		// Reset to the fully hidden position so the slide always starts from the bottom, even if a
		// slide-down was still in progress.
		newPos.y = -1;
		this.transform.position = newPos;
		this.sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
		// Activation is needed here because a finished slide-down deactivates the whole
		// GameObject, which also stops Update.
		this.gameObject.SetActive(true);
		this.hero.ui.vm.PlaySoundEffect(this.slideUpSound);
		// The equipment text is faded only if it is visible and its fade-out component is not
		// already running.
		if ( this.hero.ui.heroEquipmentText.activeSelf && !this.hero.ui.heroEquipmentTextFadeOut.enabled ) this.hero.ui.heroEquipmentTextFadeOut.FadeOut();
		if ( this.hero.ui.bigRoomText.gameObject.activeSelf && this.hero.ui.bigRoomText.isShowing ) this.hero.ui.bigRoomText.Hide();
		// The pause label exists only on touch layouts.
		if ( this.hero.mobileButtonArea ) this.hero.mobileButtonArea.pauseText.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Starts hiding the menu. The object stays active until Update finishes the 0.3 s ease to y =
	/// -1, and then it is deactivated. Actions that hand control to another screen call this right
	/// after doing so.
	/// </summary>
	public void SlideDown ()
	{
		this.slidingDown = true;
		this.sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
		this.hero.ui.vm.PlaySoundEffect(this.slideDownSound);
		// Records the frame in which this slide-down began.
		this.slideDownFrameNumber = Time.frameCount;
		
		if ( this.hero.mobileButtonArea )
		{
			// On touch layouts the hero's equipment text is refreshed and the pause label hidden
			// as the menu leaves.
			this.hero.inventory.UpdateEquipmentText(false);
			this.hero.mobileButtonArea.pauseText.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds the whole menu tree for newHero. Each CreateCategory call adds a category, and each
	/// leftPanel.CreateItem call adds an entry to the category passed as its fifth argument.
	/// parentCategory sets where ReturnToParentMenu goes, and categoryToActivate makes confirming
	/// an entry open that category. Entries that need desktop input (mobileButtonArea null), a
	/// touch layout or a specific service are created only under those conditions.
	/// </summary>
	public void Init (Hero newHero)
	{
		// hero must be set first, because every later branch reads hero.mobileButtonArea or
		// hero.ui.
		this.hero = newHero;
		// Created first, so CreateCategory makes it currentCategory until mainCat is made current
		// further down.
		this.challengesCat = this.CreateCategory( "Challenges" , "Samuel, Keeper of Challenges" );
		ChallengeManager cm = ChallengeManager.Get();
		
		// One entry per challenge, in the ChallengeManager's order. Each entry carries its
		// Challenge, so the StartChallenge action in Update can hand it to the manager.
		foreach( Challenge ch in cm.challenges )
		{
			MassiveGuiPanelItem pi = this.leftPanel.CreateItem( ch.title, ch.titleHexColor, ch.description, null, this.challengesCat, null );
			pi.action = MassiveGuiPanelItemAction.StartChallenge;
			pi.challenge = ch;
			pi.actionText = "Start challenge";
            pi.mobileActionText = "Start Challenge";
		}
		
		this.mainCat = this.CreateCategory( "Tallowmere" , "Main Menu" );
		
		MassiveGuiPanelItem optionsPanelItem = this.leftPanel.CreateItem( "Options...", "#ffffff", "Adjust your game's preferences." , null, this.mainCat, null );
		optionsPanelItem.actionText = "Edit game options";
        optionsPanelItem.mobileActionText = "Edit Game Options";
		
		MassiveGuiPanelItem hsPanelItem = this.leftPanel.CreateItem( "High Scores", "#ffffff", "View the stats of your best runs." , null, this.mainCat, null );
		hsPanelItem.action = MassiveGuiPanelItemAction.ShowHighScores;
		hsPanelItem.actionText = "View high scores";
        hsPanelItem.mobileActionText = "View High Scores";
		
		// Local achievements appear only when an object tagged LOCAL_ACHIEVEMENT_MANAGER exists in
		// the scene.
		GameObject achGo = GameObject.FindWithTag("LOCAL_ACHIEVEMENT_MANAGER");
		if ( achGo )
		{
			LocalAchievementManager lam = (LocalAchievementManager)achGo.GetComponent(typeof(LocalAchievementManager));
			
			// The achievements category returns to the main menu and is opened by the entry
			// created just after it.
			MassiveGuiCategory localAchievementsCat = this.CreateCategory( "Achievements" , "Achievements" );
			localAchievementsCat.parentCategory = this.mainCat;
			MassiveGuiPanelItem locAchPi = this.leftPanel.CreateItem( "Achievements", "#ffffff", "Display your local achievements." , null, this.mainCat, null );
			locAchPi.actionText = "Display achievements";
            locAchPi.mobileActionText = "Display Achievements";
			locAchPi.categoryToActivate = localAchievementsCat;
			
			foreach( LocalAchievement la in lam.achievements )
			{
				// The detail text is a placeholder token, and the entry keeps the achievement's
				// position in the manager's list. IndexOf returns the first match, so a duplicated
				// achievement object would get the earlier index.
				MassiveGuiPanelItem pi = this.leftPanel.CreateItem( la.title, "#ffffff", "%ACHIEVEMENT%" , null, localAchievementsCat, null );
				pi.localAchievementIndex = lam.achievements.IndexOf(la);
			}
		}
		
		// Runs ShowTutorial, which restores time scale 1, starts the tutorial and slides the menu
		// away.
		MassiveGuiPanelItem tutorialPanelItem = this.leftPanel.CreateItem( "Tutorial", "#ffffff", "Display the tutorial text (game will not be interrupted)." , null, this.mainCat, null );
		tutorialPanelItem.actionText = "Display tutorial";
        tutorialPanelItem.mobileActionText = "Display Tutorial";
		tutorialPanelItem.action = MassiveGuiPanelItemAction.ShowTutorial;
		
		MassiveGuiPanelItem leaderboardsPanelItem = null;
		// Choice of leaderboard entry: a touch layout without the IS_ANDROID tag gets the Game
		// Center entry, otherwise a present Steam manager gets the Steam entry, otherwise no
		// leaderboard entry is created.
		if ( this.hero.mobileButtonArea && !GameObject.FindWithTag("IS_ANDROID") )
		{
			leaderboardsPanelItem = this.leftPanel.CreateItem( "Leaderboards", "#ffffff", "Display the Tallowmere Game Center Leaderboards." , null, this.mainCat, null );
			leaderboardsPanelItem.actionText = "Show leaderboards";
            leaderboardsPanelItem.mobileActionText = "Show Leaderboards";
			leaderboardsPanelItem.action = MassiveGuiPanelItemAction.ShowIosLeaderboards;
		}
		else if ( this.hero.ui.steamManager )
		{
			leaderboardsPanelItem = this.leftPanel.CreateItem( "Leaderboards", "#ffffff", "Display the Tallowmere Steam Leaderboards." , null, this.mainCat, null );
			leaderboardsPanelItem.actionText = "Show leaderboards";
            leaderboardsPanelItem.mobileActionText = "Show Leaderboards";
			leaderboardsPanelItem.action = MassiveGuiPanelItemAction.ShowSteamLeaderboards;
		}
		
		MassiveGuiPanelItem iosAchievementsPanelItem;
		// Game Center achievements use the same touch, non-Android condition as the leaderboards.
		if ( this.hero.mobileButtonArea && !GameObject.FindWithTag("IS_ANDROID") ) 
		{
			iosAchievementsPanelItem = this.leftPanel.CreateItem( "Achievements", "#ffffff", "Display your Tallowmere Game Center Achievements." , null, this.mainCat, null );
			iosAchievementsPanelItem.actionText = "Show achievements";
            iosAchievementsPanelItem.mobileActionText = "Show Achievements";
			iosAchievementsPanelItem.action = MassiveGuiPanelItemAction.ShowIosAchievements;
		}
		
		// The news category opens from its main menu entry and returns to the main menu.
		this.newsCat = this.CreateCategory( "Tips & Tricks" , "Tips & Tricks" );
		this.newsCat.parentCategory = this.mainCat;
		this.newsPanelItem = this.leftPanel.CreateItem( "Tips & Tricks...", "#ffffff", "View gameplay tips and tricks as told from the overworld." , null, this.mainCat, null );
		this.newsPanelItem.actionText = "View tips and tricks";
        this.newsPanelItem.mobileActionText = "View Tips & Tricks";
		this.newsPanelItem.categoryToActivate = this.newsCat;
		
		// An existing news parser found by the NewsParser tag is reused, otherwise the prefab from
		// the prefab master is instantiated. Either way it is initialised with the hero.
		if ( !this.newsParser )
		{
			GameObject npGo = GameObject.FindGameObjectWithTag("NewsParser");
			if ( npGo ) this.newsParser = (NewsParser)npGo.GetComponent(typeof(NewsParser));
			else this.newsParser = (NewsParser)Instantiate( this.hero.ui.prefabMaster.newsParser ).GetComponent(typeof(NewsParser));
			this.newsParser.Init(this.hero);
		}
		
		// The About text is assembled from the version checker's number, sub-point and build date.
		int thisVersion = this.hero.levelCreator.versionChecker.thisVersion;
		string dateText = this.hero.levelCreator.versionChecker.dateText;
		string aboutString = "<size=24>Tallowmere</size>" + "\n   " + "<size=16>Version " + thisVersion + this.hero.levelCreator.versionChecker.subPoint + "\n   " + "Created by Dana Whitlow" + "\n   " + "Built on " + dateText + "\n   " + "www.game-studio.example" + "</size>";
		this.aboutPanelItem = this.leftPanel.CreateItem( "About", "#ffffff", aboutString , null, this.mainCat, null );
		
		// Touch layouts get an informational save entry with no action in place of the Exit entry
		// below.
		if ( this.hero.mobileButtonArea )
		{
			this.leftPanel.CreateItem( "Save Game", "#ffffff", "Saving and loading is handled automatically:\n\n • Your game is automatically saved every time you reach a new room.\n\n • Your save file is loaded whenever Tallowmere starts.\n\n • Your save file will be deleted if you die." , null, this.mainCat, null );
		}
		
		// This entry's target category is assigned only after newGameCat is created further down.
		MassiveGuiPanelItem newGamePanelItem = this.leftPanel.CreateItem( "New Game...", "#ffffff", "Select which game mode you'd like to start." , null, this.mainCat, null );
		newGamePanelItem.actionText = "Choose a game type";
        newGamePanelItem.mobileActionText = "Choose Game Type";
		
		MassiveGuiPanelItem exitPanelItem;
		// The Exit entry, with the ExitGame action, exists only on desktop layouts.
		if ( !this.hero.mobileButtonArea )
		{
			exitPanelItem = this.leftPanel.CreateItem( "Exit Tallowmere", "#ffffff", "Exit the dungeons and return to your desktop.\n\nNote - saving and loading is handled automatically:\n\n • Your game is automatically saved every time you reach a new room.\n\n • Your save file will be loaded the next time you play.\n\n • Your save file will be deleted if you die.", null, this.mainCat, null );
			exitPanelItem.action = MassiveGuiPanelItemAction.ExitGame;
			exitPanelItem.actionText = "Exit Tallowmere";
            exitPanelItem.mobileActionText = "Exit Tallowmere";
		}
		
		// The main menu becomes current here. Categories created after this point do not change
		// currentCategory, because only the first category created is selected automatically.
		this.mainCat.SetAsCurrentCategory();

		this.newGameCat = this.CreateCategory( "New Game" , "New Game" );
		this.newGameCat.parentCategory = this.mainCat;
		
		// Wired only now, because the entry was created before its category existed.
		newGamePanelItem.categoryToActivate = this.newGameCat;
		
		MassiveGuiPanelItem startSingleplayerPanelItem = this.leftPanel.CreateItem( "Start Singleplayer Game", "#ffffff", "Create a game for one player." , null, this.newGameCat, null );
		startSingleplayerPanelItem.actionText = "Create singleplayer game";
        startSingleplayerPanelItem.mobileActionText = "Create Singleplayer Game";
		startSingleplayerPanelItem.action = MassiveGuiPanelItemAction.CreateNewGame;
		
		// The local and keyboard co-op start entries are desktop only; both lead through
		// CreateNewGame to the co-op setup scene.
		if ( !this.hero.mobileButtonArea ) 
		{
			string text = "Create a local game for two, three, or four players.\n\nNote:\n • At least one gamepad/controller is required.\n • One person can use a keyboard if needed.\n • You'll share the same screen.";
			
			MassiveGuiPanelItem startLocalCoopGamePanelItem = this.leftPanel.CreateItem( "Start Local Co-op Game" , "#ffffff" , text , null , this.newGameCat , null );
			startLocalCoopGamePanelItem.actionText = "Create local co-op game";
            startLocalCoopGamePanelItem.mobileActionText = "Create Local Co-op Game";
			startLocalCoopGamePanelItem.action = MassiveGuiPanelItemAction.CreateNewLocalCoopGame;
		
			text = "Create a local game for two, three, or four players.\n\nNote:\n • KEYBOARD INPUT ONLY.\n • You'll share the same screen.\n • Each player will need to edit their controls.";
			
			MassiveGuiPanelItem startKeyboardCoopGamePanelItem = this.leftPanel.CreateItem( "Start Keyboard Co-op Game" , "#ffffff" , text , null , this.newGameCat , null );
			startKeyboardCoopGamePanelItem.actionText = "Create keyboard co-op game";
            startKeyboardCoopGamePanelItem.mobileActionText = "Create Keyboard Co-op Game";
			startKeyboardCoopGamePanelItem.action = MassiveGuiPanelItemAction.CreateNewKeyboardCoopGame;
		}
		
		// Device type choices. The parent of this category is set to inputCat further down, once
		// that category exists.
		MassiveGuiCategory chooseControllerCat = this.CreateCategory( "Device Type" , "Device Type" );
		MassiveGuiPanelItem useKeyboardPanelItem = this.leftPanel.CreateItem( "Keyboard & Mouse", "#ffffff", "Use a keyboard and mouse to control your player." , null, chooseControllerCat, null );
		useKeyboardPanelItem.action = MassiveGuiPanelItemAction.UseKeyboard;
		useKeyboardPanelItem.actionText = "Use keyboard & mouse";
        useKeyboardPanelItem.mobileActionText = "Use Keyboard & Mouse";
		
		MassiveGuiPanelItem xboxPanelItem = this.leftPanel.CreateItem( "Xbox Gamepad", "#ffffff", "Use an Xbox-like gamepad to control your player.\n\nNote: You may need to setup your controller buttons on the pre-game launcher.\n\nFor help, visit www.game-studio.example/gamepad" , null, chooseControllerCat, null );
		xboxPanelItem.action = MassiveGuiPanelItemAction.UseXboxGamepad;
		xboxPanelItem.actionText = "Use Xbox gamepad";
        xboxPanelItem.mobileActionText = "Use Xbox Gamepad";
		
		MassiveGuiPanelItem psPanelItem = this.leftPanel.CreateItem( "PlayStation Gamepad", "#ffffff", "Use a PlayStation-like gamepad to control your player.", null, chooseControllerCat, null );
		psPanelItem.action = MassiveGuiPanelItemAction.UsePlayStationGamepad;
		psPanelItem.actionText = "Use PlayStation gamepad";
        psPanelItem.mobileActionText = "Use PlayStation Gamepad";

		// The options category sits under the main menu; the options entry is pointed at it near
		// the end of Init.
		MassiveGuiCategory optionsCategory = this.CreateCategory( "Options" , "Options" );
		optionsCategory.parentCategory = this.mainCat;
		
		// videoCat and inputCat stay null on touch layouts. The entries placed into them below sit
		// behind the same desktop checks.
		MassiveGuiCategory videoCat = null;
		if ( !this.hero.mobileButtonArea ) 
		{
			// Video settings hold the resolution list, the fullscreen toggle and the anti-aliasing
			// levels.
			videoCat = this.CreateCategory( "Video Options" , "Video" );
			videoCat.parentCategory = optionsCategory;
			
			MassiveGuiPanelItem videoPI = this.leftPanel.CreateItem( "Video Options...", "#ffffff", "Edit the video options.", null, optionsCategory, null );
			videoPI.categoryToActivate = videoCat;
			videoPI.actionText = "Video options...";
            videoPI.mobileActionText = "Video Options...";
		}

		// Audio options exist on every layout and hold the two volume entries created below.
		MassiveGuiCategory audioCat = this.CreateCategory( "Audio Options" , "Audio" );
		audioCat.parentCategory = optionsCategory;
		MassiveGuiPanelItem audioPI = this.leftPanel.CreateItem( "Audio Options...", "#ffffff", "Edit the audio options.", null, optionsCategory, null );
		audioPI.categoryToActivate = audioCat;
		audioPI.actionText = "Audio options...";
        audioPI.mobileActionText = "Audio Options...";

		MassiveGuiCategory inputCat = null;
		if ( !this.hero.mobileButtonArea ) 
		{
			inputCat = this.CreateCategory( "Input Options" , "Input" );
			inputCat.parentCategory = optionsCategory;
			
			MassiveGuiPanelItem inputPI = this.leftPanel.CreateItem( "Input Options...", "#ffffff", "Edit the input options.", null, optionsCategory, null );
			inputPI.categoryToActivate = inputCat;
			inputPI.actionText = "Input options...";
            inputPI.mobileActionText = "Input Options...";
		}

		MassiveGuiCategory gameCat = this.CreateCategory( "Game Options" , "Game" );
		gameCat.parentCategory = optionsCategory;
		
		MassiveGuiPanelItem gamePI = this.leftPanel.CreateItem( "Game Options...", "#ffffff", "Edit the game options.", null, optionsCategory, null );
		gamePI.categoryToActivate = gameCat;
		gamePI.actionText = "Game options...";
        gamePI.mobileActionText = "Game Options...";
		
	    // On touch layouts inputCat is null at this point, so the device type category gets no
	    // parent.
	    chooseControllerCat.parentCategory = inputCat;
		
		// The else below binds to the inner if. On desktop with the KEYBOARD_COOP marker, there is
		// per-player control editing; on desktop without it, device type choice and control
		// editing; touch layouts get neither.
		if ( !this.hero.mobileButtonArea )
		if ( GameObject.FindWithTag("KEYBOARD_COOP") )
		{
			this.keyboardCoopControls_ChoosePlayerCat = this.CreateCategory( "Controls" , "Controls" );
			MassiveGuiPanelItem controlsPI = this.leftPanel.CreateItem( "Edit Controls...", "#ffffff", "Edit the keyboard mappings for a player.", null, inputCat, null );
			controlsPI.actionText = "Choose a player...";
            controlsPI.mobileActionText = "Choose a Player";
			controlsPI.categoryToActivate = this.keyboardCoopControls_ChoosePlayerCat;
			
			foreach( Hero h in this.hero.ui.gameInfo.heroes )
			{
				// Player numbers in the labels are 1-based. IndexOf gives the first position of
				// the hero in gameInfo.heroes.
				int pNum = this.hero.ui.gameInfo.heroes.IndexOf(h) + 1;
				
				MassiveGuiPanelItem mgpi = this.leftPanel.CreateItem( "Edit Controls for Player " + pNum + "...", "#ffffff", "Edit the keyboard mappings for Player " + pNum + "." , null, this.keyboardCoopControls_ChoosePlayerCat, null );
				mgpi.actionText = "Edit controls for Player " + pNum;
                mgpi.mobileActionText = "Edit Controls";
				mgpi.action = MassiveGuiPanelItemAction.EditControlsForKeyboardCoopPlayer;
				// The entry remembers which hero's keyboard mapping the
				// EditControlsForKeyboardCoopPlayer action opens.
				mgpi.keyboardCoopHero = h;
			}
		}
		else 
		{
			// Single-device desktop input: one entry opens the device type category, another opens
			// the control editor for the menu's own hero.
			MassiveGuiPanelItem devicesPI = this.leftPanel.CreateItem( "Device Type...", "#ffffff", "Choose between:\n • Keyboard and mouse\n • Xbox gamepad\n • PlayStation gamepad", null, inputCat, null );
			devicesPI.actionText = "Choose device type";
            devicesPI.mobileActionText = "Choose Device Type";
			devicesPI.categoryToActivate = chooseControllerCat;
		
			MassiveGuiPanelItem editControlsPI = this.leftPanel.CreateItem( "Edit Controls...", "#ffffff", "Edit your key bindings or gamepad button actions.", null, inputCat, null );
			editControlsPI.action = MassiveGuiPanelItemAction.EditControls;
			editControlsPI.actionText = "Edit controls";
            editControlsPI.mobileActionText = "Edit Controls";
		}
		
		// The two volume entries and the decal entry get no action. In Update they therefore fall
		// through to the left/right and confirm branches that change their values directly.
		this.musicPanelItem = this.leftPanel.CreateItem( "Music Volume", "#ffffff", "Adjust the Music volume." , null, audioCat, null );
		this.soundEffectsPanelItem = this.leftPanel.CreateItem( "Sound Effect Volume", "#ffffff", "Adjust the Sound Effect volume." , null, audioCat, null );
		this.musicPanelItem.actionText = "Adjust Music volume";
        this.musicPanelItem.mobileActionText = "Adjust Music Volume";
		this.soundEffectsPanelItem.actionText = "Adjust Sfx volume";
        this.soundEffectsPanelItem.mobileActionText = "Adjust Sfx Volume";

		if ( !this.hero.mobileButtonArea ) 
		{
			// The resolution entry opens the list built below; the fullscreen entry toggles
			// Screen.fullScreen when confirmed.
			MassiveGuiPanelItem resolutionPI = this.leftPanel.CreateItem( "Screen Resolution...", "#ffffff", "Adjust the screen resolution." , null, videoCat, null );
			resolutionPI.actionText = "View resolutions";
            resolutionPI.mobileActionText = "View Resolutions";
			MassiveGuiPanelItem fsPI = this.leftPanel.CreateItem( "Toggle Fullscreen", "#ffffff", "Switch between Fullscreen and Windowed mode." , null, videoCat, null );
			fsPI.action = MassiveGuiPanelItemAction.ToggleFullScreen;
			fsPI.actionText = "Toggle Fullscreen";
            fsPI.mobileActionText = "Toggle Fullscreen";
			
			// The resolution list returns to the video options.
			MassiveGuiCategory resCat = this.CreateCategory( "Screen Resolution" , "Screen Resolution" );
			resCat.parentCategory = videoCat;
			
			resolutionPI.categoryToActivate = resCat;
			
			// Only resolutions whose aspect ratio is one of the five listed get an entry. Each
			// Screen.resolutions element gets its own entry, so one size offered at two refresh
			// rates yields two entries.
			for ( int i = 0; i < Screen.resolutions.Length; i++ )
			{
				string aspect = MassiveGuiPanelItem.GetAspectRatioFromResolution( Screen.resolutions[i] );
				if ( aspect == "4:3" || aspect == "16:9" || aspect == "16:10" || aspect == "5:4" || aspect == "3:2" )
				{
					// Example label: a 1920 by 1080 mode at 60 Hz becomes 1920 × 1080 (16:9, 60
					// Hz). The Hz part is left out when the platform reports a refresh rate of 0.
					string resText = Screen.resolutions[i].width + " × " + Screen.resolutions[i].height + "  (" + aspect;
					if ( Screen.resolutions[i].refreshRate > 0 ) resText += ", " + Screen.resolutions[i].refreshRate + " Hz";
					resText += ")";
					
					MassiveGuiPanelItem pi = this.leftPanel.CreateItem( resText , "#ffffff", "Change screen resolution to " + resText + "." , null, resCat, null );
					pi.action = MassiveGuiPanelItemAction.SetResolution;
					pi.actionText = "Change resolution";
                    pi.mobileActionText = "Change Resolution";
					// The SetResolution action in Update applies this stored width, height and
					// refresh rate and keeps the current fullscreen state.
					pi.resolution = Screen.resolutions[i];
				}
			}
		}

		if ( !this.hero.mobileButtonArea )
		{
			// The anti-aliasing category returns to the video options and is opened by the entry
			// created next.
			MassiveGuiCategory antiAliasingCat = this.CreateCategory( "Anti-aliasing" , "Anti-aliasing" );
			antiAliasingCat.parentCategory = videoCat;
			
			MassiveGuiPanelItem aaPanelItem = this.leftPanel.CreateItem( "Anti-aliasing...", "#ffffff", "Set the anti-aliasing amount.", null, videoCat, null );
			aaPanelItem.categoryToActivate = antiAliasingCat;
			aaPanelItem.actionText = "Set anti-aliasing...";
            aaPanelItem.mobileActionText = "Set Anti-aliasing...";

			// Four fixed anti-aliasing levels: 0, 2, 4 and 8. Confirming one writes the amount to
			// QualitySettings and to the AntiAliasingAmount preference.
			MassiveGuiPanelItem pi0 = this.leftPanel.CreateItem( "0x Anti-aliasing", "#ffffff", "Use 0x anti-aliasing." , null, antiAliasingCat, null );
			pi0.action = MassiveGuiPanelItemAction.SetAntiAliasing;
			pi0.antiAliasingAmount = 0;
			pi0.actionText = "Use 0x anti-aliasing";
            pi0.mobileActionText = "Use 0x Anti-aliasing";
			MassiveGuiPanelItem pi2 = this.leftPanel.CreateItem( "2x Anti-aliasing", "#ffffff", "Use 2x anti-aliasing." , null, antiAliasingCat, null );
			pi2.action = MassiveGuiPanelItemAction.SetAntiAliasing;
			pi2.antiAliasingAmount = 2;
			pi2.actionText = "Use 2x anti-aliasing";
            pi2.mobileActionText = "Use 2x Anti-aliasing";
			MassiveGuiPanelItem pi4 = this.leftPanel.CreateItem( "4x Anti-aliasing", "#ffffff", "Use 4x anti-aliasing." , null, antiAliasingCat, null );
			pi4.action = MassiveGuiPanelItemAction.SetAntiAliasing;
			pi4.antiAliasingAmount = 4;
			pi4.actionText = "Use 4x anti-aliasing";
            pi4.mobileActionText = "Use 4x Anti-aliasing";
			MassiveGuiPanelItem pi8 = this.leftPanel.CreateItem( "8x Anti-aliasing", "#ffffff", "Use 8x anti-aliasing." , null, antiAliasingCat, null );
			pi8.action = MassiveGuiPanelItemAction.SetAntiAliasing;
			pi8.antiAliasingAmount = 8;
			pi8.actionText = "Use 8x anti-aliasing";
            pi8.mobileActionText = "Use 8x Anti-aliasing";
		}

		// The decal entry changes a notch count from 0 to 10; see the decal handling in Update.
		this.decalLimitPanelItem = this.leftPanel.CreateItem( "Decals & Body Parts", "#ffffff", "Adjust max decals and body parts." , null, gameCat, null );
		this.decalLimitPanelItem.actionText = "Adjust decal limit";
        this.decalLimitPanelItem.mobileActionText = "Adjust Decal Limit";
		
		// The auto-equip category sits under the game options and holds the on/off toggle and the
		// comparison choices.
		this.autoEquipCat = this.CreateCategory( "Auto-equip & Item Comparison" , "Auto-equip & Item Comparison" );
		this.autoEquipCat.parentCategory = gameCat;
		this.autoEquipPanelItem = this.leftPanel.CreateItem( "Auto-equip & Item Comparison...", "#ffffff", "Toggle auto-equip on or off, and choose which attribute to compare items by.", null, gameCat, null );
		this.autoEquipPanelItem.actionText = "View and adjust";
        this.autoEquipPanelItem.mobileActionText = "View & Adjust";
		this.autoEquipPanelItem.categoryToActivate = this.autoEquipCat;
		
		// A non-breaking space on its own line gives a visible blank line in the detail text.
		MassiveGuiPanelItem autoOnOFF = this.leftPanel.CreateItem( "Auto-equip better loot: ON/OFF", "#ffffff", "Choose whether or not to automatically equip loot that is deemed an upgrade.\n\u00A0\nLoot upgrades are compared by the chosen attribute type in the list to the left.", null, this.autoEquipCat, null );
		autoOnOFF.actionText = "Toggle on/off";
        autoOnOFF.mobileActionText = "Toggle On/Off";
		autoOnOFF.action = MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff;
		
		// Each comparison entry below has the same shape: the SelectAttributeForItemComparison
		// action, an EquipmentAttributeType that confirming saves as an int under
		// ChosenItemComparisonAttributeType, and the Compare by label also kept in
		// defaultTextString.
		string defaultStr = "Compare by: ";
		
		MassiveGuiPanelItem itemRarityPanelItem = this.leftPanel.CreateItem( defaultStr + "Item Rarity", "#ffffff", "Compare items by the number of stars each item has." , null, this.autoEquipCat, null );
		itemRarityPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		itemRarityPanelItem.actionText = "Select";
        itemRarityPanelItem.mobileActionText = "Select";
		// The two INTERNAL_ types compare by rarity stars and by total attribute points rather
		// than by a single attribute.
		itemRarityPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.INTERNAL_ItemRarity;
		itemRarityPanelItem.defaultTextString = defaultStr + "Item Rarity";
		
		MassiveGuiPanelItem totalPanelItem = this.leftPanel.CreateItem( defaultStr + "Total Attribute Points", "#ffffff", "Compare items by the total number of attribute points each item has." , null, this.autoEquipCat, null );
		totalPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		totalPanelItem.actionText = "Select";
        totalPanelItem.mobileActionText = "Select";
		totalPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.INTERNAL_TotalAttributePoints;
		totalPanelItem.defaultTextString = defaultStr + "Total Attribute Points";
		
		MassiveGuiPanelItem dmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Base Damage", "#ffffff", "Compare items by how much +Base Damage each item has.", null, this.autoEquipCat, null );
		dmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		dmgPanelItem.actionText = "Select";
        dmgPanelItem.mobileActionText = "Select";
		dmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.BaseDamage;
		dmgPanelItem.defaultTextString = defaultStr + "Base Damage";
		
		MassiveGuiPanelItem ccPanelItem = this.leftPanel.CreateItem( defaultStr + "Crit Chance", "#ffffff", "Compare items by how much +Crit Chance each item has.", null, this.autoEquipCat, null );
		ccPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		ccPanelItem.actionText = "Select";
        ccPanelItem.mobileActionText = "Select";
		ccPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.CritChance;
		ccPanelItem.defaultTextString = defaultStr + "Crit Chance";
		
		MassiveGuiPanelItem hPanelItem = this.leftPanel.CreateItem( defaultStr + "Max Health", "#ffffff", "Compare items by how much +Max Health each item has.", null, this.autoEquipCat, null );
		hPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		hPanelItem.actionText = "Select";
        hPanelItem.mobileActionText = "Select";
		hPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MaxHealth;
		hPanelItem.defaultTextString = defaultStr + "Max Health";
		
		MassiveGuiPanelItem msPanelItem = this.leftPanel.CreateItem( defaultStr + "Movement Speed", "#ffffff", "Compare items by how much +Movement Speed each item has.", null, this.autoEquipCat, null );
		msPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		msPanelItem.actionText = "Select";
        msPanelItem.mobileActionText = "Select";
		msPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MovementSpeed;
		msPanelItem.defaultTextString = defaultStr + "Movement Speed";
		
		MassiveGuiPanelItem arPanelItem = this.leftPanel.CreateItem( defaultStr + "All Resistances", "#ffffff", "Compare items by how much +All Resistances each item has.", null, this.autoEquipCat, null );
		arPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		arPanelItem.actionText = "Select";
        arPanelItem.mobileActionText = "Select";
		arPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AllResistances;
		arPanelItem.defaultTextString = defaultStr + "All Resistances";
		
		MassiveGuiPanelItem aPanelItem = this.leftPanel.CreateItem( defaultStr + "Acid Resistance", "#ffffff", "Compare items by how much +Acid Resistance each item has.", null, this.autoEquipCat, null );
		aPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		aPanelItem.actionText = "Select";
        aPanelItem.mobileActionText = "Select";
		aPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AcidResistance;
		aPanelItem.defaultTextString = defaultStr + "Acid Resistance";
		
		MassiveGuiPanelItem frPanelItem = this.leftPanel.CreateItem( defaultStr + "Fire Resistance", "#ffffff", "Compare items by how much +Fire Resistance each item has.", null, this.autoEquipCat, null );
		frPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		frPanelItem.actionText = "Select";
        frPanelItem.mobileActionText = "Select";
		frPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.FireResistance;
		frPanelItem.defaultTextString = defaultStr + "Fire Resistance";

		MassiveGuiPanelItem lrPanelItem = this.leftPanel.CreateItem( defaultStr + "Lightning Resistance", "#ffffff", "Compare items by how much +Lightning Resistance each item has.", null, this.autoEquipCat, null );
		lrPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		lrPanelItem.actionText = "Select";
        lrPanelItem.mobileActionText = "Select";
		lrPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.LightningResistance;
		lrPanelItem.defaultTextString = defaultStr + "Lightning Resistance";
		
		MassiveGuiPanelItem prPanelItem = this.leftPanel.CreateItem( defaultStr + "Physical Resistance", "#ffffff", "Compare items by how much +Physical Resistance each item has.", null, this.autoEquipCat, null ); 
		prPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		prPanelItem.actionText = "Select";
        prPanelItem.mobileActionText = "Select";
		prPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.PhysicalResistance;
		prPanelItem.defaultTextString = defaultStr + "Physical Resistance";
		
		MassiveGuiPanelItem edPanelItem = this.leftPanel.CreateItem( defaultStr + "Explosion Damage", "#ffffff", "Compare items by how much +Explosion Damage each item has.", null, this.autoEquipCat, null );
		edPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		edPanelItem.actionText = "Select";
        edPanelItem.mobileActionText = "Select";
		edPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExplosionDamage;
		edPanelItem.defaultTextString = defaultStr + "Explosion Damage";
		
		MassiveGuiPanelItem meleeDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Melee Damage", "#ffffff", "Compare items by how much +Melee Damage each item has.", null, this.autoEquipCat, null );
		meleeDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		meleeDmgPanelItem.actionText = "Select";
        meleeDmgPanelItem.mobileActionText = "Select";
		meleeDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MeleeDamage;
		meleeDmgPanelItem.defaultTextString = defaultStr + "Melee Damage";
		
		MassiveGuiPanelItem hrPanelItem = this.leftPanel.CreateItem( defaultStr + "Health Regen", "#ffffff", "Compare items by how much +Health Regen each item has.", null, this.autoEquipCat, null );
		hrPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		hrPanelItem.actionText = "Select";
        hrPanelItem.mobileActionText = "Select";
		hrPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.HealthRegen;
		hrPanelItem.defaultTextString = defaultStr + "Health Regen";
		
		MassiveGuiPanelItem ecPanelItem = this.leftPanel.CreateItem( defaultStr + "Coin Find", "#ffffff", "Compare items by how much +Coin Find each item has.", null, this.autoEquipCat, null );
		ecPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		ecPanelItem.actionText = "Select";
        ecPanelItem.mobileActionText = "Select";
		ecPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExtraCoins;
		ecPanelItem.defaultTextString = defaultStr + "Coin Find";
		
		MassiveGuiPanelItem ehhPanelItem = this.leftPanel.CreateItem( defaultStr + "Health Find", "#ffffff", "Compare items by how much +Health Find each item has.", null, this.autoEquipCat, null );
		ehhPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		ehhPanelItem.actionText = "Select";
        ehhPanelItem.mobileActionText = "Select";
		ehhPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExtraHealthDropChance;
		ehhPanelItem.defaultTextString = defaultStr + "Health Find";
		
		MassiveGuiPanelItem rsPanelItem = this.leftPanel.CreateItem( defaultStr + "Reduced Stun Duration", "#ffffff", "Compare items by how much +Reduced Stun Duration each item has.", null, this.autoEquipCat, null );
		rsPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		rsPanelItem.actionText = "Select";
        rsPanelItem.mobileActionText = "Select";
		rsPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ReducedStunDuration;
		rsPanelItem.defaultTextString = defaultStr + "Reduced Stun Duration";
		
		MassiveGuiPanelItem hokPanelItem = this.leftPanel.CreateItem( defaultStr + "Health on Kill", "#ffffff", "Compare items by how much +Health on Kill each item has.", null, this.autoEquipCat, null );
		hokPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		hokPanelItem.actionText = "Select";
        hokPanelItem.mobileActionText = "Select";
		hokPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.HealthOnKill;
		hokPanelItem.defaultTextString = defaultStr + "Health on Kill";
		
		MassiveGuiPanelItem axDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Axe Damage", "#ffffff", "Compare items by how much +Axe Damage each item has.", null, this.autoEquipCat, null );
		axDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		axDmgPanelItem.actionText = "Select";
        axDmgPanelItem.mobileActionText = "Select";
		axDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AxeDamage;
		axDmgPanelItem.defaultTextString = defaultStr + "Axe Damage";
		
		MassiveGuiPanelItem edDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Emerald Dagger Damage", "#ffffff", "Compare items by how much +Emerald Dagger Damage each item has.", null, this.autoEquipCat, null );
		edDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		edDmgPanelItem.actionText = "Select";
        edDmgPanelItem.mobileActionText = "Select";
		edDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.EmeraldDaggerDamage;
		edDmgPanelItem.defaultTextString = defaultStr + "Emerald Dagger Damage";
		
		MassiveGuiPanelItem ftDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Flamethrower Damage", "#ffffff", "Compare items by how much +Flamethrower Damage each item has.", null, this.autoEquipCat, null );
		ftDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		ftDmgPanelItem.actionText = "Select";
        ftDmgPanelItem.mobileActionText = "Select";
		ftDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.FlamethrowerDamage;
		ftDmgPanelItem.defaultTextString = defaultStr + "Flamethrower Damage";
		
		MassiveGuiPanelItem gLDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Grenade Damage", "#ffffff", "Compare items by how much +Grenade Damage each item has.", null, this.autoEquipCat, null );
		gLDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		gLDmgPanelItem.actionText = "Select";
        gLDmgPanelItem.mobileActionText = "Select";
		gLDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.GrenadeDamage;
		gLDmgPanelItem.defaultTextString = defaultStr + "Grenade Damage";
		
		MassiveGuiPanelItem iwDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Ice Wand Damage", "#ffffff", "Compare items by how much +Ice Wand Damage each item has.", null, this.autoEquipCat, null );
		iwDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		iwDmgPanelItem.actionText = "Select";
        iwDmgPanelItem.mobileActionText = "Select";
		iwDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.IceWandDamage;
		iwDmgPanelItem.defaultTextString = defaultStr + "Ice Wand Damage";
		
		MassiveGuiPanelItem katanaDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Katana Damage", "#ffffff", "Compare items by how much +Katana Damage each item has.", null, this.autoEquipCat, null );
		katanaDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		katanaDmgPanelItem.actionText = "Select";
        katanaDmgPanelItem.mobileActionText = "Select";
		katanaDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.KatanaDamage;
		katanaDmgPanelItem.defaultTextString = defaultStr + "Katana Damage";
		
		MassiveGuiPanelItem rocketLauncherDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Rocket Launcher Damage", "#ffffff", "Compare items by how much +Rocket Launcher Damage each item has.", null, this.autoEquipCat, null );
		rocketLauncherDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		rocketLauncherDmgPanelItem.actionText = "Select";
        rocketLauncherDmgPanelItem.mobileActionText = "Select";
		rocketLauncherDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.RocketLauncherDamage;
		rocketLauncherDmgPanelItem.defaultTextString = defaultStr + "Rocket Launcher Damage";
		
		MassiveGuiPanelItem spikedClubDmgPanelItem = this.leftPanel.CreateItem( defaultStr + "Spiked Club Damage", "#ffffff", "Compare items by how much +Spiked Club Damage each item has.", null, this.autoEquipCat, null );
		spikedClubDmgPanelItem.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		spikedClubDmgPanelItem.actionText = "Select";
        spikedClubDmgPanelItem.mobileActionText = "Select";
		spikedClubDmgPanelItem.autoEquip_EquipmentAttributeType = EquipmentAttributeType.SpikedClubDamage;
		spikedClubDmgPanelItem.defaultTextString = defaultStr + "Spiked Club Damage";

		// Device reassignment is offered only on desktop layouts without the keyboard co-op
		// marker.
		if ( !this.hero.mobileButtonArea && !GameObject.FindWithTag("KEYBOARD_COOP") ) 
		{
			// Looked up by absolute path at the root of the hierarchy.
			GameObject newGameInfoGo = GameObject.Find("/NewGameInfo");
			
			if ( newGameInfoGo ) // so title screen does not show option
			{
				MassiveGuiCategory inputDevicesCat = this.CreateCategory( "Input Device Assignment" , "Input Device Assignment" );
				inputDevicesCat.parentCategory = inputCat;
				MassiveGuiPanelItem assignInputPI = this.leftPanel.CreateItem( "Assign Input Devices...", "#ffffff", "Reassign input devices for specific players.", null, inputCat, null );
				assignInputPI.categoryToActivate = inputDevicesCat;

				assignInputPI.actionText = "Choose a player...";
                assignInputPI.mobileActionText = "Choose a Player...";
				
				GameInfo gi = (GameInfo)newGameInfoGo.GetComponent(typeof(GameInfo));
				
				// heroIndex counts from 1 for the labels, and the entry stores heroIndex - 1,
				// which Update uses to index gameInfo.heroes. playerNames and heroes are therefore
				// read at the same positions as playerInputTypes.
				int heroIndex = 1;
				foreach( LocalCoopSetupInputType inputType in gi.playerInputTypes )
				{
					MassiveGuiPanelItem pi = this.leftPanel.CreateItem( "Assign Input Device for Player " + heroIndex + "...", "#ffffff", "Choose which input device Player " + heroIndex + " (" + gi.playerNames[heroIndex-1] + ") will use." , null, inputDevicesCat, null );
					pi.action = MassiveGuiPanelItemAction.ReassignController;
					pi.actionText = "Assign input device...";
                    pi.mobileActionText = "Assign Input Device...";
					pi.heroIndexForControllerAssignment = heroIndex-1;
					heroIndex++;
				}
			}
		}
		
		if ( !this.hero.mobileButtonArea )
		{
			// Toggles the AutomaticallySelectControllerIfDetected preference through the
			// ToggleAutomaticControllerInputSelection action.
			this.autoSelectControllerInputPanelItem = this.leftPanel.CreateItem( "Automatic Device Selection", "#ffffff", "When a singleplayer game starts, automatically select which input device to use: On" , null, inputCat, null );
			this.autoSelectControllerInputPanelItem.actionText = "Toggle on/off";
            this.autoSelectControllerInputPanelItem.mobileActionText = "Toggle On/Off";
			this.autoSelectControllerInputPanelItem.action = MassiveGuiPanelItemAction.ToggleAutomaticControllerInputSelection;
		}
			
		if ( !this.hero.mobileButtonArea ) 
		{
			// Toggles the UpDownNavigatesWeaponWheel preference, stored as 1 or -1 in Update.
			this.upDownNavigatesWeaponWheelPanelItem = this.leftPanel.CreateItem( "Up/Down Behaviour", "#ffffff", "When pressing Up or Down to quickly switch items, use the Weapon Wheel's item order instead of the main inventory's item order: On" , null, inputCat, null );
			this.upDownNavigatesWeaponWheelPanelItem.actionText = "Toggle";
            this.upDownNavigatesWeaponWheelPanelItem.mobileActionText = "Toggle";
			this.upDownNavigatesWeaponWheelPanelItem.action = MassiveGuiPanelItemAction.ToggleUpDownNavigatesWeaponWheel;
		}

		if ( !this.hero.mobileButtonArea ) 
		{
			// Four axis inversion toggles. Each flips one flag on hero.input and saves the input
			// file straight away.
			MassiveGuiPanelItem invertDPadXPI = this.leftPanel.CreateItem( "Invert D-Pad X Axis", "#ffffff", "When using a controller, invert the D-Pad's horizontal axis.", null, inputCat, null );
			invertDPadXPI.action = MassiveGuiPanelItemAction.InvertDPadXAxis;
			invertDPadXPI.actionText = "Toggle";
            invertDPadXPI.mobileActionText = "Toggle";
			
			MassiveGuiPanelItem invertDPadYPI = this.leftPanel.CreateItem( "Invert D-Pad Y Axis", "#ffffff", "When using a controller, invert the D-Pad's vertical axis.", null, inputCat, null );
			invertDPadYPI.action = MassiveGuiPanelItemAction.InvertDPadYAxis;
			invertDPadYPI.actionText = "Toggle";
            invertDPadYPI.mobileActionText = "Toggle";
			
			MassiveGuiPanelItem invertTSXPI = this.leftPanel.CreateItem( "Invert Thumbstick X Axis", "#ffffff", "When using a controller, invert the thumbstick's horizontal axis.", null, inputCat, null );
			invertTSXPI.action = MassiveGuiPanelItemAction.InvertThumbstickXAxis;
			invertTSXPI.actionText = "Toggle";
            invertTSXPI.mobileActionText = "Toggle";
			
			MassiveGuiPanelItem invertTSYPI = this.leftPanel.CreateItem( "Invert Thumbstick Y Axis", "#ffffff", "When using a controller, invert the thumbstick's vertical axis.", null, inputCat, null );
			invertTSYPI.action = MassiveGuiPanelItemAction.InvertThumbstickYAxis;
			invertTSYPI.actionText = "Toggle";
            invertTSYPI.mobileActionText = "Toggle";
		}
		
		// The Game Center reset entry goes into the game options on touch, non-Android layouts.
		if ( this.hero.mobileButtonArea && !GameObject.FindWithTag("IS_ANDROID") ) 
		{
			MassiveGuiPanelItem resetIosAchievementsPanelItem = this.leftPanel.CreateItem( "Reset Achievements", "#ffffff", "<color=#f10000>WARNING:</color> This will reset your Tallowmere Game Center Achievements.", null, gameCat, null );
			resetIosAchievementsPanelItem.actionText = "Reset achievements";
            resetIosAchievementsPanelItem.mobileActionText = "Reset Achievements";
			resetIosAchievementsPanelItem.action = MassiveGuiPanelItemAction.ResetIosAchievements;
		}
		
		// The inventory category gets no parent, so it is a separate root rather than a branch of
		// the main menu.
		this.inventoryCat = this.CreateCategory( "Inventory" , "Inventory" );
		this.inventoryCat.iconTexture = this.titleTextureInventory;
		
		// The options entry is wired only now, after optionsCategory was created.
		optionsPanelItem.categoryToActivate = optionsCategory;

		// The entries for the five inventory lists are created first; their categories and targets
		// are wired below.
		this.weaponsPanelItem = this.leftPanel.CreateItem( "Weapons...", "#ffffff", "View your weapons." , null, this.inventoryCat, null );
		this.weaponsPanelItem.actionText = "View your weapons";
        this.weaponsPanelItem.mobileActionText = "View Your Weapons";
		MassiveGuiPanelItem potPI = this.leftPanel.CreateItem( "Potions...", "#ffffff", "View your potions." , null, this.inventoryCat, null );
		potPI.actionText = "View your potions";
        potPI.mobileActionText = "View Your Potions";
		this.shieldsPanelItem = this.leftPanel.CreateItem( "Shields...", "#ffffff", "View your shields." , null, this.inventoryCat, null );
		this.shieldsPanelItem.actionText = "View your shields";
        this.shieldsPanelItem.mobileActionText = "View Your Shields";
		this.outfitsPanelItem = this.leftPanel.CreateItem( "Outfits...", "#ffffff", "View your outfits." , null, this.inventoryCat, null );
		this.outfitsPanelItem.actionText = "View your outfits";
        this.outfitsPanelItem.mobileActionText = "View Your Outfits";
		this.headgearPanelItem = this.leftPanel.CreateItem( "Headgear...", "#ffffff", "View your headgear." , null, this.inventoryCat, null );
		this.headgearPanelItem.actionText = "View your headgear";
        this.headgearPanelItem.mobileActionText = "View Your Headgear";
		// Traits and statistics entries are skipped on screens 480 pixels tall or less, the same
		// height threshold UpdatePositions uses to change the background height.
		if ( Screen.height > 480 )
		{
			this.traitsPanelItem = this.leftPanel.CreateItem( "Traits", "#ffffff", "These are your traits, calculated from your passives\nand equipped gear attributes:", null, this.inventoryCat, null );
			this.statsPanelItem = this.leftPanel.CreateItem( "Statistics", "#ffffff", "Statistics for your current run:" , null, this.inventoryCat, null );
		}
		
		// Each inventory list category is linked both ways: parentCategory back to the inventory,
		// and categoryToActivate from its entry.
		this.weaponsCat = this.CreateCategory( "Weapons" , "Weapons" );
		this.weaponsCat.iconTexture = this.titleTextureWeapons;
		this.weaponsCat.parentCategory = this.inventoryCat;
		this.weaponsPanelItem.categoryToActivate = this.weaponsCat;
		
		this.shieldsCat = this.CreateCategory( "Shields" , "Shields" );
		this.shieldsCat.iconTexture = this.titleTextureShields;
		this.shieldsCat.parentCategory = this.inventoryCat;
		this.shieldsPanelItem.categoryToActivate = this.shieldsCat;

		
		this.outfitCat = this.CreateCategory( "Outfits" , "Outfits" );
		this.outfitCat.parentCategory = this.inventoryCat;
		this.outfitsPanelItem.categoryToActivate = this.outfitCat;

		this.headgearCat = this.CreateCategory( "Headgear" , "Headgear" );
		this.headgearCat.parentCategory = this.inventoryCat;
		this.headgearPanelItem.categoryToActivate = this.headgearCat;
		
		this.potionsCat = this.CreateCategory( "Potions" , "Potions" );
		this.potionsCat.parentCategory = this.inventoryCat;
		potPI.categoryToActivate = this.potionsCat;
	}
    /// <summary>
    /// Adds one entry for go to cat and decides its title, detail text, rarity colour and action.
    /// When the root of cat's category chain belongs to a merchant, the entry becomes a purchase
    /// (the merchant's own list) or a sale (the hero's list), with its price written into both the
    /// detail and the action text. Otherwise it is an Equip entry.
    /// </summary>
    public void CreatePanelItemForEquippableObject (GameObject go, MassiveGuiCategory cat, Hero goBelongsToHero)
    {
        Consumable cons = (Consumable)go.GetComponent(typeof(Consumable));
        EquipmentAttributes ea = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
        MassiveGuiPanelItemVars vars = (MassiveGuiPanelItemVars)go.GetComponent(typeof(MassiveGuiPanelItemVars));
        
        // The title falls back from the EquipmentAttributes name to the MassiveGuiPanelItemVars
        // name to the GameObject's name. The detail falls back from the equipment description to
        // the consumable description to the literal x_x.
        string title = (ea) ? ea.equipmentName : ((vars) ? vars.itemName : go.name);
        string detailText = (ea) ? ea.detailedDescription : ((cons) ? cons.GetDescriptionForRightPanel() : "x_x");
        string actionText = "Equip";
        string mobileActionText = "Equip";
        MassiveGuiPanelItemAction action = MassiveGuiPanelItemAction.Equip;
        
        // Whether this is a shop screen depends on the merchant set on the root of cat's category
        // chain.
        Merchant ma = cat.GetRootCategory().merchant;
        
        int coins = 0;
        
        if ( ma ) // merchant menu
        {
            MerchantValue mv = (MerchantValue)go.GetComponent(typeof(MerchantValue));
            // A MerchantValue is added on first use, so the base price can be stored on the object
            // and read back when the purchase or sale is confirmed.
            if ( !mv ) mv = (MerchantValue)go.AddComponent(typeof(MerchantValue));
            
            // Entries in the merchant's own category are offered for purchase.
            if ( cat == ma.merchantItemsCat )
            {
                // The buy price is the merchant-type price plus a rarity surcharge: an item priced
                // 600 with rarity 5 shows 600 + 1800 = 2400 coins.
                mv.coins = Merchant.GetPurchasePriceOfObject( go, ma.type );
                coins = mv.coins + MassiveGui.GetExtraCoinCostWhenBuyingSomething(ea);
                detailText = detailText + "<size=9>\n\u00A0\n</size><color=" + Coin.fontColor + ">Purchase for " + NumberHelper.NumberFormat(coins) + " Coins</color>";
                actionText = "Purchase for " + NumberHelper.NumberFormat(coins) + " Coins";
                mobileActionText = "Purchase";
                action = MassiveGuiPanelItemAction.Purchase;
            }
            else if ( cat == ma.heroItemsCat )
            {
                // The sale price is based on the Home price, not on the current merchant's type.
                // It is scaled by MerchantSellReduction and truncated by the int cast, so 253 ×
                // 0.4 = 101.2 shows as 101.
                mv.coins = Merchant.GetPurchasePriceOfObject( go, MerchantType.Home );
                // Consumables are sold one unit at a time, which is why their text reads Sell one.
                string actionModifier = ( (Consumable)go.GetComponent(typeof(Consumable)) ) ? "Sell one" : "Sell";
                detailText = detailText + "<size=9>\n\u00A0\n</size><color=" + Coin.fontColor + ">" + actionModifier + " for " + NumberHelper.NumberFormat( (int)(mv.coins * MerchantSellReduction) ) + " Coins</color>";
                actionText = actionModifier + " for " + NumberHelper.NumberFormat( (int)(mv.coins * MerchantSellReduction) ) + " Coins";
                mobileActionText = ( (Consumable)go.GetComponent(typeof(Consumable)) ) ? "Sell One" : "Sell";
                action = MassiveGuiPanelItemAction.Sell;
            }
        }
        
        if ( go )
        {
            InventoryItem ii = (InventoryItem)go.GetComponent(typeof(InventoryItem));
            RarityNames rn = (RarityNames)go.GetComponent(typeof(RarityNames));
            
            // Flavour text from InventoryItem takes precedence over RarityNames. Either one is
            // appended only when it is not empty, in a smaller size and the flavour colour.
            if ( ii && ii.flavourString != string.Empty ) detailText = detailText + "<size=15>\n\u00A0\n<color=" + this.flavourStringColor + ">" + ii.flavourString + "</color></size>";
            else if ( rn && rn.flavourString != string.Empty ) detailText = detailText + "<size=15>\n\u00A0\n<color=" + this.flavourStringColor + ">" + rn.flavourString + "</color></size>";
        }
        
        // Rarity sets the title colour; objects without EquipmentAttributes are white.
        string hexColor = ( ea ) ? EquipmentAttributes.GetRarityHexColorFromInt(ea.rarity) : "#ffffff";
        
        MassiveGuiPanelItem pi = this.leftPanel.CreateItem( title , hexColor , detailText , go , cat , goBelongsToHero );
        pi.actionText = actionText;
        pi.mobileActionText = mobileActionText;
        pi.action = action;
        pi.descriptionLineSpacing = 1.25f;
        // Resized after the action and line spacing are set.
        pi.ResizeForEquipment();
    }
    /// <summary>
    /// Rarity surcharge added to a purchase price: rarity 3 adds 200, 4 adds 800, 5 adds 1800, 6
    /// adds 3200 and 7 adds 5000. Any other rarity, or no EquipmentAttributes, adds 0. The same
    /// surcharge is used when listing and when confirming a purchase, so the shown and charged
    /// prices agree.
    /// </summary>
    public static int GetExtraCoinCostWhenBuyingSomething (EquipmentAttributes ea)
    {
        int tempCoins = 0;
        
        if ( ea )
        {
            switch (ea.rarity)
            {
                case 7: tempCoins = 5000; break;
                case 6: tempCoins = 3200; break;
                case 5: tempCoins = 1800; break;
                case 4: tempCoins = 800; break;
                case 3: tempCoins = 200; break;
                default: break;
            }
        }
        
        return tempCoins;
    }
    /// <summary>
    /// Rebuilds the weapons list from scratch. Existing entries are destroyed, then each live
    /// inventory item that has a Weapon2 and is not tagged FlagBanner gets an entry, and the parent
    /// entry's label is reset.
    /// </summary>
    public void UpdateWeaponItems ()
    {
        this.weaponsCat.DestroyPanelItems();
		foreach ( InventoryItem ii in this.hero.inventory.items )
        {
            // The null check skips list entries whose objects have been destroyed.
            if ( ii && ii.gameObject.tag != "FlagBanner" && ii.GetComponent(typeof(Weapon2)) )
            {
                this.CreatePanelItemForEquippableObject( ii.gameObject , this.weaponsCat , this.hero );
            }
        }
        this.weaponsPanelItem.SetText( "Weapons..." , "#ffffff" );
    }
    /// <summary>
    /// Same rebuild pattern for outfits, read from hero.em.outfits, skipping destroyed entries.
    /// </summary>
    public void UpdateOutfitItems ()
    {
		this.outfitCat.DestroyPanelItems();
		foreach ( Outfit o in this.hero.em.outfits )
		{
			if ( o )
			{
				this.CreatePanelItemForEquippableObject( o.gameObject , this.outfitCat , this.hero );
			}
		}
		this.outfitsPanelItem.SetText( "Outfits..." , "#ffffff" );
    }
    /// <summary>
    /// Same rebuild pattern for headgear, read from hero.em.hats.
    /// </summary>
    public void UpdateHeadgearItems ()
    {
		this.headgearCat.DestroyPanelItems();
		foreach ( Hat hat in this.hero.em.hats )
		{
			if ( hat )
			{
				this.CreatePanelItemForEquippableObject( hat.gameObject , this.headgearCat , this.hero );
			}
		}
		this.headgearPanelItem.SetText( "Headgear..." , "#ffffff" );
    }
    /// <summary>
    /// Same rebuild pattern for shields, read from hero.em.shields.
    /// </summary>
    public void UpdateShieldItems ()
    {
		this.shieldsCat.DestroyPanelItems();
		foreach ( Shield s in this.hero.em.shields )
		{
			if ( s )
			{
				this.CreatePanelItemForEquippableObject( s.gameObject , this.shieldsCat , this.hero );
			}
		}
		this.shieldsPanelItem.SetText( "Shields..." , "#ffffff" );
	}
	/// <summary>
	/// Potions are consumables in the general inventory. Unlike the other rebuilds, this one resets
	/// no parent label.
	/// </summary>
	public void UpdatePotionItems ()
	{
		this.potionsCat.DestroyPanelItems();
		
		foreach ( InventoryItem ii in this.hero.inventory.items )
		{
			if ( ii && ii.GetComponent(typeof(Consumable)) )
			{
				this.CreatePanelItemForEquippableObject( ii.gameObject , this.potionsCat , this.hero );
			}
		}
	}
	
	/// <summary>
	/// Instantiates the category prefab, starts it inactive, names it, links it back to this
	/// MassiveGui, appends it to categories and parents it at the container's origin. Only the very
	/// first category created becomes currentCategory; later ones wait for SetAsCurrentCategory.
	/// </summary>
	public MassiveGuiCategory CreateCategory (string newName, string breadcrumbName)
	{
		MassiveGuiCategory cat = (MassiveGuiCategory)UnityEngine.Object.Instantiate( this.categoryPrefab ).GetComponent(typeof(MassiveGuiCategory));
		// The category stays inactive until it is made current.
		cat.gameObject.SetActive(false);
		cat.name = newName;
		cat.massiveGui = (MassiveGui)GetComponent(typeof(MassiveGui));
		this.categories.Add( cat );
		if ( this.categories.Count == 1 ) this.currentCategory = cat;
		cat.transform.parent = this.categoriesContainer.transform;
		cat.transform.localPosition = Vector3.zero;
		cat.categoryName = newName;
		cat.breadcrumbName = breadcrumbName;
		return cat;
	}
	
	/// <summary>
	/// Writes the hint line. First comes [key] plus the selected entry's action text in the coin
	/// colour, when that text exists, then [Up/Down/back key] Navigate. Key names come from the
	/// hero's bindings for non-keyboard input, fixed words on touch layouts, and the interact
	/// binding or Esc for keyboard players. For example, a keyboard player on Options sees the
	/// interact key's display name in brackets followed by Edit game options.
	/// </summary>
	public void UpdateActionsText ()
	{
		if ( this.hero.ui )
		{
			// True for every input type except Keyboard. Keyboard players confirm with interact,
			// so their hint names that binding instead.
			bool hasCorrectControls = this.hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard;
			
			this.actions.text = "";
			
			// There is no action line when nothing is selected or the action text is empty; the
			// navigate line is always written.
			if ( this.currentCategory.selectedItem && !string.IsNullOrEmpty( this.currentCategory.selectedItem.actionText ) )
			{
				string selectKeyName = null;
				// On desktop the volume and decal entries are changed with left/right, so their
				// hint names those keys rather than a confirm key.
				if ( !this.hero.mobileButtonArea && ( this.currentCategory.selectedItem == this.musicPanelItem || this.currentCategory.selectedItem == this.soundEffectsPanelItem || this.currentCategory.selectedItem == this.decalLimitPanelItem ) ) 
				{
					selectKeyName = "Left/Right";
				}
				else 
				{
					if ( hasCorrectControls ) selectKeyName = this.hero.input.confirm.GetDisplayName(this.hero);
					else if ( this.hero.mobileButtonArea ) selectKeyName = "Confirm";
					else selectKeyName = this.hero.input.interact.GetDisplayName(this.hero);
				}
				this.actions.text = "[" + selectKeyName + "] " + "<color=" + Coin.fontColor + ">" + this.currentCategory.selectedItem.actionText + "</color>" + "\n";
			}
			
			string backKeyName = null;
			// Back key: the bound goBack for non-keyboard input, Back on touch layouts, Esc for
			// keyboard players.
			if ( hasCorrectControls ) backKeyName = this.hero.input.goBack.GetDisplayName(this.hero);
			else if ( this.hero.mobileButtonArea ) backKeyName = "Back";
			else backKeyName = "Esc";
			// Trailing non-breaking spaces pad the end of the line.
			this.actions.text = this.actions.text + "[Up/Down/" + backKeyName + "] <color=#00deff>Navigate</color>" + "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0";
		}
	}
    
	/// <summary>
	/// Per-frame driver. It advances any slide, lays the menu out, reads input and applies at most
	/// one outcome from the chain below, then refreshes the right panel. The whole input chain is
	/// skipped while the dev console is open.
	/// </summary>
	public void Update ()
	{
		if ( this.slidingUp ) 
		{
			Vector3 newPos = this.transform.position;
			// SmoothStep eases y from -1 (hidden) to 0 (shown) as the helper's percentage goes
			// from 0 to 1.
			newPos.y = Mathf.SmoothStep( -1 , 0 , this.sshSlide.GetPercentage() );
			this.transform.position = newPos;
			if ( this.sshSlide.IsDone() ) this.slidingUp = false;
		} 
		else if ( this.slidingDown ) 
		{
			Vector3 newPos = this.transform.position;
			newPos.y = Mathf.SmoothStep( 0 , -1 , this.sshSlide.GetPercentage() );
			this.transform.position = newPos;
			// At the end of a slide-down the alert and this object are deactivated, but the rest
			// of this frame's Update still runs.
			if ( this.sshSlide.IsDone() )
			{
				this.slidingDown = false;
				if ( this.alert.gameObject.activeSelf ) this.alert.gameObject.SetActive(false);
				this.gameObject.SetActive(false); 
			}
		}

		UpdatePositions();
		
		// -10 marks that no move happened this frame; every index computed below is greater than
		// that.
		int selectIndex = -10;
		int currentIndex = this.currentCategory.items.IndexOf(this.currentCategory.selectedItem);
		bool moveUp = false;
		bool moveDown = false;
		// Held-key repeat interval in seconds. The first repeat waits longer; see lastTimeMovedUp.
		float delayTime = 0.08f;
		
		// Confirm comes from the Confirm action, the Return key in every case, or Interact for
		// keyboard players.
		bool confirmKeyDown = ( HeroInput.GetActionDown( MimAction.Confirm , this.hero ) || Input.GetKeyDown(KeyCode.Return) || (this.hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard && HeroInput.GetActionDown(MimAction.Interact, this.hero) ) );
		
		// The Down flags (GetKeyDown, GetActionDown) start a move; the State flags (GetKey,
		// GetAction) drive auto-repeat while held. The previous and next item actions count as up
		// and down.
		bool upKey = Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || HeroInput.GetActionDown( MimAction.MoveUp , this.hero ) || HeroInput.GetActionDown( MimAction.PrevItem , this.hero );
		bool upKeyState = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || HeroInput.GetAction( MimAction.MoveUp , this.hero ) || HeroInput.GetAction( MimAction.PrevItem , this.hero );
		// Left and right also accept the hero's d-pad helper edges.
		bool moveRightKey = Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || HeroInput.GetActionDown( MimAction.MoveRight , this.hero ) || this.hero.inputAxisHelper.dpadRight_getKeyDown;
		bool downKey = Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || HeroInput.GetActionDown( MimAction.MoveDown , this.hero ) || HeroInput.GetActionDown( MimAction.NextItem , this.hero );
		bool downKeyState = Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || HeroInput.GetAction( MimAction.MoveDown , this.hero ) || HeroInput.GetAction( MimAction.NextItem , this.hero );
		bool moveLeftKey = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || HeroInput.GetActionDown( MimAction.MoveLeft , this.hero ) || this.hero.inputAxisHelper.dpadLeft_getKeyDown;
		
		// up
		if ( upKey ) 
		{
            // Keyboard players always move on a fresh press. Other input types ignore a fresh
            // press that comes within keyDownTimeLimit of the previous accepted one.
            bool shouldMove = !( this.hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard && Time.realtimeSinceStartup < this.timeLastPressedKeyDown + this.keyDownTimeLimit );
            if ( shouldMove )
            {
                this.timeLastPressedKeyDown = Time.realtimeSinceStartup;
                moveUp = true;
                // Pushes the repeat base 0.18 s ahead (0.08 × 2.25). With the 0.08 s check below,
                // a held key first repeats about 0.26 s after the press and then every 0.08 s.
                this.lastTimeMovedUp = Time.realtimeSinceStartup + delayTime * 2.25f;
            }
		} 
		else if ( upKeyState &&
		 	!( Time.realtimeSinceStartup < this.lastTimeMovedUp + delayTime ) ) 
		 {
			// Reached only when up was not freshly pressed this frame and the repeat time has
			// passed. A held up key that is not yet due lets the down checks below run.
			moveUp = true;
			this.lastTimeMovedUp = Time.realtimeSinceStartup;
		}
		// down
		else if ( downKey ) 
		{
            // Same throttle for non-keyboard input as for up.
            bool shouldMove = !( this.hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard && Time.realtimeSinceStartup < this.timeLastPressedKeyDown + this.keyDownTimeLimit );
            if ( shouldMove )
            {
                this.timeLastPressedKeyDown = Time.realtimeSinceStartup;
                moveDown = true;
                // Same 0.18 s lead before the first repeat as for up.
                this.lastTimeMovedDown = Time.realtimeSinceStartup + delayTime * 2.25f;
            }
		} 
		else if ( downKeyState &&
			!( Time.realtimeSinceStartup < this.lastTimeMovedDown + delayTime ) ) 
		 {
			// Held down repeats every 0.08 s once due.
			moveDown = true;
			this.lastTimeMovedDown = Time.realtimeSinceStartup;
		}
		
		// This unbraced if covers the entire else-if chain, down to the decal confirm and category
		// activation.
		if ( !this.hero.ui.devConsole.IsOpen() )
		if ( moveUp ) 
		{
			selectIndex = currentIndex - 1;
			// Wrap-around: moving up from the first entry selects the last.
			if ( selectIndex == -1 ) selectIndex = this.currentCategory.items.Count - 1;
		} 
		else if ( moveDown ) 
		{
			selectIndex = currentIndex + 1;
			// Wrap-around: moving down from the last entry selects the first, so in a 4-entry list
			// index 3 goes to 0.
			if ( selectIndex == this.currentCategory.items.Count  ) selectIndex = 0;
		} 
		else if ( moveLeftKey ) 
		{
		    // Left lowers music or effect volume by one step through the volume manager when the
		    // matching entry is selected.
		    if ( this.currentCategory.selectedItem == this.musicPanelItem ) this.hero.ui.vm.LowerMusicLevel();
		    else if ( this.currentCategory.selectedItem == this.soundEffectsPanelItem ) this.hero.ui.vm.LowerSfxLevel();
		    else if ( this.currentCategory.selectedItem == this.decalLimitPanelItem ) 
		    {
		        // The decal limit is stored as notches from 0 to 10, each worth 50 decals: notch 3
		        // gives a limit of 150 and notch 10 gives 500. Left lowers it by one notch and
		        // stops at 0 with no sound.
		        int notchLevel = PlayerPrefs.GetInt("DecalLimitNotches");
		        if ( notchLevel > 0 ) 
		        {
		            notchLevel -= 1;
                    PlayerPrefs.SetInt("DecalLimitNotches" , notchLevel);
                    PlayerPrefs.Save();
                    this.hero.levelCreator.decalLimit = notchLevel * 50;
                    this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
                }
            }
		}
		else if ( moveRightKey ) 
		{
		    if ( this.currentCategory.selectedItem == this.musicPanelItem ) this.hero.ui.vm.RaiseMusicLevel();
		    else if ( this.currentCategory.selectedItem == this.soundEffectsPanelItem ) this.hero.ui.vm.RaiseSfxLevel();
		    else if ( this.currentCategory.selectedItem == this.decalLimitPanelItem ) 
		    {
		        int notchLevel = PlayerPrefs.GetInt("DecalLimitNotches");
		        // Right raises it by one notch and stops at 10.
		        if ( notchLevel < 10 ) 
		        {
		            notchLevel += 1;
                    PlayerPrefs.SetInt("DecalLimitNotches" , notchLevel);
                    PlayerPrefs.Save();
                    this.hero.levelCreator.decalLimit = notchLevel * 50;
                    this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
                }
            }
		}
		else if ( confirmKeyDown && this.currentCategory.selectedItem && this.currentCategory.selectedItem.action != MassiveGuiPanelItemAction.None ) 
		{
            // Entries with an action are dispatched here. Entries whose action is None fall
            // through to the volume, decal and category branches further down.
            MassiveGuiPanelItemAction act = this.currentCategory.selectedItem.action;
            if ( act == MassiveGuiPanelItemAction.StartChallenge )
            {
                // A persistent QUICK_RESTART object with kittensToKill 0 survives the scene load
                // that starts the challenge.
                GameObject quickRestart = new GameObject();
                quickRestart.name = "QUICK_RESTART";
                quickRestart.tag = "QUICK_RESTART";
                UnityEngine.Object.DontDestroyOnLoad(quickRestart);
                QuickRestart qs = (QuickRestart)quickRestart.AddComponent(typeof(QuickRestart));
                qs.kittensToKill = 0;
				ChallengeManager.Get().currentChallenge = this.currentCategory.selectedItem.challenge;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				SlideDown();
				this.hero.ui.bigBlackScreenOverlay.ShowOverlay();
				// The level loads once the black overlay has run for its full duration.
				this.hero.levelCreator.Invoke( "LoadNewLevel" , BigBlackScreenOverlay.duration );
			}
            else if ( act == MassiveGuiPanelItemAction.InvertDPadXAxis ) 
            {
                this.hero.input.invertDPadXAxis = !this.hero.input.invertDPadXAxis;
                // Each inversion toggle flips one flag on the hero's input and saves the input
                // file straight away.
                HeroInput.SaveInputToFile( this.hero );
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.InvertDPadYAxis ) 
            {
                this.hero.input.invertDPadYAxis = !this.hero.input.invertDPadYAxis;
                HeroInput.SaveInputToFile( this.hero );
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.InvertThumbstickXAxis ) 
            {
                this.hero.input.invertThumbstickXAxis = !this.hero.input.invertThumbstickXAxis;
                HeroInput.SaveInputToFile( this.hero );
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.InvertThumbstickYAxis ) 
            {
                this.hero.input.invertThumbstickYAxis = !this.hero.input.invertThumbstickYAxis;
                HeroInput.SaveInputToFile( this.hero );
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.ReassignController )
            {
                // Targets the hero at the entry's stored zero-based index; the prompt shows the
                // player as 1-based.
                this.hero.ui.inputDeviceReassigner.hero = this.hero.ui.gameInfo.heroes[this.currentCategory.selectedItem.heroIndexForControllerAssignment];
                this.hero.ui.inputDeviceReassigner.text.text = "Player " + (this.currentCategory.selectedItem.heroIndexForControllerAssignment+1) + ", press any button on the controller you want to use, or press Spacebar to use the keyboard.";
                this.hero.ui.inputDeviceReassigner.gameObject.SetActive(true);
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
                SlideDown();
                // Game time stays frozen while the reassignment prompt is up.
                Time.timeScale = 0;
            }
            else if ( act == MassiveGuiPanelItemAction.AllowVibration ) 
			{
				// Vibration is stored per hero under Hero<index>_AllowVibration as 1 or 0. Any
				// value other than 1, including a missing key, counts as off, so the first toggle
				// turns it on.
				int heroIndex = this.hero.ui.gameInfo.heroes.IndexOf(this.hero);
				
				if ( PlayerPrefs.GetInt( "Hero" + heroIndex + "_AllowVibration" ) == 1 ) PlayerPrefs.SetInt( "Hero" + heroIndex + "_AllowVibration" , 0 );
				else PlayerPrefs.SetInt( "Hero" + heroIndex + "_AllowVibration" , 1 );
				PlayerPrefs.Save();
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
			}
            else if ( act == MassiveGuiPanelItemAction.SetAntiAliasing ) 
            {
                // Applied immediately and saved under AntiAliasingAmount.
                QualitySettings.antiAliasing = this.currentCategory.selectedItem.antiAliasingAmount;
                PlayerPrefs.SetInt( "AntiAliasingAmount" , this.currentCategory.selectedItem.antiAliasingAmount );
                PlayerPrefs.Save();
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.ResetIosAchievements )
            { 
                // Game Center calls are made only when an object tagged GameCenterAuthenticated
                // exists; otherwise a red error alert is shown.
                if ( GameObject.FindGameObjectWithTag("GameCenterAuthenticated") )
                {
                    this.hero.mobileButtonArea.gameObject.SendMessage("ResetIosAchievements");
                    this.alert.ShowAlert( "Done" , AlertColor.Green , this.hero );
                    this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
                }
                else this.alert.ShowAlert( "Error: Not logged into Game Center" , AlertColor.Red , this.hero );
            }
            else if ( act == MassiveGuiPanelItemAction.ToggleUpDownNavigatesWeaponWheel )
            {
                // These three toggles store 1 for on and -1 for off. A missing key reads as 0,
                // which is not 1, so the first toggle writes 1.
                if ( PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel") == 1 ) PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel" , -1);
                else PlayerPrefs.SetInt("UpDownNavigatesWeaponWheel" , 1);
                PlayerPrefs.Save();
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.ToggleAutomaticControllerInputSelection )
            {
                if ( PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected") == 1 ) PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected" , -1);
                else PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected" , 1);
                PlayerPrefs.Save();
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff )
            {
                if ( PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1 ) PlayerPrefs.SetInt("AutoEquipBetterLoot" , -1);
                else PlayerPrefs.SetInt("AutoEquipBetterLoot" , 1);
                PlayerPrefs.Save();
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.SelectAttributeForItemComparison )
            {
                // Saves the entry's attribute type as its int value under
                // ChosenItemComparisonAttributeType.
                PlayerPrefs.SetInt("ChosenItemComparisonAttributeType",(int)this.currentCategory.selectedItem.autoEquip_EquipmentAttributeType);
                PlayerPrefs.Save();
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
            }
            else if ( act == MassiveGuiPanelItemAction.ChangeFontSize ) 
            {
                this.hero.ui.fontSizeHelper.IncrementFontSize();
            }
            else if ( act == MassiveGuiPanelItemAction.ShowSteamLeaderboards ) 
			{
				// The Steam overlay is opened by a SendMessage to the object tagged
				// SteamOverlayHelper, and only while a Steam manager exists.
				if ( this.hero.ui.steamManager ) GameObject.FindWithTag("SteamOverlayHelper").SendMessage( "OpenURL" , "http://steamcommunity.com/stats/STEAM_APP_ID/leaderboards/STEAM_LEADERBOARD_ID" );
				else this.alert.ShowAlert( "Error: Not logged into Steam" , AlertColor.Red , this.hero );
			}
			
            else if ( act == MassiveGuiPanelItemAction.ShowIosLeaderboards ) 
			{
				if ( GameObject.FindGameObjectWithTag("GameCenterAuthenticated") ) 
					{
						this.hero.mobileButtonArea.gameObject.SendMessage("ShowLeaderboards");
					}
				else this.alert.ShowAlert( "Error: Not logged into Game Center" , AlertColor.Red , this.hero );
			}
			
            else if ( act == MassiveGuiPanelItemAction.ShowIosAchievements ) 
			{
				if ( GameObject.FindGameObjectWithTag("GameCenterAuthenticated") ) 
					{
						this.hero.mobileButtonArea.gameObject.SendMessage("ShowAchievements");
					}
				else this.alert.ShowAlert( "Error: Not logged into Game Center" , AlertColor.Red , this.hero );
			}
            else if ( act == MassiveGuiPanelItemAction.UseKeyboard ) 
			{
				// Writes -1 to AutomaticallySelectControllerIfDetected only when a single hero
				// currently uses a non-keyboard input type.
				if ( this.hero.ui.gameInfo.heroes.Count == 1 && this.hero.ui.gameInfo.playerInputTypes[this.hero.player.number-1] != LocalCoopSetupInputType.Keyboard ) // if the start menu has selected a gamepad this hero would otherwise be able to switch
				{
					PlayerPrefs.SetInt( "AutomaticallySelectControllerIfDetected" , -1 );
					PlayerPrefs.Save();
                }
				// player.number is 1-based, hence the -1 when indexing playerInputTypes.
				this.hero.ui.gameInfo.playerInputTypes[this.hero.player.number-1] = LocalCoopSetupInputType.Keyboard;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				// Button prompts are refreshed for the new device, and the choice is saved to the
				// input file.
				this.hero.interactionText.UpdateButtonMaterial( this.hero );
				HeroInput.SaveInputToFile( this.hero );
			}
            else if ( act == MassiveGuiPanelItemAction.UseXboxGamepad ) 
			{
				// Choosing a gamepad in a single-hero game turns automatic controller selection
				// back on.
				if ( this.hero.ui.gameInfo.heroes.Count == 1 )
				{
					PlayerPrefs.SetInt( "AutomaticallySelectControllerIfDetected" , 1 );
					PlayerPrefs.Save();
				}
				this.hero.ui.gameInfo.playerInputTypes[this.hero.player.number-1] = LocalCoopSetupInputType.Xbox;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				this.hero.interactionText.UpdateButtonMaterial( this.hero );
				HeroInput.SaveInputToFile( this.hero );
			}
            else if ( act == MassiveGuiPanelItemAction.UsePlayStationGamepad ) 
			{
				if ( this.hero.ui.gameInfo.heroes.Count == 1 )
				{
					PlayerPrefs.SetInt( "AutomaticallySelectControllerIfDetected" , 1 );
					PlayerPrefs.Save();
				}
                this.hero.ui.gameInfo.playerInputTypes[this.hero.player.number-1] = LocalCoopSetupInputType.PlayStation;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				this.hero.interactionText.UpdateButtonMaterial( this.hero );
				HeroInput.SaveInputToFile( this.hero );
			}
            else if ( act == MassiveGuiPanelItemAction.ShowPlayerColumns )
			{
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				this.hero.ui.playerColumnManager.ShowColumns(hero);
				this.SlideDown();
			}
			else if ( act == MassiveGuiPanelItemAction.CreateNewLocalCoopGame ) 
			{
				// The keyboard co-op marker is removed, so the next setup runs as ordinary local
				// co-op.
				GameObject oldGo = GameObject.FindWithTag("KEYBOARD_COOP");
				if ( oldGo ) UnityEngine.Object.Destroy(oldGo);
				// Makes CreateNewGame load the co-op setup scene instead of a new level.
				this.loadLocalCoopScene = true;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				// In a game with more than one hero, the save for that hero count is deleted
				// unless the dev console's cheat lines are visible.
				if ( this.hero.ui.gameInfo.heroes.Count > 1 && !this.hero.ui.devConsole.cheatLines.gameObject.activeSelf ) GameSaver.DeleteSavedGameFile(this.hero.ui.gameInfo.heroes.Count);
				CreateNewGame();
			}
            else if ( act == MassiveGuiPanelItemAction.CreateNewKeyboardCoopGame )
			{
				GameObject oldGo = GameObject.FindWithTag("KEYBOARD_COOP");
				if ( oldGo ) UnityEngine.Object.Destroy(oldGo);
				
				// A new persistent KEYBOARD_COOP marker survives the scene change; Init checks for
				// this tag to build the keyboard co-op menus.
				GameObject coopGo = new GameObject();
				coopGo.name = "KEYBOARD_COOP";
				coopGo.tag = "KEYBOARD_COOP";
				UnityEngine.Object.DontDestroyOnLoad(coopGo);
				
				this.loadLocalCoopScene = true;
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				if ( this.hero.ui.gameInfo.heroes.Count > 1 && !this.hero.ui.devConsole.cheatLines.gameObject.activeSelf ) GameSaver.DeleteSavedGameFile(this.hero.ui.gameInfo.heroes.Count);
				CreateNewGame();
			}
            else if ( act == MassiveGuiPanelItemAction.TogglePunishment )
            {
                // Flips the punishment, then rebuilds the entry text: a green check mark when
                // enabled, and the punisher's deactivated colour when not.
                this.currentCategory.selectedItem.punishment.isEnabled = !this.currentCategory.selectedItem.punishment.isEnabled;
                
                // The index is captured before UpdatePunishmentItems, so the same row can be
                // selected again afterwards.
                int currIndex = this.currentCategory.items.IndexOf(this.currentCategory.selectedItem);
                string st = ( !this.currentCategory.selectedItem.punishment.isEnabled ) ? "" : "<color=#05cb00>✓</color> ";
                st += this.currentCategory.selectedItem.punishment.description;
                
                string newHexColor = ( !this.currentCategory.selectedItem.punishment.isEnabled ) ? this.hero.ui.punisher.deactivatedColor : "#ffffff";
                this.currentCategory.selectedItem.SetText( st , newHexColor );
                
                this.hero.ui.punisher.UpdatePunishmentItems();
                
                this.currentCategory.SetSelectedItem( this.currentCategory.items[currIndex] );
                this.alert.ShowAlert( "Punishment " + ( (!this.currentCategory.selectedItem.punishment.isEnabled) ? "DEACTIVATED" : "ACTIVATED" ) + "." , AlertColor.Green , this.hero );
                this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
                
                this.hero.ui.punisher.UpdateBreadcrumb();
                this.hero.ui.punisher.punishmentsCat.SetAsCurrentCategory();
                
                // The final punishment set is toggled last, after the punishments category is made
                // current again.
                this.hero.ui.punisher.finalPunishments.TogglePunishment( this.currentCategory.selectedItem.punishment );
            }
            else if ( act == MassiveGuiPanelItemAction.EditControlsForKeyboardCoopPlayer ) 
			{
				// Opens the control editor for the hero stored on the entry, which may differ from
				// the menu's own hero.
				this.hero.ui.editControls.ShowControls( this.currentCategory.selectedItem.keyboardCoopHero );
				SlideDown();
			}
            else if ( act == MassiveGuiPanelItemAction.EditControls ) 
			{
				// Edits the menu owner's own controls, then slides the menu away.
				this.hero.ui.editControls.ShowControls( hero );
				SlideDown();
			}
            else if ( act == MassiveGuiPanelItemAction.ShowHighScores ) 
			{
				// High scores open with the hero's kittensSacrificed value while the menu slides
				// away.
				this.hero.ui.highScoresGUI.ShowHighScores( this.hero.kittensSacrificed );
				SlideDown();
			}
            else if ( act == MassiveGuiPanelItemAction.ShowTutorial ) 
			{
				// Time scale goes back to 1 so the tutorial runs as the menu leaves; the selection
				// returns to the first entry.
				TimeScaleHelper.SetTimeScale(1);
				this.hero.ui.tutorial.BeginTutorial();
				this.currentCategory.SetSelectedItem( this.currentCategory.items[0] );
				SlideDown();
			}
            else if ( act == MassiveGuiPanelItemAction.ToggleFullScreen ) Screen.fullScreen = !Screen.fullScreen;
            else if ( act == MassiveGuiPanelItemAction.SetResolution ) Screen.SetResolution( this.currentCategory.selectedItem.resolution.width , this.currentCategory.selectedItem.resolution.height , Screen.fullScreen , this.currentCategory.selectedItem.resolution.refreshRate );
            else if ( act == MassiveGuiPanelItemAction.Sell ) 
			{
				// Sale flow: refuse if the sale would leave the hero without a weapon, shield or
				// outfit. Otherwise pay all heroes, then remove the object from its list and the
				// menu, replacing equipped or wheel items where needed.
				GameObject go = this.currentCategory.selectedItem.correspondingGameObject;
                
                Weapon2 weapon = (Weapon2)go.GetComponent(typeof(Weapon2));
                Shield shield = (Shield)go.GetComponent(typeof(Shield));
                Outfit outfit = (Outfit)go.GetComponent(typeof(Outfit));
                Hat hat = (Hat)go.GetComponent(typeof(Hat));
                InventoryItem inventoryItem = (InventoryItem)go.GetComponent(typeof(InventoryItem));
                
				// Hats have no such check and can all be sold.
				if ( weapon && hero.inventory.GetWeaponCount() == 1 ) this.alert.ShowAlert( "Can't sell your only weapon." , AlertColor.Red , this.hero );
				else if ( shield && hero.em.shields.Count == 1 ) this.alert.ShowAlert( "Can't sell your only shield." , AlertColor.Red , this.hero );
				else if ( outfit && hero.em.outfits.Count == 1 ) this.alert.ShowAlert( "Can't sell your only outfit." , AlertColor.Red , this.hero );
				else 
				{
					// Coins are split evenly between heroes with rounding. A Home price of 250
					// gives 100 coins, which is 50 each for two heroes or 33 each for three (33.33
					// rounded).
					int coins = Mathf.RoundToInt( Merchant.GetPurchasePriceOfObject( go , MerchantType.Home ) * MassiveGui.MerchantSellReduction );
					foreach( Hero h in this.hero.ui.gameInfo.heroes )
					{
						h.GiveCoins( Mathf.RoundToInt( coins / ( this.hero.ui.gameInfo.heroes.Count * 1.0f ) ) );
					}
                    
                    // Only the acting hero's itemsSold count goes up, although every hero receives
                    // coins.
                    this.hero.stats.itemsSold = this.hero.stats.itemsSold + 1;
					HeroCollectablesText.UpdateCoinText( this.hero );
					this.hero.ui.vm.PlaySoundEffect(this.hero.coinSound);
					
					bool destroyItem = true;
					
					Consumable cons = (Consumable)go.GetComponent(typeof(Consumable));
					if ( cons )
					{
						// A consumable loses one unit. While units remain, the object and its
						// entry stay and only the detail and right panel texts are refreshed.
						cons.quantity -= 1;
						if ( cons.quantity > 0 )
						{
							destroyItem = false;
							this.currentCategory.selectedItem.detailText = cons.GetDescriptionForRightPanel() + "\n\n<color=" + Coin.fontColor + ">Sell one for " + NumberHelper.NumberFormat( (int)( ((MerchantValue)go.GetComponent(typeof(MerchantValue))).coins * MerchantSellReduction ) ) + " Coins</color>";
							this.rightPanel.text.text = this.currentCategory.selectedItem.detailText;
						}
						else this.hero.inventory.items.Remove( cons );
					}
					else if ( outfit )
					{
						this.hero.em.outfits.Remove(outfit);
						// If the sold outfit was worn, the first remaining outfit is equipped; the
						// check above ensures at least one remains.
						if ( this.hero.outfit == outfit ) this.hero.em.outfits[0].Equip(this.hero);
					}
					else if ( shield )
					{
						this.hero.em.shields.Remove(shield);
						if ( this.hero.shield == shield ) this.hero.em.shields[0].Equip(this.hero);
					}
					else if ( weapon )
					{
                        // Weapon wheel upkeep runs only in a single-hero game with auto-equip of
                        // better loot turned on.
                        WeaponWheelSlot correspondingSlot = null;
                        string originalWeaponTag = (weapon).gameObject.tag;
                        bool doAutoSwitch = ( this.hero.ui.gameInfo.heroes.Count == 1 && Hero.AutoEquipBetterLoot() );
                        
                        int count = 0;
                        if ( doAutoSwitch )
                        {
                            // Finds the wheel slot holding this weapon and counts the slots
                            // holding weapons with the same tag.
                            foreach ( WeaponWheelSlot wws in this.hero.ui.weaponWheel.slots )
                            {
                                if ( wws.correspondingInventoryItem )
                                {
                                    if ( (Weapon2)wws.correspondingInventoryItem.GetComponent(typeof(Weapon2)) == weapon ) correspondingSlot = wws;
                                    if ( (wws.correspondingInventoryItem.gameObject.tag == (weapon).gameObject.tag) ) count++;
                                }
                            }
                        }
                        
                        this.hero.inventory.items.Remove( weapon );
                        
                        // When the sold weapon was the only one of its tag on the wheel, the best
                        // remaining inventory weapon with that tag takes its slot.
                        if ( correspondingSlot && count == 1 )
                        {
                            Weapon2 replacementWeapon = null;
                            int diff = 0;
                            foreach ( InventoryItem ii in this.hero.inventory.items )
                            {
                                if ( ii.gameObject.tag == originalWeaponTag )
                                {
                                    if ( !replacementWeapon ) replacementWeapon = (Weapon2)ii.GetComponent(typeof(Weapon2));
                                    else 
                                    {
                                        // A comparison result of 1 makes the newer candidate the
                                        // replacement; the first match found is the starting
                                        // candidate.
                                        diff = HeroEquipmentText.GetBetterOrWorseIndicatorValue( diff , (EquipmentAttributes)replacementWeapon.GetComponent(typeof(EquipmentAttributes)) , (EquipmentAttributes)ii.GetComponent(typeof(EquipmentAttributes)) );
                                        if ( diff == 1 ) replacementWeapon = (Weapon2)ii.GetComponent(typeof(Weapon2));
                                    }
                                }
                            }
                            if ( replacementWeapon ) this.hero.ui.weaponWheel.AddInventoryItemToWheel( replacementWeapon , correspondingSlot );
                        }
					}
					else if ( hat )
					{
						this.hero.em.hats.Remove(hat);
						// A worn hat is replaced by the first remaining hat only if one remains.
						if ( this.hero.hat == hat && this.hero.em.hats.Count > 0 ) this.hero.em.hats[0].Equip(this.hero);
					}
					
					// Everything except a consumable with units left is removed from the category,
					// the inventory and the weapon wheel, then destroyed.
					if ( destroyItem )
					{
						this.currentCategory.DestroySelectedItem();
						if ( inventoryItem ) 
						{
							this.hero.inventory.items.Remove(inventoryItem);
							// If the sold item was equipped, the first remaining inventory item is
							// equipped instead.
							if ( this.hero.inventory.equippedItem == inventoryItem ) this.hero.inventory.Equip( this.hero.inventory.items[0].gameObject , true );
                            this.hero.ui.weaponWheel.RemoveInventoryItemFromWheel(inventoryItem);
						}
						Destroy(go);
					}

					this.alert.ShowAlert( "Transaction complete." , AlertColor.Green , this.hero );
				}
			}
            else if ( act == MassiveGuiPanelItemAction.SlideDown )
            {
                SlideDown();
                // The SlideDown action also resets the selection to the first entry.
                this.currentCategory.SetSelectedItem( this.currentCategory.items[0] );
			}
            else if ( act == MassiveGuiPanelItemAction.Equip ) 
			{
                // Outfits, shields and hats equip through their own Equip; anything else goes
                // through the inventory.
                Outfit outfit = (Outfit)this.currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Outfit));
                Shield shield = (Shield)this.currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Shield));
                Hat hat = (Hat)this.currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Hat));
                if ( outfit )
				{
					outfit.Equip(hero);
					this.alert.ShowAlert( "Outfit equipped." , AlertColor.Green , this.hero );
				}
				else if ( shield )
				{
                    shield.Equip(this.hero);
					this.alert.ShowAlert( "Shield equipped." , AlertColor.Green , this.hero );
				}
				else if ( hat )
				{
					hat.Equip(this.hero);
					this.alert.ShowAlert( "Headgear equipped." , AlertColor.Green , this.hero );
				}
				else 
				{
					hero.inventory.Equip(this.currentCategory.selectedItem.correspondingGameObject , true );
					this.alert.ShowAlert( "Item equipped." , AlertColor.Green , this.hero );
				}
			
                // The equip sound plays only when the object has RarityNames with a sound set.
                RarityNames rn = (RarityNames)this.currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(RarityNames));
				if ( rn && rn.equipSound ) this.hero.ui.vm.PlaySoundEffect(rn.equipSound);
			}
            else if ( act == MassiveGuiPanelItemAction.Purchase )
			{
				GameObject go = this.currentCategory.selectedItem.correspondingGameObject;
				
				// Active punishments can forbid buying anti-stun or healing potions; the purchase
				// is then refused with a red alert.
				if ( this.hero.ui.punisher.finalPunishments.NoAntiStunPotions() && go.GetComponent(typeof(AntiStunPotion)) ) this.alert.ShowAlert( "No Anti-stun Potions allowed." , AlertColor.Red , this.hero );
				else if ( this.hero.ui.punisher.finalPunishments.NoHealingPotions() && go.GetComponent(typeof(HealthPotion)) ) this.alert.ShowAlert( "No healing potions allowed." , AlertColor.Red , this.hero );
				else 
				{
					MerchantValue mv = (MerchantValue)go.GetComponent(typeof(MerchantValue));
					// The charged price is the stored MerchantValue plus the rarity surcharge,
					// matching the listed price. Only the acting hero pays.
					int costToBuy = mv.coins + MassiveGui.GetExtraCoinCostWhenBuyingSomething((EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes)));
					
					if ( this.hero.coins >= costToBuy )
					{
						this.hero.SpendCoins(costToBuy);
						this.hero.stats.itemsPurchased = this.hero.stats.itemsPurchased + 1;
						HeroCollectablesText.UpdateCoinText(this.hero);
						this.hero.ui.vm.PlaySoundEffect(this.hero.coinSound);
						Weapon2 weapon = (Weapon2)go.GetComponent(typeof(Weapon2));
						Shield shield = (Shield)go.GetComponent(typeof(Shield));
						Garment garment = (Garment)go.GetComponent(typeof(Garment));
						Consumable cons = (Consumable)go.GetComponent(typeof(Consumable));
						
						// Weapons are added to the inventory and equipped; shields and garments
						// are equipped directly.
						if ( weapon )
						{
							hero.inventory.AddItemToInventory(weapon);
							hero.inventory.Equip(weapon.gameObject , true );
						}
						else if ( shield ) shield.Equip( this.hero );
						else if ( garment ) garment.Equip( this.hero );
						else if ( cons )
						{
							// Consumables are bought as a copy, so the merchant's original object
							// and its entry stay in place.
							Consumable newC = (Consumable)UnityEngine.Object.Instantiate(cons.gameObject).GetComponent(typeof(Consumable));
							hero.inventory.AddItemToInventory(newC);
						}
						
						// Non-consumables lose their entry in the merchant's list.
						if ( !cons ) this.currentCategory.DestroySelectedItem();
						
						// When the category belongs to a merchant, the object is removed from
						// itemsForSale and the hero's list is rebuilt, so the purchase shows up
						// for selling.
						if ( this.currentCategory.merchant ) 
						{
							this.currentCategory.merchant.itemsForSale.Remove(go);
							this.currentCategory.merchant.CreateHeroItemsCatAndPanelItems();
						}
                        
						this.alert.ShowAlert( "Purchase complete." , AlertColor.Green , hero );
					}
					else this.alert.ShowAlert( "Insufficient funds." , AlertColor.Red , this.hero );
				}
			}
            else if ( act == MassiveGuiPanelItemAction.CreateNewGame ) 
			{
				// Single-player new game: it clears the keyboard co-op marker and the NewGameInfo
				// object, and deletes the single-player save unless the cheat lines are visible.
				GameObject oldGo = GameObject.FindWithTag("KEYBOARD_COOP");
				if ( oldGo ) UnityEngine.Object.Destroy(oldGo);
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				GameObject newGameInfoGo = GameObject.Find("/NewGameInfo");
				if ( newGameInfoGo ) UnityEngine.Object.Destroy(newGameInfoGo);
				if ( this.hero.ui.gameInfo.heroes.Count == 1 && !this.hero.ui.devConsole.cheatLines.gameObject.activeSelf ) GameSaver.DeleteSavedGameFile(1);
				CreateNewGame();
			}
            else if ( act == MassiveGuiPanelItemAction.ExitGame ) 
			{
				this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
				// Time scale is forced to 1 because Invoke runs on scaled time. The quit then
				// fires after the overlay plus 0.1 s, and disabling this component stops further
				// menu input.
				this.hero.ui.cameraContainer.enabled = false;
				Time.timeScale = 1;
				this.hero.ui.bigBlackScreenOverlay.ShowOverlay();
				Invoke( "ExecuteQuit" , BigBlackScreenOverlay.duration + 0.1f );
				( (MassiveGui)this.GetComponent(typeof(MassiveGui)) ).enabled = false;
			}
            else if ( act == MassiveGuiPanelItemAction.ReturnToParentMenu ) 
			{
				// Makes the current category's parent the current category.
				this.currentCategory.parentCategory.SetAsCurrentCategory();
			}
            else if ( act == MassiveGuiPanelItemAction.RaiseMusicLevel ) 
			{
				// Explicit volume actions for entries that carry them. The volume entries built in
				// Init carry none and use the branches below.
				this.hero.ui.vm.RaiseMusicLevel();
			}
            else if ( act == MassiveGuiPanelItemAction.LowerMusicLevel ) 
			{
				this.hero.ui.vm.LowerMusicLevel();
			}
            else if ( act == MassiveGuiPanelItemAction.RaiseSfxLevel ) 
			{
				this.hero.ui.vm.RaiseSfxLevel();
			}
            else if ( act == MassiveGuiPanelItemAction.LowerSfxLevel ) 
			{
				this.hero.ui.vm.LowerSfxLevel();
			}
		}
		else if ( confirmKeyDown && this.currentCategory.selectedItem && this.currentCategory.selectedItem == this.musicPanelItem ) 
		{
			// Confirm on the music entry raises the level. At the top level of 10 it sets the
			// level to 0 and calls LowerMusicLevel instead.
			if ( this.hero.ui.vm.musicLevel == 10 ) 
			{
				this.hero.ui.vm.musicLevel = 0;
				this.hero.ui.vm.LowerMusicLevel();
			}
			else this.hero.ui.vm.RaiseMusicLevel();
		}
		else if ( confirmKeyDown && this.currentCategory.selectedItem && this.currentCategory.selectedItem == this.soundEffectsPanelItem ) 
		{
			// Same wrap-around for the sound effect level at 10.
			if ( this.hero.ui.vm.sfxLevel == 10 ) 
			{
				this.hero.ui.vm.sfxLevel = 0;
				this.hero.ui.vm.LowerSfxLevel();
			} 
			else this.hero.ui.vm.RaiseSfxLevel();
		}
		else if ( confirmKeyDown && this.currentCategory.selectedItem && this.currentCategory.selectedItem == this.decalLimitPanelItem ) 
		{
            // Confirm moves the decal notch up, wrapping from 10 back to 0, and applies 50 decals
            // per notch.
            int notchLevel = PlayerPrefs.GetInt("DecalLimitNotches");
            if ( notchLevel < 10 ) notchLevel += 1;
            else notchLevel = 0;
            PlayerPrefs.SetInt("DecalLimitNotches" , notchLevel);
            PlayerPrefs.Save();
            this.hero.levelCreator.decalLimit = notchLevel * 50;
            this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
		}
		else if ( confirmKeyDown && this.currentCategory.selectedItem && this.currentCategory.selectedItem.categoryToActivate ) 
		{
			// An entry with no action but a target category opens that category on confirm.
			this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemSelectSound);
			this.currentCategory.selectedItem.categoryToActivate.SetAsCurrentCategory();
			// Returning here skips the selection move and the right panel refresh for this frame.
			return;
		}
		
		// The selection moves only when a move was computed, the target differs from the current
		// index and an entry is selected.
		if ( selectIndex > -10 && selectIndex != currentIndex && this.currentCategory.selectedItem ) 
		{
			this.currentCategory.SetSelectedItem( this.currentCategory.items[selectIndex] );
			this.hero.ui.vm.PlaySoundEffect(this.leftPanel.itemUpDownSound);
		}
		
		// The right panel's details are refreshed for the hero every frame.
		this.rightPanel.UpdateDetails(this.hero);
	}
	
	/// <summary>
	/// Called through Invoke by the ExitGame action once the overlay has shown.
	/// </summary>
	public void ExecuteQuit ()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Starts a new game only while the level creator is idle, which also blocks a second start
	/// while one is loading. It restores time and audio, removes the stored level modifier, shows
	/// the overlay, and after its duration either loads the co-op setup scene or asks the level
	/// creator for a new level.
	/// </summary>
	public void CreateNewGame ()
	{
		LevelCreator levelCreator = this.hero.levelCreator;
		
		if ( levelCreator.state == LevelCreatorState.Idle ) 
		{
			this.hero.ui.cameraContainer.enabled = false;
			// Time scale and audio are restored so the overlay and the Invoke calls can proceed.
			TimeScaleHelper.SetTimeScale(1);
			AudioListener.pause = false;
			UnityEngine.Object.Destroy( GameObject.FindGameObjectWithTag("LevelModifier") ); // original go of stored level modifier from previous game
            
			// The state changes before loading starts, so any later call fails the Idle check.
			levelCreator.state = LevelCreatorState.CreatingLevel;
			MyUI ui = this.hero.ui;
			ui.bigBlackScreenOverlay.ShowOverlay();
			if ( this.loadLocalCoopScene ) Invoke( "LoadLocalCoopSetupScene" , BigBlackScreenOverlay.duration );
			else levelCreator.Invoke( "LoadNewLevel" , BigBlackScreenOverlay.duration );
			PlayerPrefs.Save();
			
			// The menu component is disabled only while the hero is alive.
			if ( this.hero.isAlive ) ( (MassiveGui)this.GetComponent(typeof(MassiveGui)) ).enabled = false;
			
			// The challenge manager's object is destroyed as the new game starts.
			UnityEngine.Object.Destroy( ChallengeManager.Get().gameObject );
		}
	}
	
	/// <summary>
	/// Invoked by CreateNewGame when loadLocalCoopScene is set.
	/// </summary>
	public void LoadLocalCoopSetupScene ()
	{
		Application.LoadLevel("LocalCoopSetup");
	}
    
	/// <summary>
	/// Lays out the whole menu every frame in screen pixels, with y growing upward. The order is
	/// the background, the frame borders, inner and outer shadows, corners, breadcrumb and title,
	/// both panels with their borders and shadows, the title icon, the left panel's entries and
	/// selector, and the action hint. Each element is placed from ones already set, so the order of
	/// blocks matters, and each rect is copied, changed in one field and written back because
	/// pixelInset is a struct property.
	/// </summary>
	public void UpdatePositions ()
	{
		// The 25-pixel margin is used around the frame and between the panels.
		int hMargin = 25;
		Rect backgroundRect = this.background.pixelInset;
		// Width is the screen width less 75 pixels, capped at 1024 scaled by font size: a
		// 1280-wide screen at scale 1 gives 1024, an 800-wide one gives 725.
		backgroundRect.width = Mathf.Min( Screen.width - hMargin * 3 , 1024 * FontSizeHelper.fontScale );
		this.background.pixelInset = backgroundRect;
		
		// Short screens (480 pixels or less) use almost the full height, less 25 pixels. Taller
		// ones subtract 75 and cap at 768 scaled, so a 1000-high screen gives 768.
		if ( Screen.height <= 480 ) 
		{
			Rect backgroundRect2 = this.background.pixelInset;
			backgroundRect2.height = Screen.height - hMargin * 1;
			this.background.pixelInset = backgroundRect2;
		}
		else 
		{
			Rect backgroundRect2 = this.background.pixelInset;
			backgroundRect2.height = Mathf.Min( Screen.height - hMargin * 3 , 768 * FontSizeHelper.fontScale );
			this.background.pixelInset = backgroundRect2;
		}
		
		// On touch layouts the height shrinks by 5% of the screen, and after centring the rect
		// moves up by 2.5%. Together the top edge stays put and the bottom rises by 5%: on a
		// 1000-high screen the background is 718 high with its bottom at 166 instead of 116, and
		// its top still at 884.
		if ( this.hero.mobileButtonArea ) 
		{
			Rect backgroundRect2 = this.background.pixelInset;
			backgroundRect2.height = this.background.pixelInset.height - Screen.height * 0.05f;
			this.background.pixelInset = backgroundRect2;
		}
		
		Rect backgroundRect3 = this.background.pixelInset;
		// Centres the background horizontally, then vertically; a 1024-wide background on a
		// 1280-wide screen starts at x = 128.
		backgroundRect3.x = Screen.width * 0.5f - this.background.pixelInset.width * 0.5f;
		this.background.pixelInset = backgroundRect3;
		Rect backgroundRect4 = this.background.pixelInset;
		backgroundRect4.y = Screen.height * 0.5f - this.background.pixelInset.height * 0.5f;
		this.background.pixelInset = backgroundRect4;
		
		// Second half of the touch adjustment: the upward shift by 2.5% of the screen height.
		if ( this.hero.mobileButtonArea ) 
		{
			Rect backgroundRect2 = this.background.pixelInset;
			backgroundRect2.y = this.background.pixelInset.y + Screen.height * 0.025f;
			this.background.pixelInset = backgroundRect2;
		}
		
		Rect borderTopRect = this.borderTop.pixelInset;
		// The top border sits on the background's top edge and spans its width plus both side
		// border widths.
		borderTopRect.y = this.background.pixelInset.y + this.background.pixelInset.height;
		this.borderTop.pixelInset = borderTopRect;
		
		Rect borderTopRect2 = this.borderTop.pixelInset;
		borderTopRect2.x = this.background.pixelInset.x - this.borderLeft.pixelInset.width;
		this.borderTop.pixelInset = borderTopRect2;
		
		Rect borderTopRect3 = this.borderTop.pixelInset;
		borderTopRect3.width = this.background.pixelInset.width + this.borderLeft.pixelInset.width * 2;
		this.borderTop.pixelInset = borderTopRect3;
		
		Rect borderRightRect = this.borderRight.pixelInset;
		// The right border runs the height of the background along its right edge.
		borderRightRect.x = this.background.pixelInset.x + this.background.pixelInset.width;
		this.borderRight.pixelInset = borderRightRect;
		
		Rect borderRightRect2 = this.borderRight.pixelInset;
		borderRightRect2.y = this.background.pixelInset.y;
		this.borderRight.pixelInset = borderRightRect2;
		
		Rect borderRightRect3 = this.borderRight.pixelInset;
		borderRightRect3.height = this.background.pixelInset.height;
		this.borderRight.pixelInset = borderRightRect3;

		Rect borderBottomRect = this.borderBottom.pixelInset;
		borderBottomRect.y = this.background.pixelInset.y;
		this.borderBottom.pixelInset = borderBottomRect;
		
		Rect borderBottomRect2 = this.borderBottom.pixelInset;
		borderBottomRect2.x = this.background.pixelInset.x + this.background.pixelInset.width;
		this.borderBottom.pixelInset = borderBottomRect2;
		
		Rect borderBottomRect3 = this.borderBottom.pixelInset;
		// The bottom and left borders use negative sizes anchored at the opposite corner. Later
		// code takes Mathf.Abs of these sizes to recover their extent.
		borderBottomRect3.width = this.background.pixelInset.width * -1;
		this.borderBottom.pixelInset = borderBottomRect3;

		Rect borderLeftRect = this.borderLeft.pixelInset;
		borderLeftRect.x = this.background.pixelInset.x - this.borderLeft.pixelInset.width;
		this.borderLeft.pixelInset = borderLeftRect;
		
		Rect borderLeftRect2 = this.borderLeft.pixelInset;
		borderLeftRect2.y = this.background.pixelInset.y + this.background.pixelInset.height;
		this.borderLeft.pixelInset = borderLeftRect2;
		
		Rect borderLeftRect3 = this.borderLeft.pixelInset;
		borderLeftRect3.height = this.background.pixelInset.height * -1;
		this.borderLeft.pixelInset = borderLeftRect3;

		Rect shadowTopRect = this.innerShadowTop.pixelInset;
		// Inner shadows lie inside the background: the top one under the top edge, the side and
		// bottom ones starting above the bottom border's height.
		shadowTopRect.y = this.background.pixelInset.y + this.background.pixelInset.height - this.innerShadowTop.pixelInset.height;
		this.innerShadowTop.pixelInset = shadowTopRect;
		
		Rect shadowTopRect2 = this.innerShadowTop.pixelInset;
		shadowTopRect2.x = this.background.pixelInset.x;
		this.innerShadowTop.pixelInset = shadowTopRect2;

		Rect shadowTopRect3 = this.innerShadowTop.pixelInset;
		shadowTopRect3.width = this.background.pixelInset.width;
		this.innerShadowTop.pixelInset = shadowTopRect3;
		
		Rect shadowRightRect = this.innerShadowRight.pixelInset;
		shadowRightRect.x = this.background.pixelInset.x + this.background.pixelInset.width;
		this.innerShadowRight.pixelInset = shadowRightRect;

		Rect shadowRightRect2 = this.innerShadowRight.pixelInset;
		shadowRightRect2.y = this.background.pixelInset.y + this.borderBottom.pixelInset.height;
		this.innerShadowRight.pixelInset = shadowRightRect2;
		
		Rect shadowRightRect3 = this.innerShadowRight.pixelInset;
		shadowRightRect3.height = this.background.pixelInset.height - this.borderBottom.pixelInset.height;
		this.innerShadowRight.pixelInset = shadowRightRect3;
		
		Rect shadowBottomRect = this.innerShadowBottom.pixelInset;
		shadowBottomRect.width = this.background.pixelInset.width;
		this.innerShadowBottom.pixelInset = shadowBottomRect;
		
		Rect shadowBottomRect2 = this.innerShadowBottom.pixelInset;
		shadowBottomRect2.y = this.background.pixelInset.y + this.borderBottom.pixelInset.height;
		this.innerShadowBottom.pixelInset = shadowBottomRect2;
		
		Rect shadowBottomRect3 = this.innerShadowBottom.pixelInset;
		shadowBottomRect3.x = this.background.pixelInset.x;
		this.innerShadowBottom.pixelInset = shadowBottomRect3;

		Rect shadowLeftRect = this.innerShadowLeft.pixelInset;
		shadowLeftRect.x = this.background.pixelInset.x;
		this.innerShadowLeft.pixelInset = shadowLeftRect;

		Rect shadowLeftRect2 = this.innerShadowLeft.pixelInset;
		shadowLeftRect2.y = this.background.pixelInset.y + this.borderBottom.pixelInset.height;
		this.innerShadowLeft.pixelInset = shadowLeftRect2;
		
		Rect shadowLeftRect3 = this.innerShadowLeft.pixelInset;
		shadowLeftRect3.height = this.background.pixelInset.height - this.borderBottom.pixelInset.height;
		this.innerShadowLeft.pixelInset = shadowLeftRect3;
		
		Rect shadowOuterTopRect = this.outerShadowTop.pixelInset;
		// Outer shadows lie outside the borders; the right one is tall enough to cover the top
		// border as well.
		shadowOuterTopRect.y = this.borderTop.pixelInset.y + this.borderTop.pixelInset.height;
		this.outerShadowTop.pixelInset = shadowOuterTopRect;
		
		Rect shadowOuterTopRect2 = this.outerShadowTop.pixelInset;
		shadowOuterTopRect2.x = this.borderTop.pixelInset.x;
		this.outerShadowTop.pixelInset = shadowOuterTopRect2;
		
		Rect shadowOuterTopRect3 = this.outerShadowTop.pixelInset;
		shadowOuterTopRect3.width = this.borderTop.pixelInset.width;
		this.outerShadowTop.pixelInset = shadowOuterTopRect3;
		
		Rect shadowOuterRightRect = this.outerShadowRight.pixelInset;
		shadowOuterRightRect.x = this.borderRight.pixelInset.x + this.borderRight.pixelInset.width;
		this.outerShadowRight.pixelInset = shadowOuterRightRect;
		
		Rect shadowOuterRightRect2 = this.outerShadowRight.pixelInset;
		shadowOuterRightRect2.y = this.borderRight.pixelInset.y;
		this.outerShadowRight.pixelInset = shadowOuterRightRect2;
		
		Rect shadowOuterRightRect3 = this.outerShadowRight.pixelInset;
		shadowOuterRightRect3.height = this.borderRight.pixelInset.height + this.borderTop.pixelInset.height;
		this.outerShadowRight.pixelInset = shadowOuterRightRect3;

		Rect shadowOuterBottomRect = this.outerShadowBottom.pixelInset;
		shadowOuterBottomRect.y = this.borderBottom.pixelInset.y - this.outerShadowBottom.pixelInset.height;
		this.outerShadowBottom.pixelInset = shadowOuterBottomRect;
		
		Rect shadowOuterBottomRect2 = this.outerShadowBottom.pixelInset;
		shadowOuterBottomRect2.x = this.borderBottom.pixelInset.x - Mathf.Abs( this.borderBottom.pixelInset.width ) - this.borderLeft.pixelInset.width;
		this.outerShadowBottom.pixelInset = shadowOuterBottomRect2;
		
		Rect shadowOuterBottomRect3 = this.outerShadowBottom.pixelInset;
		shadowOuterBottomRect3.width = Mathf.Abs( this.borderBottom.pixelInset.width ) + this.borderLeft.pixelInset.width * 2;
		this.outerShadowBottom.pixelInset = shadowOuterBottomRect3;
		
		Rect shadowOuterLeftRect = this.outerShadowLeft.pixelInset;
		shadowOuterLeftRect.height = Mathf.Abs( this.borderLeft.pixelInset.height ) + this.borderBottom.pixelInset.height * 1;
		this.outerShadowLeft.pixelInset = shadowOuterLeftRect;
		
		Rect shadowOuterLeftRect2 = this.outerShadowLeft.pixelInset;
		shadowOuterLeftRect2.x = this.borderLeft.pixelInset.x - this.outerShadowLeft.pixelInset.width;
		this.outerShadowLeft.pixelInset = shadowOuterLeftRect2;
		
		Rect shadowOuterLeftRect3 = this.outerShadowLeft.pixelInset;
		shadowOuterLeftRect3.y = this.background.pixelInset.y;
		this.outerShadowLeft.pixelInset = shadowOuterLeftRect3;
		
		Rect cornerRightRect = this.cornerShadowTopRight.pixelInset;
		// Corner shadows fill the four corners between the outer shadows, positioned from the
		// border and shadow rects already set.
		cornerRightRect.x = this.borderTop.pixelInset.x + this.borderTop.pixelInset.width;
		this.cornerShadowTopRight.pixelInset = cornerRightRect;
		
		Rect cornerRightRect2 = this.cornerShadowTopRight.pixelInset;
		cornerRightRect2.y = this.borderTop.pixelInset.y + this.borderTop.pixelInset.height;
		this.cornerShadowTopRight.pixelInset = cornerRightRect2;
		
		Rect cornerShadowBottomRightRect = this.cornerShadowBottomRight.pixelInset;
		cornerShadowBottomRightRect.x = this.cornerShadowTopRight.pixelInset.x;
		this.cornerShadowBottomRight.pixelInset = cornerShadowBottomRightRect;
		
		Rect cornerShadowBottomRightRect2 = this.cornerShadowBottomRight.pixelInset;
		cornerShadowBottomRightRect2.y = this.borderBottom.pixelInset.y - this.cornerShadowBottomRight.pixelInset.height;
		this.cornerShadowBottomRight.pixelInset = cornerShadowBottomRightRect2;
		
		Rect cornerShadowBottomLeftRect = this.cornerShadowBottomLeft.pixelInset;
		cornerShadowBottomLeftRect.x = this.borderLeft.pixelInset.x - this.cornerShadowBottomLeft.pixelInset.width;
		this.cornerShadowBottomLeft.pixelInset = cornerShadowBottomLeftRect;
		
		Rect cornerShadowBottomLeftRect2 = this.cornerShadowBottomLeft.pixelInset;
		cornerShadowBottomLeftRect2.y = this.cornerShadowBottomRight.pixelInset.y;
		this.cornerShadowBottomLeft.pixelInset = cornerShadowBottomLeftRect2;
		
		Rect cornerShadowTopLeftRect = this.cornerShadowTopLeft.pixelInset;
		cornerShadowTopLeftRect.x = this.cornerShadowBottomLeft.pixelInset.x;
		this.cornerShadowTopLeft.pixelInset = cornerShadowTopLeftRect;
		
		Rect cornerShadowTopLeftRect2 = this.cornerShadowTopLeft.pixelInset;
		cornerShadowTopLeftRect2.y = this.outerShadowTop.pixelInset.y;
		this.cornerShadowTopLeft.pixelInset = cornerShadowTopLeftRect2;
		
		// The breadcrumb text sits 15 pixels below the top border's lower edge and lines up with
		// the left panel's x.
		int breadcrumbH = 15;
		Vector2 pixelOffsetBreadcrumbTrail = this.breadcrumbTrail.text.pixelOffset;
		pixelOffsetBreadcrumbTrail.y = this.borderTop.pixelInset.y - breadcrumbH;
		this.breadcrumbTrail.text.pixelOffset = pixelOffsetBreadcrumbTrail;
		
		Vector2 pixelOffsetBreadcrumbTrail2 = this.breadcrumbTrail.text.pixelOffset;
		pixelOffsetBreadcrumbTrail2.x = this.leftPanel.background.pixelInset.x;
		this.breadcrumbTrail.text.pixelOffset = pixelOffsetBreadcrumbTrail2;
		
		// The title sits below the breadcrumb by the breadcrumb's rendered height plus 13 pixels,
		// starting 57 pixels in from the background's left edge.
		int titleH = 30;
		Vector2 pixelOffsetTitleText = this.titleText.pixelOffset;
		pixelOffsetTitleText.y = this.breadcrumbTrail.text.pixelOffset.y - this.breadcrumbTrail.text.GetScreenRect().height - breadcrumbH + 2;
		this.titleText.pixelOffset = pixelOffsetTitleText;
		
		Vector2 pixelOffsetTitleText2 = this.titleText.pixelOffset;
		pixelOffsetTitleText2.x = this.background.pixelInset.x + 57;
		this.titleText.pixelOffset = pixelOffsetTitleText2;
		
		Rect leftPanelRect = this.leftPanel.background.pixelInset;
		// The left panel takes a third of the background width less the margin: 1024 × 0.33 - 25 =
		// 312.92 pixels.
		leftPanelRect.width = this.background.pixelInset.width * 0.33f - hMargin;
		this.leftPanel.background.pixelInset = leftPanelRect;
		
		Rect leftPanelRect2 = this.leftPanel.background.pixelInset;
		leftPanelRect2.x = this.background.pixelInset.x + hMargin;
		this.leftPanel.background.pixelInset = leftPanelRect2;

		Rect leftPanelRect3 = this.leftPanel.background.pixelInset;
		// Its height is what remains after two 30-pixel bands, the title's rendered height and one
		// margin; with a 768-high background and a 40-pixel title that is 643.
		leftPanelRect3.height = this.background.pixelInset.height - titleH - this.titleText.GetScreenRect().height - titleH - hMargin;
		this.leftPanel.background.pixelInset = leftPanelRect3;

		Rect leftPanelRect4 = this.leftPanel.background.pixelInset;
		leftPanelRect4.y = this.background.pixelInset.y + hMargin;
		this.leftPanel.background.pixelInset = leftPanelRect4;

		// The left panel's borders and shadows follow the same scheme as the outer frame,
		// including the negative bottom and left sizes.
		Rect leftPanelTopRect = this.leftPanel.borderTop.pixelInset;
		leftPanelTopRect.y = this.leftPanel.background.pixelInset.y + this.leftPanel.background.pixelInset.height;
		this.leftPanel.borderTop.pixelInset = leftPanelTopRect;

		Rect leftPanelTopRect2 = this.leftPanel.borderTop.pixelInset;
		leftPanelTopRect2.width = this.leftPanel.background.pixelInset.width + this.leftPanel.borderRight.pixelInset.width * 2;
		this.leftPanel.borderTop.pixelInset = leftPanelTopRect2;

		Rect leftPanelTopRect3 = this.leftPanel.borderTop.pixelInset;
		leftPanelTopRect3.x = this.leftPanel.background.pixelInset.x - this.leftPanel.borderRight.pixelInset.width;
		this.leftPanel.borderTop.pixelInset = leftPanelTopRect3;

		Rect leftPanelRightRect = this.leftPanel.borderRight.pixelInset;
		leftPanelRightRect.x = this.leftPanel.background.pixelInset.x + this.leftPanel.background.pixelInset.width;
		this.leftPanel.borderRight.pixelInset = leftPanelRightRect;
		
		Rect leftPanelRightRect2 = this.leftPanel.borderRight.pixelInset;
		leftPanelRightRect2.height = this.leftPanel.background.pixelInset.height;
		this.leftPanel.borderRight.pixelInset = leftPanelRightRect2;

		Rect leftPanelRightRect3 = this.leftPanel.borderRight.pixelInset;
		leftPanelRightRect3.y = this.leftPanel.background.pixelInset.y;
		this.leftPanel.borderRight.pixelInset = leftPanelRightRect3;

		Rect leftPanelBottomRect = this.leftPanel.borderBottom.pixelInset;
		leftPanelBottomRect.x = this.leftPanel.background.pixelInset.x + this.leftPanel.background.pixelInset.width;
		this.leftPanel.borderBottom.pixelInset = leftPanelBottomRect;
		
		Rect leftPanelBottomRect2 = this.leftPanel.borderBottom.pixelInset;
		leftPanelBottomRect2.width = this.leftPanel.background.pixelInset.width * -1;
		this.leftPanel.borderBottom.pixelInset = leftPanelBottomRect2;

		Rect leftPanelBottomRect3 = this.leftPanel.borderBottom.pixelInset;
		leftPanelBottomRect3.y = this.leftPanel.background.pixelInset.y;
		this.leftPanel.borderBottom.pixelInset = leftPanelBottomRect3;

		Rect leftPanelLeftRect = this.leftPanel.borderLeft.pixelInset;
		leftPanelLeftRect.x = this.leftPanel.background.pixelInset.x - this.leftPanel.borderLeft.pixelInset.width;
		this.leftPanel.borderLeft.pixelInset = leftPanelLeftRect;
		
		Rect leftPanelLeftRect2 = this.leftPanel.borderLeft.pixelInset;
		leftPanelLeftRect2.height = this.leftPanel.background.pixelInset.height * -1;
		this.leftPanel.borderLeft.pixelInset = leftPanelLeftRect2;

		Rect leftPanelLeftRect3 = this.leftPanel.borderLeft.pixelInset;
		leftPanelLeftRect3.y = this.leftPanel.background.pixelInset.y + this.leftPanel.background.pixelInset.height;
		this.leftPanel.borderLeft.pixelInset = leftPanelLeftRect3;
		
		Rect shadowTopRect4 = this.leftPanel.shadowTop.pixelInset;
		shadowTopRect4.y = this.leftPanel.borderTop.pixelInset.y + this.leftPanel.borderTop.pixelInset.height;
		this.leftPanel.shadowTop.pixelInset = shadowTopRect4;
		
		Rect shadowTopRect5 = this.leftPanel.shadowTop.pixelInset;
		shadowTopRect5.width = this.leftPanel.borderTop.pixelInset.width;
		this.leftPanel.shadowTop.pixelInset = shadowTopRect5;
		
		Rect shadowTopRect6 = this.leftPanel.shadowTop.pixelInset;
		shadowTopRect6.x = this.leftPanel.borderTop.pixelInset.x;
		this.leftPanel.shadowTop.pixelInset = shadowTopRect6;

		Rect shadowRightRect4 = this.leftPanel.shadowRight.pixelInset;
		shadowRightRect4.y = this.leftPanel.borderRight.pixelInset.y;
		this.leftPanel.shadowRight.pixelInset = shadowRightRect4;
		
		Rect shadowRightRect5 = this.leftPanel.shadowRight.pixelInset;
		shadowRightRect5.height = this.leftPanel.borderRight.pixelInset.height;
		this.leftPanel.shadowRight.pixelInset = shadowRightRect5;
		
		Rect shadowRightRect6 = this.leftPanel.shadowRight.pixelInset;
		shadowRightRect6.x = this.leftPanel.borderRight.pixelInset.x + this.leftPanel.borderRight.pixelInset.width;
		this.leftPanel.shadowRight.pixelInset = shadowRightRect6;
		
		Rect shadowBottomRect4 = this.leftPanel.shadowBottom.pixelInset;
		shadowBottomRect4.x = this.leftPanel.borderBottom.pixelInset.x - Mathf.Abs( this.leftPanel.borderBottom.pixelInset.width );
		this.leftPanel.shadowBottom.pixelInset = shadowBottomRect4;

		Rect shadowBottomRect5 = this.leftPanel.shadowBottom.pixelInset;
		shadowBottomRect5.width = Mathf.Abs( this.leftPanel.borderBottom.pixelInset.width );
		this.leftPanel.shadowBottom.pixelInset = shadowBottomRect5;

		Rect shadowBottomRect6 = this.leftPanel.shadowBottom.pixelInset;
		shadowBottomRect6.y = this.leftPanel.background.pixelInset.y - this.leftPanel.shadowBottom.pixelInset.height;
		this.leftPanel.shadowBottom.pixelInset = shadowBottomRect6;

		Rect shadowLeftRect4 = this.leftPanel.shadowLeft.pixelInset;
		shadowLeftRect4.x = this.leftPanel.borderLeft.pixelInset.x - this.leftPanel.shadowLeft.pixelInset.width;
		this.leftPanel.shadowLeft.pixelInset = shadowLeftRect4;
		
		Rect shadowLeftRect5 = this.leftPanel.shadowLeft.pixelInset;
		shadowLeftRect5.height = Mathf.Abs( this.leftPanel.borderLeft.pixelInset.height );
		this.leftPanel.shadowLeft.pixelInset = shadowLeftRect5;
		
		Rect shadowLeftRect6 = this.leftPanel.shadowLeft.pixelInset;
		shadowLeftRect6.y = this.leftPanel.borderLeft.pixelInset.y - Mathf.Abs( this.leftPanel.borderLeft.pixelInset.height );
		this.leftPanel.shadowLeft.pixelInset = shadowLeftRect6;
		
		Rect rightPanelRect = this.rightPanel.background.pixelInset;
		// The right panel fills the rest: for a 1024-wide background and a 312.92-wide left panel
		// it is 636.08 wide. It ends 25 pixels inside the right border and leaves a 25-pixel gap
		// after the left panel.
		rightPanelRect.width = this.background.pixelInset.width - this.leftPanel.background.pixelInset.width - hMargin * 3;
		this.rightPanel.background.pixelInset = rightPanelRect;

		Rect rightPanelRect2 = this.rightPanel.background.pixelInset;
		rightPanelRect2.x = this.borderRight.pixelInset.x - hMargin - this.rightPanel.background.pixelInset.width;
		this.rightPanel.background.pixelInset = rightPanelRect2;
		
		Rect rightPanelRect3 = this.rightPanel.background.pixelInset;
		// Vertically it matches the left panel exactly, and its borders and shadows copy the left
		// panel's vertical positions.
		rightPanelRect3.y = this.leftPanel.background.pixelInset.y;
		this.rightPanel.background.pixelInset = rightPanelRect3;
		
		Rect rightPanelRect4 = this.rightPanel.background.pixelInset;
		rightPanelRect4.height = this.leftPanel.background.pixelInset.height;
		this.rightPanel.background.pixelInset = rightPanelRect4;
		
		Rect rightPanelRect5 = this.rightPanel.borderTop.pixelInset;
		rightPanelRect5.width = this.rightPanel.background.pixelInset.width + this.rightPanel.borderRight.pixelInset.width;
		this.rightPanel.borderTop.pixelInset = rightPanelRect5;
		
		Rect rightPanelRect6 = this.rightPanel.borderTop.pixelInset;
		rightPanelRect6.x = this.rightPanel.background.pixelInset.x;
		this.rightPanel.borderTop.pixelInset = rightPanelRect6;
		
		Rect rightPanelRect7 = this.rightPanel.borderTop.pixelInset;
		rightPanelRect7.y = this.leftPanel.borderTop.pixelInset.y;
		this.rightPanel.borderTop.pixelInset = rightPanelRect7;
		
		Rect rightPanelRect8 = this.rightPanel.borderRight.pixelInset;
		rightPanelRect8.x = this.rightPanel.background.pixelInset.x + this.rightPanel.background.pixelInset.width;
		this.rightPanel.borderRight.pixelInset = rightPanelRect8;
		
		Rect rightPanelRect9 = this.rightPanel.borderRight.pixelInset;
		rightPanelRect9.height = this.leftPanel.borderRight.pixelInset.height;
		this.rightPanel.borderRight.pixelInset = rightPanelRect9;
		
		Rect rightPanelRect10 = this.rightPanel.borderRight.pixelInset;
		rightPanelRect10.y = this.leftPanel.borderRight.pixelInset.y;
		this.rightPanel.borderRight.pixelInset = rightPanelRect10;
		
		Rect rightPanelRect11 = this.rightPanel.borderBottom.pixelInset;
		rightPanelRect11.y = this.leftPanel.borderBottom.pixelInset.y;
		this.rightPanel.borderBottom.pixelInset = rightPanelRect11;
		
		Rect rightPanelRect12 = this.rightPanel.borderBottom.pixelInset;
		rightPanelRect12.x = this.rightPanel.borderRight.pixelInset.x;
		this.rightPanel.borderBottom.pixelInset = rightPanelRect12;
		
		Rect rightPanelRect13 = this.rightPanel.borderBottom.pixelInset;
		rightPanelRect13.width = this.rightPanel.borderTop.pixelInset.width * -1 + this.rightPanel.borderLeft.pixelInset.width;
		this.rightPanel.borderBottom.pixelInset = rightPanelRect13;
		
		Rect rightPanelRect14 = this.rightPanel.borderLeft.pixelInset;
		rightPanelRect14.x = this.rightPanel.background.pixelInset.x;
		this.rightPanel.borderLeft.pixelInset = rightPanelRect14;
		
		Rect rightPanelRect15 = this.rightPanel.borderLeft.pixelInset;
		rightPanelRect15.height = this.rightPanel.borderRight.pixelInset.height * -1;
		this.rightPanel.borderLeft.pixelInset = rightPanelRect15;
		
		Rect rightPanelRect16 = this.rightPanel.borderLeft.pixelInset;
		rightPanelRect16.y = this.leftPanel.borderLeft.pixelInset.y;
		this.rightPanel.borderLeft.pixelInset = rightPanelRect16;
		
		Rect rightPanelRect17 = this.rightPanel.shadowTop.pixelInset;
		rightPanelRect17.y = this.leftPanel.shadowTop.pixelInset.y;
		this.rightPanel.shadowTop.pixelInset = rightPanelRect17;
		
		Rect rightPanelRect18 = this.rightPanel.shadowTop.pixelInset;
		rightPanelRect18.width = this.rightPanel.borderTop.pixelInset.width;
		this.rightPanel.shadowTop.pixelInset = rightPanelRect18;
		
		Rect rightPanelRect19 = this.rightPanel.shadowTop.pixelInset;
		rightPanelRect19.x = this.rightPanel.borderTop.pixelInset.x;
		this.rightPanel.shadowTop.pixelInset = rightPanelRect19;

		Rect rightPanelRect20 = this.rightPanel.shadowRight.pixelInset;
		rightPanelRect20.x = this.rightPanel.borderRight.pixelInset.x + this.rightPanel.borderRight.pixelInset.width;
		this.rightPanel.shadowRight.pixelInset = rightPanelRect20;

		Rect rightPanelRect21 = this.rightPanel.shadowRight.pixelInset;
		rightPanelRect21.height = this.rightPanel.borderRight.pixelInset.height;
		this.rightPanel.shadowRight.pixelInset = rightPanelRect21;
		
		Rect rightPanelRect22 = this.rightPanel.shadowRight.pixelInset;
		rightPanelRect22.y = this.leftPanel.borderRight.pixelInset.y;
		this.rightPanel.shadowRight.pixelInset = rightPanelRect22;

		Rect rightPanelRect23 = this.rightPanel.shadowBottom.pixelInset;
		rightPanelRect23.x = this.rightPanel.shadowTop.pixelInset.x;
		this.rightPanel.shadowBottom.pixelInset = rightPanelRect23;

		Rect rightPanelRect24 = this.rightPanel.shadowBottom.pixelInset;
		rightPanelRect24.width = this.rightPanel.shadowTop.pixelInset.width;
		this.rightPanel.shadowBottom.pixelInset = rightPanelRect24;

		Rect rightPanelRect25 = this.rightPanel.shadowBottom.pixelInset;
		rightPanelRect25.y = this.leftPanel.shadowBottom.pixelInset.y;
		this.rightPanel.shadowBottom.pixelInset = rightPanelRect25;
		
		Rect rightPanelRect26 = this.rightPanel.shadowLeft.pixelInset;
		rightPanelRect26.x = this.rightPanel.borderLeft.pixelInset.x - this.rightPanel.shadowLeft.pixelInset.width;
		this.rightPanel.shadowLeft.pixelInset = rightPanelRect26;
		
		Rect rightPanelRect27 = this.rightPanel.shadowLeft.pixelInset;
		rightPanelRect27.y = this.leftPanel.shadowLeft.pixelInset.y;
		this.rightPanel.shadowLeft.pixelInset = rightPanelRect27;
		
		Rect rightPanelRect28 = this.rightPanel.shadowLeft.pixelInset;
		rightPanelRect28.height = this.leftPanel.shadowLeft.pixelInset.height;
		this.rightPanel.shadowLeft.pixelInset = rightPanelRect28;
		
		Rect titleIconRect = this.titleIcon.pixelInset;
		// The title icon sits at the left panel's x, 34 pixels below the title text.
		titleIconRect.x = this.leftPanel.background.pixelInset.x;
		this.titleIcon.pixelInset = titleIconRect;
		
		Rect titleIconRect2 = this.titleIcon.pixelInset;
		titleIconRect2.y = this.titleText.pixelOffset.y - 34;
		this.titleIcon.pixelInset = titleIconRect2;
		
		// Per-icon adjustments: the inventory and weapons icons push the title 16 pixels right,
		// the shields icon moves 9 pixels left, and categories without these icons line the title
		// up with the breadcrumb. Each category's own x offsets are added after.
		if ( this.currentCategory.iconTexture == this.titleTextureInventory )
		{
			Vector2 pixelOffsetTitleText3 = this.titleText.pixelOffset;
			pixelOffsetTitleText3.x = this.titleText.pixelOffset.x + 16;
			this.titleText.pixelOffset = pixelOffsetTitleText3;
		}
		else if ( this.currentCategory.iconTexture == this.titleTextureShields )
		{
			Rect titleIconRect4 = this.titleIcon.pixelInset;
			titleIconRect4.x = this.titleIcon.pixelInset.x - 9;
			this.titleIcon.pixelInset = titleIconRect4;
		}
		else if ( this.currentCategory.iconTexture == this.titleTextureWeapons )
		{
			Vector2 pixelOffsetTitleText4 = this.titleText.pixelOffset;
			pixelOffsetTitleText4.x = this.titleText.pixelOffset.x + 16;
			this.titleText.pixelOffset = pixelOffsetTitleText4;
		}
		else 
		{
			Vector2 pixelOffsetTitleText5 = this.titleText.pixelOffset;
			pixelOffsetTitleText5.x = this.breadcrumbTrail.text.pixelOffset.x;
			this.titleText.pixelOffset = pixelOffsetTitleText5;
		}
		Vector2 pixelOffsetTitleText6 = this.titleText.pixelOffset;
		pixelOffsetTitleText6.x = this.titleText.pixelOffset.x + this.currentCategory.titleTextXOffset;
		this.titleText.pixelOffset = pixelOffsetTitleText6;
		Rect titleIconRect3 = this.titleIcon.pixelInset;
		titleIconRect3.x = this.titleIcon.pixelInset.x + this.currentCategory.titleIconXOffset;
		this.titleIcon.pixelInset = titleIconRect3;
		// The shadow text is placed 2 pixels right of and below the title.
		Vector2 pixelOffsetTitleTextShadow = this.titleTextShadow.pixelOffset;
		pixelOffsetTitleTextShadow.y = this.titleText.pixelOffset.y - 2;
		this.titleTextShadow.pixelOffset = pixelOffsetTitleTextShadow;
		Vector2 pixelOffsetTitleTextShadow2 = this.titleTextShadow.pixelOffset;
		pixelOffsetTitleTextShadow2.x = this.titleText.pixelOffset.x + 2;
		this.titleTextShadow.pixelOffset = pixelOffsetTitleTextShadow2;
		
		// Entries and selector are positioned after the left panel's rect is set for this frame.
		this.leftPanel.UpdateItemPositions();
		this.leftPanel.selector.UpdatePosition();
		
		Vector2 pixelOffsetActions = this.actions.pixelOffset;
		// The action hint is placed 17 pixels right of the right panel's right border and 17
		// pixels above the top of the left panel (15 + 4 - 2). Its shadow takes the hint's final x
		// and y.
		pixelOffsetActions.x = this.rightPanel.borderRight.pixelInset.x + 15;
		this.actions.pixelOffset = pixelOffsetActions;
		
		Vector2 pixelOffsetActions2 = this.actions.pixelOffset;
		pixelOffsetActions2.y = this.leftPanel.borderRight.pixelInset.y + this.leftPanel.borderRight.pixelInset.height + breadcrumbH + 4;
		this.actions.pixelOffset = pixelOffsetActions2;
		
		Vector2 pixelOffsetActions3 = this.actions.pixelOffset;
		pixelOffsetActions3.x = this.actions.pixelOffset.x + 2;
		this.actions.pixelOffset = pixelOffsetActions3;
		
		Vector2 pixelOffsetActionsShadow = this.actionsShadow.pixelOffset;
		pixelOffsetActionsShadow.x = this.actions.pixelOffset.x;
		this.actionsShadow.pixelOffset = pixelOffsetActionsShadow;
		
		Vector2 pixelOffsetActions4 = this.actions.pixelOffset;
		pixelOffsetActions4.y = this.actions.pixelOffset.y - 2;
		this.actions.pixelOffset = pixelOffsetActions4;
		
		Vector2 pixelOffsetActionsShadow2 = this.actionsShadow.pixelOffset;
		pixelOffsetActionsShadow2.y = this.actions.pixelOffset.y;
		this.actionsShadow.pixelOffset = pixelOffsetActionsShadow2;
		
		if ( !this.background.gameObject.activeSelf ) this.background.gameObject.SetActive(true); // so title sequence shows behind
	}
}
