/*
 * Init must run before any lookup. It fills every option with SetDefaults' layout for the player
 * number, then overlays whatever PlayerPrefs holds under "Player{n}_Input_"; SaveInputToFile
 * writes the same keys back. AllOptions, OptionNames and SetDefaults' two arrays share one index
 * order, which ties each option to its preference name and default binding. GetAction,
 * GetActionDown and GetActionUp each pass a phase to Check, which answers true as soon as the pad,
 * the keyboard and mouse, or the touch flags report the action, so the sources add up rather than
 * replace one another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InControl;

// A hero's controls: one HeroInputOption per bindable action (a keyboard key and a gamepad button
// string "P{n} <button>"), the axis inversions, and the static lookups the game asks every frame.
// Keyboard players read their keys (and the mouse); gamepad players read hero.inputDevice; a hero
// with on-screen touch controls also reads the MobileButtonArea / MobileMovementArea flags.
[Serializable]
public class HeroInput {
	/// <summary>
	/// These are the fourteen bindable options, in AllOptions order; SetDefaults creates any that
	/// are null.
	/// </summary>
	public HeroInputOption moveLeft;
	public HeroInputOption moveRight;
	public HeroInputOption jump;
	public HeroInputOption interact;
	public HeroInputOption attack;
	public HeroInputOption block;
	public HeroInputOption prevItem;
	public HeroInputOption nextItem;
	public HeroInputOption showInventory;
	public HeroInputOption combatLog;
	public HeroInputOption showWeaponWheel;
	public HeroInputOption devConsole;
	public HeroInputOption confirm;
	public HeroInputOption goBack;
	
	/// <summary>
	/// The d-pad pair is applied in Button and the thumbstick pair in CheckGamepad's movement
	/// cases; each is saved as 1 or 0.
	/// </summary>
	public bool invertDPadXAxis;
	public bool invertDPadYAxis;
	public bool invertThumbstickXAxis;
	public bool invertThumbstickYAxis;
	
	// What a lookup asks of a key or button: held now, pressed this frame, released this frame.
	const int Held = 0;
	const int Pressed = 1;
	const int Released = 2;
	
	/// <summary>
	/// With resetToDefaults true, the saved preferences are ignored and the hero gets the default
	/// layout with no inversions; nothing is written until SaveInputToFile.
	/// </summary>
	public virtual void Init(Hero hero, bool resetToDefaults) {
		GameInfo gameInfo = hero.ui.gameInfo;
		// Player numbers count from 1, so player n's entries sit at index n - 1 in gameInfo's
		// lists.
		int n = hero.player.number;
		string prefix = PrefsPrefix(hero);
		// Keyboard co-op counts as multiplayer even outside LocalCoop mode, whenever any object
		// carries the KEYBOARD_COOP tag.
		bool singlePlayer = gameInfo.gameMode != GameMode.LocalCoop && !GameObject.FindWithTag("KEYBOARD_COOP");
		
		// Every player has an input type; single player gets back the one saved last time.
		while (gameInfo.playerInputTypes.Count < n) gameInfo.playerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
		// The saved type is matched by enum name; a name no member has leaves the current type,
		// such as the Keyboard padded in above.
		if (singlePlayer && !resetToDefaults && PlayerPrefs.HasKey(prefix + "Type")) {
			string savedType = PlayerPrefs.GetString(prefix + "Type");
			foreach (LocalCoopSetupInputType t in Enum.GetValues(typeof(LocalCoopSetupInputType))) {
				if (t.ToString() == savedType) gameInfo.playerInputTypes[n - 1] = t;
			}
		}
		// A co-op gamepad player plays with the pad picked during the co-op setup.
		if (hero.inputDevice == null && gameInfo.playerJoystickKeycodes.Count >= n && gameInfo.playerJoystickKeycodes[n - 1] != null) {
			hero.inputDevice = gameInfo.playerJoystickKeycodes[n - 1].inputDevice;
		}
		
		// Defaults come first, so any option with no saved key or button keeps its default
		// binding.
		SetDefaults(n);
		if (!resetToDefaults) {
			List<HeroInputOption> options = AllOptions();
			string[] names = OptionNames();
			for (int i = 0; i < options.Count; i++) {
				// For player 2's jump, these are "Player2_Input_Jump_Key" and
				// "Player2_Input_Jump_Button".
				string keyPref = prefix + names[i] + "_Key";
				string buttonPref = prefix + names[i] + "_Button";
				if (PlayerPrefs.HasKey(keyPref)) {
					string savedKey = PlayerPrefs.GetString(keyPref);
					// The saved key is matched by KeyCode name; an unknown name leaves the default
					// key.
					foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) {
						if (k.ToString() == savedKey) {
							options[i].keyboardKeyCode = k;
							break;
						}
					}
				}
				// Whatever player prefix the saved string has is replaced by this player's, so "P1
				// A / Cross" saved for player 2 loads as "P2 A / Cross".
				if (PlayerPrefs.HasKey(buttonPref)) options[i].gamepadButtonString = "P" + n + " " + StripPlayerPrefix(PlayerPrefs.GetString(buttonPref));
			}
			// GetInt yields 0 for a missing key, so an inversion that was never saved reads as
			// false.
			invertDPadXAxis = PlayerPrefs.GetInt(prefix + "InvertDPadXAxis") == 1;
			invertDPadYAxis = PlayerPrefs.GetInt(prefix + "InvertDPadYAxis") == 1;
			invertThumbstickXAxis = PlayerPrefs.GetInt(prefix + "InvertThumbstickXAxis") == 1;
			invertThumbstickYAxis = PlayerPrefs.GetInt(prefix + "InvertThumbstickYAxis") == 1;
		}
		else {
			invertDPadXAxis = false;
			invertDPadYAxis = false;
			invertThumbstickXAxis = false;
			invertThumbstickYAxis = false;
		}
	}
	
	// Default keys per keyboard player (keyboard co-op puts up to four players on one keyboard), and
	// the default gamepad buttons.
	void SetDefaults(int playerNumber) {
		KeyCode[] keys;
		switch (playerNumber) {
			case 2:
				keys = new KeyCode[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.Keypad7, KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad3, KeyCode.Keypad0, KeyCode.BackQuote, KeyCode.KeypadEnter, KeyCode.Backspace };
				break;
			case 3:
				keys = new KeyCode[] { KeyCode.F, KeyCode.H, KeyCode.T, KeyCode.G, KeyCode.V, KeyCode.B, KeyCode.R, KeyCode.Y, KeyCode.N, KeyCode.C, KeyCode.X, KeyCode.BackQuote, KeyCode.Return, KeyCode.Escape };
				break;
			case 4:
				keys = new KeyCode[] { KeyCode.Delete, KeyCode.PageDown, KeyCode.Home, KeyCode.End, KeyCode.Insert, KeyCode.PageUp, KeyCode.O, KeyCode.L, KeyCode.P, KeyCode.M, KeyCode.U, KeyCode.BackQuote, KeyCode.Return, KeyCode.Escape };
				break;
			// Any player number other than 2, 3 or 4 gets player 1's layout.
			default:
				keys = new KeyCode[] { KeyCode.A, KeyCode.D, KeyCode.Space, KeyCode.E, KeyCode.J, KeyCode.K, KeyCode.W, KeyCode.S, KeyCode.I, KeyCode.Tab, KeyCode.Q, KeyCode.BackQuote, KeyCode.Return, KeyCode.Escape };
				break;
		}
		// Gamepad defaults are the same for every player. The dev console's entry is empty, so it
		// stores "P1 ", which StripPlayerPrefix turns into an empty string that no Button case
		// matches.
		string[] buttons = new string[] { "D-Pad Left", "D-Pad Right", "A / Cross", "X / Square", "Right Trigger Axis", "Left Trigger Axis", "Left Bumper / L1", "Right Bumper / R1", "Y / Triangle", "Back / Select", "B / Circle", "", "A / Cross", "B / Circle" };
		
		// Existing option objects are kept and overwritten below; only missing ones are created.
		if (moveLeft == null) moveLeft = new HeroInputOption();
		if (moveRight == null) moveRight = new HeroInputOption();
		if (jump == null) jump = new HeroInputOption();
		if (interact == null) interact = new HeroInputOption();
		if (attack == null) attack = new HeroInputOption();
		if (block == null) block = new HeroInputOption();
		if (prevItem == null) prevItem = new HeroInputOption();
		if (nextItem == null) nextItem = new HeroInputOption();
		if (showInventory == null) showInventory = new HeroInputOption();
		if (combatLog == null) combatLog = new HeroInputOption();
		if (showWeaponWheel == null) showWeaponWheel = new HeroInputOption();
		if (devConsole == null) devConsole = new HeroInputOption();
		if (confirm == null) confirm = new HeroInputOption();
		if (goBack == null) goBack = new HeroInputOption();
		
		List<HeroInputOption> options = AllOptions();
		for (int i = 0; i < options.Count; i++) {
			// This loop needs AllOptions, keys and buttons to have the same length, 14; a longer
			// option list would index past the arrays.
			options[i].keyboardKeyCode = keys[i];
			options[i].gamepadButtonString = "P" + playerNumber + " " + buttons[i];
		}
	}
	
	// The options in one fixed order (the order of OptionNames and of SetDefaults' lists).
	List<HeroInputOption> AllOptions() {
		// Builds a new list on each call, but its entries are the option objects themselves, so
		// writing through it changes the fields' bindings.
		return new List<HeroInputOption> { moveLeft, moveRight, jump, interact, attack, block, prevItem, nextItem, showInventory, combatLog, showWeaponWheel, devConsole, confirm, goBack };
	}
	
	/// <summary>
	/// These names form the preference keys; renaming one leaves its saved binding unread.
	/// </summary>
	static string[] OptionNames() {
		return new string[] { "MoveLeft", "MoveRight", "Jump", "Interact", "Attack", "Block", "PrevItem", "NextItem", "ShowInventory", "CombatLog", "ShowWeaponWheel", "DevConsole", "Confirm", "GoBack" };
	}
	
	static string PrefsPrefix(Hero hero) {
		// Player 1 gives "Player1_Input_".
		return "Player" + hero.player.number + "_Input_";
	}
	
	// Writes the hero's bindings, axis inversions and input type to the preferences file.
	public static void SaveInputToFile(Hero hero) {
		HeroInput input = hero.input;
		string prefix = PrefsPrefix(hero);
		List<HeroInputOption> options = input.AllOptions();
		string[] names = OptionNames();
		for (int i = 0; i < options.Count; i++) {
			// An option that is still null, as before Init, is skipped rather than saved.
			if (options[i] == null) continue;
			PlayerPrefs.SetString(prefix + names[i] + "_Key", options[i].keyboardKeyCode.ToString());
			PlayerPrefs.SetString(prefix + names[i] + "_Button", options[i].gamepadButtonString);
		}
		PlayerPrefs.SetInt(prefix + "InvertDPadXAxis", input.invertDPadXAxis ? 1 : 0);
		PlayerPrefs.SetInt(prefix + "InvertDPadYAxis", input.invertDPadYAxis ? 1 : 0);
		PlayerPrefs.SetInt(prefix + "InvertThumbstickXAxis", input.invertThumbstickXAxis ? 1 : 0);
		PlayerPrefs.SetInt(prefix + "InvertThumbstickYAxis", input.invertThumbstickYAxis ? 1 : 0);
		// The type is saved by enum name, the form Init matches when it loads.
		PlayerPrefs.SetString(prefix + "Type", hero.GetPlayerInputType().ToString());
		// Flushes the preferences to disk.
		PlayerPrefs.Save();
	}
	
	// Held down this frame.
	public static bool GetAction(MimAction action, Hero hero) {
		return Check(action, hero, Held);
	}
	
	// Pressed this frame.
	public static bool GetActionDown(MimAction action, Hero hero) {
		return Check(action, hero, Pressed);
	}
	
	// Released this frame.
	public static bool GetActionUp(MimAction action, Hero hero) {
		return Check(action, hero, Released);
	}
	
	// A press of any of the buttons that move a conversation on.
	public static bool AnyActionDown(Hero hero) {
		// Only the Pressed phase counts, so a held button answers once, not every frame.
		return GetActionDown(MimAction.Interact, hero) || GetActionDown(MimAction.Jump, hero) || GetActionDown(MimAction.Attack, hero) || GetActionDown(MimAction.Confirm, hero);
	}
	
	static bool Check(MimAction action, Hero hero, int phase) {
		// Unity's conversion makes a destroyed hero count as missing, and a null moveLeft marks
		// input that Init has not filled.
		if (!hero || hero.input == null || hero.input.moveLeft == null) return false;
		// During a frame in which input was reset, every lookup answers false.
		if (hero.ui && hero.ui.gameInfo && hero.ui.gameInfo.inputWasResetThisFrame) return false;
		HeroInput input = hero.input;
		LocalCoopSetupInputType inputType = hero.GetPlayerInputType();
		
		// Sources are tried in turn and the first true wins. First a non-keyboard player's pad,
		// when a device is assigned; then keys and mouse for keyboard players or heroes whose
		// CanUseKeyboard allows it; then the touch flags, when the hero has a MobileButtonArea.
		if (inputType != LocalCoopSetupInputType.Keyboard && hero.inputDevice != null && input.CheckGamepad(action, hero.inputDevice, phase)) return true;
		if ((inputType == LocalCoopSetupInputType.Keyboard || hero.CanUseKeyboard()) && input.CheckKeyboard(action, phase)) return true;
		if (hero.mobileButtonArea && CheckMobile(action, hero, phase)) return true;
		return false;
	}
	
	static bool Key(KeyCode key, int phase) {
		// An unbound key, KeyCode.None, never reports in any phase.
		if (key == KeyCode.None) return false;
		if (phase == Pressed) return Input.GetKeyDown(key);
		if (phase == Released) return Input.GetKeyUp(key);
		// Any phase other than Pressed or Released reads as Held.
		return Input.GetKey(key);
	}
	
	static bool Mouse(int button, int phase) {
		// Mouse buttons 0, 1 and 2 are the left, right and middle buttons.
		if (phase == Pressed) return Input.GetMouseButtonDown(button);
		if (phase == Released) return Input.GetMouseButtonUp(button);
		return Input.GetMouseButton(button);
	}
	
	bool CheckKeyboard(MimAction action, int phase) {
		switch (action) {
			case MimAction.MoveLeft: return Key(moveLeft.keyboardKeyCode, phase);
			case MimAction.MoveRight: return Key(moveRight.keyboardKeyCode, phase);
			// Up and down are fixed on the keyboard: W or the up arrow, and S or the down arrow.
			// With player 1's defaults, W and S also answer PrevItem and NextItem.
			case MimAction.MoveUp: return Key(KeyCode.W, phase) || Key(KeyCode.UpArrow, phase);
			case MimAction.MoveDown: return Key(KeyCode.S, phase) || Key(KeyCode.DownArrow, phase);
			case MimAction.Jump: return Key(jump.keyboardKeyCode, phase);
			// The mouse is read for every keyboard player: left click attacks, right click blocks
			// and the middle button opens the wheel.
			case MimAction.Attack: return Key(attack.keyboardKeyCode, phase) || Mouse(0, phase);
			case MimAction.ShieldBlock: return Key(block.keyboardKeyCode, phase) || Mouse(1, phase);
			case MimAction.Interact: return Key(interact.keyboardKeyCode, phase);
			case MimAction.PrevItem: return Key(prevItem.keyboardKeyCode, phase);
			case MimAction.NextItem: return Key(nextItem.keyboardKeyCode, phase);
			case MimAction.ShowInventory: return Key(showInventory.keyboardKeyCode, phase);
			case MimAction.ShowWeaponWheel: return Key(showWeaponWheel.keyboardKeyCode, phase) || Mouse(2, phase);
			case MimAction.CombatLog: return Key(combatLog.keyboardKeyCode, phase);
			case MimAction.DevConsole: return Key(devConsole.keyboardKeyCode, phase);
			// Pause always uses Escape, whatever goBack is bound to.
			case MimAction.Pause: return Key(KeyCode.Escape, phase);
			case MimAction.Confirm: return Key(confirm.keyboardKeyCode, phase);
			case MimAction.GoBack: return Key(goBack.keyboardKeyCode, phase);
		}
		// An action without a case here reads false.
		return false;
	}
	
	bool CheckGamepad(MimAction action, InputDevice device, int phase) {
		switch (action) {
			// Movement takes the bound button or the left stick, and the thumbstick inversion
			// swaps the stick's direction: with invertThumbstickXAxis, pushing the stick right
			// answers MoveLeft.
			case MimAction.MoveLeft: return Button(device, moveLeft.gamepadButtonString, phase) || Control(device, invertThumbstickXAxis ? InputControlType.LeftStickRight : InputControlType.LeftStickLeft, phase);
			case MimAction.MoveRight: return Button(device, moveRight.gamepadButtonString, phase) || Control(device, invertThumbstickXAxis ? InputControlType.LeftStickLeft : InputControlType.LeftStickRight, phase);
			// Up and down use the fixed "D-Pad Up" and "D-Pad Down" strings, which pass through
			// Button and so obey the d-pad inversion.
			case MimAction.MoveUp: return Button(device, "D-Pad Up", phase) || Control(device, invertThumbstickYAxis ? InputControlType.LeftStickDown : InputControlType.LeftStickUp, phase);
			case MimAction.MoveDown: return Button(device, "D-Pad Down", phase) || Control(device, invertThumbstickYAxis ? InputControlType.LeftStickUp : InputControlType.LeftStickDown, phase);
			case MimAction.Jump: return Button(device, jump.gamepadButtonString, phase);
			case MimAction.Attack: return Button(device, attack.gamepadButtonString, phase);
			case MimAction.ShieldBlock: return Button(device, block.gamepadButtonString, phase);
			case MimAction.Interact: return Button(device, interact.gamepadButtonString, phase);
			case MimAction.PrevItem: return Button(device, prevItem.gamepadButtonString, phase);
			case MimAction.NextItem: return Button(device, nextItem.gamepadButtonString, phase);
			case MimAction.ShowInventory: return Button(device, showInventory.gamepadButtonString, phase);
			case MimAction.ShowWeaponWheel: return Button(device, showWeaponWheel.gamepadButtonString, phase);
			case MimAction.CombatLog: return Button(device, combatLog.gamepadButtonString, phase);
			case MimAction.DevConsole: return Button(device, devConsole.gamepadButtonString, phase);
			// Pause is tied to the Start family of controls and cannot be rebound.
			case MimAction.Pause: return Button(device, "Start", phase);
			case MimAction.Confirm: return Button(device, confirm.gamepadButtonString, phase);
			case MimAction.GoBack: return Button(device, goBack.gamepadButtonString, phase);
		}
		return false;
	}
	
	static bool Control(InputDevice device, InputControlType type, int phase) {
		// A device without the control answers false instead of being queried.
		if (!device.HasControl(type)) return false;
		InputControl control = device.GetControl(type);
		// WasPressed and WasReleased are InControl's edges for this frame; IsPressed is the held
		// state.
		if (phase == Pressed) return control.WasPressed;
		if (phase == Released) return control.WasReleased;
		return control.IsPressed;
	}
	
	// A gamepad button string ("P1 A / Cross", "A / Cross", "P2 D-Pad Left", "Left Trigger Axis",
	// "Start", ...) on the device; the d-pad obeys the axis inversions.
	bool Button(InputDevice device, string buttonString, int phase) {
		// Matching is on the name without its player prefix, so the stored "P2 A / Cross" and a
		// bare "A / Cross" hit the same case.
		switch (StripPlayerPrefix(buttonString)) {
			// With invertDPadYAxis, the d-pad's down answers "D-Pad Up" and its up answers "D-Pad
			// Down".
			case "D-Pad Up": return Control(device, invertDPadYAxis ? InputControlType.DPadDown : InputControlType.DPadUp, phase);
			case "D-Pad Down": return Control(device, invertDPadYAxis ? InputControlType.DPadUp : InputControlType.DPadDown, phase);
			case "D-Pad Left": return Control(device, invertDPadXAxis ? InputControlType.DPadRight : InputControlType.DPadLeft, phase);
			case "D-Pad Right": return Control(device, invertDPadXAxis ? InputControlType.DPadLeft : InputControlType.DPadRight, phase);
			case "A / Cross": return Control(device, InputControlType.Action1, phase);
			case "B / Circle": return Control(device, InputControlType.Action2, phase);
			case "X / Square": return Control(device, InputControlType.Action3, phase);
			case "Y / Triangle": return Control(device, InputControlType.Action4, phase);
			case "Left Bumper / L1": return Control(device, InputControlType.LeftBumper, phase);
			case "Right Bumper / R1": return Control(device, InputControlType.RightBumper, phase);
			// Both the button name and the axis name of each trigger map to the same control, so
			// either stored form works.
			case "Left Trigger / L2":
			case "Left Trigger Axis": return Control(device, InputControlType.LeftTrigger, phase);
			case "Right Trigger / R2":
			case "Right Trigger Axis": return Control(device, InputControlType.RightTrigger, phase);
			// Back and Start each try four control types and answer true for whichever one the pad
			// has.
			case "Back / Select": return Control(device, InputControlType.Back, phase) || Control(device, InputControlType.Select, phase) || Control(device, InputControlType.Share, phase) || Control(device, InputControlType.View, phase);
			case "Start": return Control(device, InputControlType.Start, phase) || Control(device, InputControlType.Menu, phase) || Control(device, InputControlType.Options, phase) || Control(device, InputControlType.Pause, phase);
		}
		// Unknown strings, including the empty dev-console binding, read false.
		return false;
	}
	
	static bool CheckMobile(MimAction action, Hero hero, int phase) {
		// Check calls this only when the hero has a MobileButtonArea, so m is set.
		MobileButtonArea m = hero.mobileButtonArea;
		switch (action) {
			// Touch movement is held-only: it gives no pressed or released edges, and it reads
			// false without a MobileMovementArea.
			case MimAction.MoveLeft: return phase == Held && hero.mobileMovementArea && hero.mobileMovementArea.movingLeft;
			case MimAction.MoveRight: return phase == Held && hero.mobileMovementArea && hero.mobileMovementArea.movingRight;
			// Most touch buttons have a held flag and a pressed-this-frame flag, and the Released
			// phase reads false for them.
			case MimAction.MoveUp: return (phase == Held) ? m.triangleUp : (phase == Pressed && m.triangleUp_Down);
			case MimAction.MoveDown: return (phase == Held) ? m.triangleDown : (phase == Pressed && m.triangleDown_Down);
			case MimAction.Jump: return (phase == Held) ? m.jump : (phase == Pressed && m.jumpDown);
			// Attack and shield are the touch buttons that answer all three phases.
			case MimAction.Attack: return (phase == Held) ? m.attack : ((phase == Pressed) ? m.attackDown : m.attackUp);
			case MimAction.ShieldBlock: return (phase == Held) ? m.shield : ((phase == Pressed) ? m.shieldDown : m.shieldUp);
			case MimAction.Interact: return (phase == Held) ? m.interact : (phase == Pressed && m.interactDown);
			// The next-item button has only its pressed flag, which answers both Held and Pressed.
			case MimAction.NextItem: return phase != Released && m.nextItemDown;
			case MimAction.ShowInventory: return (phase == Held) ? m.showInventory : (phase == Pressed && m.showInventoryDown);
			case MimAction.ShowWeaponWheel: return (phase == Held) ? m.wheel : (phase == Pressed && m.wheelDown);
			case MimAction.Pause: return (phase == Held) ? m.pause : (phase == Pressed && m.pauseDown);
			case MimAction.Confirm: return (phase == Held) ? m.confirm : (phase == Pressed && m.confirmDown);
			case MimAction.GoBack: return (phase == Held) ? m.escape : (phase == Pressed && m.escapeDown);
		}
		// PrevItem, CombatLog and DevConsole have no touch case and read false here.
		return false;
	}
	
	// "P1 A / Cross" -> "A / Cross"; a name without the "P{n} " prefix is returned as it is.
	static string StripPlayerPrefix(string buttonName) {
		// Null becomes an empty string, which matches no button.
		if (buttonName == null) return string.Empty;
		// Only a single-digit player number is recognised as a prefix.
		if (buttonName.Length >= 3 && buttonName[0] == 'P' && char.IsDigit(buttonName[1]) && buttonName[2] == ' ') return buttonName.Substring(3);
		// A bare "P3" is all prefix and leaves nothing.
		if (buttonName.Length == 2 && buttonName[0] == 'P' && char.IsDigit(buttonName[1])) return string.Empty;
		return buttonName;
	}
	
	// The pad icon for a button: accepts the stored form ("P1 A / Cross", "P1 Left Trigger Axis") and
	// the display form ("P1 A", "P1 Cross", "P1 L2"). Xbox players get Xbox icons, PlayStation players
	// PlayStation icons; keyboard keys have none (null).
	public static Material GetButtonMaterialFromButtonName(string buttonName, Hero hero) {
		// Keyboard players, and a UI with no FontManager, get null.
		LocalCoopSetupInputType inputType = hero.GetPlayerInputType();
		if (inputType == LocalCoopSetupInputType.Keyboard) return null;
		FontManager f = hero.ui.fontManager;
		if (!f) return null;
		// Every non-keyboard type other than Xbox gets the PlayStation icons.
		bool xbox = inputType == LocalCoopSetupInputType.Xbox;
		// For example, "P1 Right Trigger Axis" strips to "Right Trigger Axis" and gives the RT
		// icon for Xbox or the R2 icon otherwise.
		switch (StripPlayerPrefix(buttonName)) {
			case "D-Pad Up":
			case "Up": return xbox ? f.xboxUpMaterial : f.ps3UpMaterial;
			case "D-Pad Down":
			case "Down": return xbox ? f.xboxDownMaterial : f.ps3DownMaterial;
			case "D-Pad Left":
			case "Left": return xbox ? f.xboxLeftMaterial : f.ps3LeftMaterial;
			case "D-Pad Right":
			case "Right": return xbox ? f.xboxRightMaterial : f.ps3RightMaterial;
			case "Back / Select":
			case "Back":
			case "Select": return xbox ? f.xboxBackMaterial : f.ps3SelectMaterial;
			case "Start": return xbox ? f.xboxStartMaterial : f.ps3StartMaterial;
			case "A / Cross":
			case "A":
			case "Cross": return xbox ? f.xboxAMaterial : f.ps3CrossMaterial;
			case "B / Circle":
			case "B":
			case "Circle": return xbox ? f.xboxBMaterial : f.ps3CircleMaterial;
			case "X / Square":
			case "X":
			case "Square": return xbox ? f.xboxXMaterial : f.ps3SquareMaterial;
			case "Y / Triangle":
			case "Y":
			case "Triangle": return xbox ? f.xboxYMaterial : f.ps3TriangleMaterial;
			case "Left Bumper / L1":
			case "Left Bumper":
			case "L1": return xbox ? f.xboxLBMaterial : f.ps3L1Material;
			case "Left Trigger / L2":
			case "Left Trigger Axis":
			case "Left Trigger":
			case "L2": return xbox ? f.xboxLTMaterial : f.ps3L2Material;
			case "L3": return xbox ? f.xboxL3Material : f.ps3L3Material;
			case "Right Bumper / R1":
			case "Right Bumper":
			case "R1": return xbox ? f.xboxRBMaterial : f.ps3R1Material;
			case "Right Trigger / R2":
			case "Right Trigger Axis":
			case "Right Trigger":
			case "R2": return xbox ? f.xboxRTMaterial : f.ps3R2Material;
			case "R3": return xbox ? f.xboxR3Material : f.ps3R3Material;
		}
		// A name with no icon, such as an empty binding, gives null.
		return null;
	}
}
