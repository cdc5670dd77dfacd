/*
 * Runs a local co-op setup menu as a step machine: choose the player count, enter each player's
 * name, pick each player's input type, and map buttons where needed, then pass the results to the
 * dungeon scene. Start builds the backdrop, reads volume prefs and enters the first step. Each
 * InitStep_ method resets the shared widgets, sets currentStep and fills the directive, choices or
 * input box. Update polls keyboard and InControl input every frame, steps back one stage on
 * escape, and otherwise moves the highlight, confirms choices or edits the name box. The
 * per-player lists grow one entry per player and are popped when going back; InitStep_LoadDungeon
 * copies them into a persistent GameInfo object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocalCoopSetup : MonoBehaviour {
	public OnscreenKeyboard onscreenKeyboard;
	public GUIText title;
	public GameObject columnPrefab;
	public GameObject mainMenu;
	public GameObject columnsContainer;
	public LocalCoopSetupStep currentStep;
	public GUIText directive;
	public GUIText choice0;
	public GUIText choice1;
	public GUIText choice2;
	public GUIText choice3;
	/// <summary>
	/// The currently highlighted entry of choices. Confirm handlers read its text to decide what
	/// was picked, and the glow is positioned on it every frame.
	/// </summary>
	public GUIText choice;
	public GUITexture choiceGlow;
	/// <summary>
	/// The choices offered in the current step, in navigation order. ClearChoices empties it, and
	/// each InitStep_ method that offers options refills it from choice0 to choice3. When it is
	/// empty, up/down navigation, confirming a choice and the glow are all skipped.
	/// </summary>
	public List<GUIText> choices = new List<GUIText> ();
	public GUIText buttonToPress;
	/// <summary>
	/// Filled once by AddPossibleJoystickKeycodes in Start with buttons 0 to 19 of joysticks 1 to
	/// 4, which is 80 entries.
	/// </summary>
	public List<KeyCode> possibleJoystickKeycodes = new List<KeyCode> ();
	public GUIText connectedGamepads;
	public GameObject inputBox;
	public GUIText inputBoxInput;
	/// <summary>
	/// Keys that may be typed into the name box. Update walks this list each frame while the input
	/// box is shown, so a key missing from it cannot be typed.
	/// </summary>
	public List<KeyCode> inputKeyCodes = new List<KeyCode>();
	/// <summary>
	/// Set from the "Two"/"Three"/"Four" choice. Name entry compares playerNames.Count against it,
	/// and the input-type step uses players - 1 to spot the last player.
	/// </summary>
	public int players;
	/// <summary>
	/// playerNames, playerInputTypes, joystickNumbers and playerJoystickKeycodes are parallel
	/// per-player lists. The last three are appended together on each input-type confirm and popped
	/// together when stepping back, so the count of playerJoystickKeycodes is the number of the
	/// player being set up.
	/// </summary>
	public List<string> playerNames = new List<string> ();
	public List<LocalCoopSetupInputType> playerInputTypes = new List<LocalCoopSetupInputType> ();
	public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes> ();
	public List<int> joystickNumbers = new List<int> ();
	public GameObject leftBlockContainer;
	public GameObject rightBlockContainer;
	public GameObject leftWallTileContainer;
	public AudioSource confirmSound;
	public AudioSource escapeSound;
	public AudioSource keyDownSound;
	public AudioSource letsPlay;
	public AudioSource pleaseEnterYourNames;
	public AudioSource pleaseSelectYourInputTypes;
	public AudioSource loading;
	public AudioSource music;
	/// <summary>
	/// Devices already claimed by a player. Update ignores the active device for menu input while
	/// it is in this list, so a claimed pad cannot pick the type for a later player.
	/// </summary>
	public List<InControl.InputDevice> assignedInputDevices = new List<InControl.InputDevice>();
	/// <summary>
	/// Flags that let other code request an escape or an input-box confirm on the next Update, as
	/// if Escape or Return had been pressed. Update clears each flag when it is handled.
	/// </summary>
	public bool needToEscape;
	public bool needToConfirm;
	/// <summary>
	/// Moves the two block containers so their x matches the world x of the screen's left and right
	/// edges, keeping their y and z. Update calls it every frame, so they follow resolution or
	/// camera changes.
	/// </summary>
	public void RepositionBlockContainers() {
		float offsetTowardsScreenEdge = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
		Vector3 newPosition = this.leftBlockContainer.transform.position;
		newPosition.x = offsetTowardsScreenEdge;
		this.leftBlockContainer.transform.position = newPosition;
		offsetTowardsScreenEdge = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
		Vector3 rightBlockPosition = this.rightBlockContainer.transform.position;
		rightBlockPosition.x = offsetTowardsScreenEdge;
		this.rightBlockContainer.transform.position = rightBlockPosition;
	}
	/// <summary>
	/// Sets up the scene and enters the player-count step. A NewGameInfo object left over from a
	/// previous run is destroyed first, because InitStep_LoadDungeon creates a fresh one and marks
	/// it to survive loading.
	/// </summary>
	public virtual void Start() {
		if (GameObject.FindWithTag("KEYBOARD_COOP")) {
			this.title.text = "Tallowmere Keyboard Co-op Setup";
		}
		GameObject newGameInfo = GameObject.Find("/NewGameInfo");
		if (newGameInfo) {
			DestroyObject(newGameInfo);
		}
		AudioListener.volume = 1;
		// Clones the wall tile template in a row. Clone n sits 3n world units to the right of the
		// template: the first at +3, the second at +6, and so on. The loop stops once a clone's
		// screen x reaches twice the screen width, so the row covers well past the right edge.
		bool generate = true;
		int counter = 0;
		while (generate) {
			GameObject newLeftWallTile = (GameObject)Instantiate(leftWallTileContainer, leftWallTileContainer.transform.position, Quaternion.identity);
			counter++;
			newLeftWallTile.transform.parent = this.leftWallTileContainer.transform.parent;
			Vector3 tilePosition = newLeftWallTile.transform.position;
			tilePosition.x = newLeftWallTile.transform.position.x + (counter * 3);
			newLeftWallTile.transform.position = tilePosition;
			if (Camera.main.WorldToScreenPoint(newLeftWallTile.transform.position).x >= (Screen.width * 2)) {
				generate = false;
			}
		}
		// Volume prefs are levels 0 to 10 and default to 10 when missing. Multiplying by 0.1 maps
		// them onto AudioSource's 0 to 1 range, so a level of 7 gives 0.7.
		int sfxLevel = (!PlayerPrefs.HasKey("SfxVolumeLevel")) ? 10 : PlayerPrefs.GetInt("SfxVolumeLevel");
		int musicLevel = (!PlayerPrefs.HasKey("MusicVolumeLevel")) ? 10 : PlayerPrefs.GetInt("MusicVolumeLevel");
		this.confirmSound.volume = (sfxLevel * 0.1f);
		this.escapeSound.volume = (sfxLevel * 0.1f);
		this.keyDownSound.volume = (sfxLevel * 0.1f);
		this.AddPossibleJoystickKeycodes();
		this.columnsContainer.SetActive(false);
		this.mainMenu.SetActive(true);
		this.InitStep_HowManyPlayers();
		this.music.volume = (musicLevel * 0.1f);
		// Music starts after a delay equal to the length of the letsPlay clip, through PlayMusic.
		Invoke("PlayMusic", this.letsPlay.clip.length);
	}
	public virtual void PlayMusic() {
		this.music.Play();
	}
	public virtual void AddPossibleJoystickKeycodes() {
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick1Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick2Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick3Button19);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button0);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button1);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button2);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button3);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button4);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button5);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button6);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button7);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button8);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button9);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button10);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button11);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button12);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button13);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button14);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button15);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button16);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button17);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button18);
		this.possibleJoystickKeycodes.Add(KeyCode.Joystick4Button19);
	}
	/// <summary>
	/// Counts the players whose input type is not Keyboard. For types [Xbox, Keyboard, PlayStation]
	/// it returns 2.
	/// </summary>
	public virtual int GetCurrentJoystickNumber() {
		int result = 0;
		foreach (LocalCoopSetupInputType type in this.playerInputTypes) {
			if (type != LocalCoopSetupInputType.Keyboard) {
				result++;
			}
		}
		return result;
	}
	/// <summary>
	/// Decides what comes after the newest player's input is set. A keyboard player, or a group
	/// whose buttonsFinal is as long as its buttons list, is finished. A finished group first saves
	/// its mapping if it is complete, then either moves to loading or asks the next player for a
	/// type. The test for loading is whether there are as many keycode groups as names. Any other
	/// group goes on to the next button prompt.
	/// </summary>
	public virtual void FinishSettingUpCurrentPlayerInput(LocalCoopSetupJoystickKeycodes currentKeycodeGroup) {
		LocalCoopSetupInputType currentInputType = this.playerInputTypes[this.playerInputTypes.Count - 1];
		bool doneWithThisSet = (currentKeycodeGroup.buttonsFinal.Count == currentKeycodeGroup.buttons.Count);
		if ((currentInputType == LocalCoopSetupInputType.Keyboard) || doneWithThisSet) {
			if (doneWithThisSet) {
				this.SaveJoystickButtons();
			}
			if (this.playerJoystickKeycodes.Count == this.playerNames.Count) {
				this.InitStep_LoadDungeon();
			}
			else {
				this.InitStep_PlayerChooseInputType();
			}
		}
		else {
			this.InitStep_PlayerMapButtons();
		}
	}
	public virtual void Update() {
		// Only an active device that no player has claimed drives menus here. Escape below reads
		// ActiveDevice directly, so any device can back out.
		InControl.InputDevice inputDevice = null;
		if (!this.assignedInputDevices.Contains(InControl.InputManager.ActiveDevice)) {
			inputDevice = InControl.InputManager.ActiveDevice;
		}
		if (this.onscreenKeyboard.gameObject.activeSelf && (inputDevice != null) && inputDevice.LeftTrigger && inputDevice.LeftTrigger.WasPressed) {
			this.onscreenKeyboard.ToggleCapslock();
		}
		bool needToReturnFromUpdate = false;
		// Runs before the escape/other split, so the side blocks are repositioned every frame
		// whichever branch runs.
		RepositionBlockContainers();
		if (this.needToEscape || Input.GetKeyDown(KeyCode.Escape) || ((InControl.InputManager.ActiveDevice != null) && InControl.InputManager.ActiveDevice.Action2 && InControl.InputManager.ActiveDevice.Action2.WasPressed)) {
			this.needToEscape = false;
			this.escapeSound.Play();
			switch (currentStep) {
				// Escape on the first step leaves for scene 0. The other cases undo the newest
				// entry of the current step, or fall back to the previous step when the current
				// step has nothing recorded.
				case LocalCoopSetupStep.HowManyPlayers: {
					Application.LoadLevel(0);
					break;
				}
				case LocalCoopSetupStep.PlayerEnterName: {
					// Reaching this step with names recorded means the newest name is discarded
					// and re-entered. With none recorded, the menu returns to the player count.
					if (this.playerNames.Count > 0) {
						this.playerNames.RemoveAt(this.playerNames.Count - 1);
						this.InitStep_PlayerEnterName();
					}
					else {
						this.InitStep_HowManyPlayers();
					}
					break;
				}
				case LocalCoopSetupStep.PlayerChooseInputType: {
					// Pops the newest player's type, joystick number and keycode group together to
					// keep the parallel lists aligned. The device list is guarded because keyboard
					// players add no device. When no type is recorded, the last name is discarded
					// so that player's name is entered again.
					if (this.playerInputTypes.Count > 0) {
						this.playerInputTypes.RemoveAt(this.playerInputTypes.Count - 1);
						this.joystickNumbers.RemoveAt(this.joystickNumbers.Count - 1);
						if (this.assignedInputDevices.Count > 0) {
							this.assignedInputDevices.RemoveAt(this.assignedInputDevices.Count - 1);
						}
						this.playerJoystickKeycodes.RemoveAt(this.playerJoystickKeycodes.Count - 1);
						this.InitStep_PlayerChooseInputType();
					}
					else {
						this.playerNames.RemoveAt(this.playerNames.Count - 1);
						this.InitStep_PlayerEnterName();
					}
					break;
				}
				case LocalCoopSetupStep.PlayerMapButtons: {
					bool goBackIntputType = false;
					if (this.playerJoystickKeycodes.Count > 0) {
						LocalCoopSetupJoystickKeycodes currentKeycodeGroup = this.playerJoystickKeycodes[(this.playerJoystickKeycodes.Count - 1)];
						// Undoes the last mapped button by dropping its buttonsFinal and axisNames
						// entries together, then prompts for that button again. When nothing is
						// mapped yet, the player's whole input choice is undone instead.
						if (currentKeycodeGroup.buttonsFinal.Count > 0) {
							currentKeycodeGroup.buttonsFinal.RemoveAt(currentKeycodeGroup.buttonsFinal.Count - 1);
							currentKeycodeGroup.axisNames.RemoveAt(currentKeycodeGroup.axisNames.Count - 1);
							this.InitStep_PlayerMapButtons();
						}
						else {
							goBackIntputType = true;
						}
					}
					else {
						goBackIntputType = true;
					}
					if (goBackIntputType) {
						this.playerInputTypes.RemoveAt((this.playerInputTypes.Count - 1));
						this.joystickNumbers.RemoveAt((this.joystickNumbers.Count - 1));
						this.playerJoystickKeycodes.RemoveAt(this.playerJoystickKeycodes.Count - 1);
						this.InitStep_PlayerChooseInputType();
					}
					break;
				}
				default: {
					break;
				}
			}
		}
		else {
			var joystickNumber = 0;
			bool joystickMappingExists = false;
			LocalCoopSetupJoystickKeycodes currentKeycodeGroup = null;
			// The gamepad list is rebuilt from scratch each frame. It stays blank in keyboard
			// co-op and otherwise lists Unity's joystick names or shows a warning when there are
			// none.
			this.connectedGamepads.text = string.Empty;
			if (GameObject.FindWithTag("KEYBOARD_COOP")) {
				this.connectedGamepads.text = string.Empty;
			}
			else {
				var gamepadNames = Input.GetJoystickNames();
				if (gamepadNames.Length > 0) {
					this.connectedGamepads.text += "\n\n\nGamepads detected:";
					foreach(string joyName in gamepadNames) {
						this.connectedGamepads.text += "\n" + joyName;
					}
				}
				else {
					this.connectedGamepads.text += "\n\nWarning:  No gamepads detected";
				}
			}
			// During mapping, an unclaimed pad pressing Action1, Start, Menu, Options or Pause is
			// bound to the current player's keycode group and claimed. It buzzes briefly and the
			// player's setup is finished.
			if (currentStep == LocalCoopSetupStep.PlayerMapButtons) {
				joystickMappingExists = false;
				var currentPlayer = this.playerJoystickKeycodes.Count;
				joystickNumber = this.GetCurrentJoystickNumber();
				currentKeycodeGroup = this.playerJoystickKeycodes[(currentPlayer - 1)];
				var currentButton = new ControllerSetupButton();
				// The button awaited is the one at index buttonsFinal.Count, that is the first one
				// not yet mapped.
				currentButton.displayName = currentKeycodeGroup.buttons[currentKeycodeGroup.buttonsFinal.Count].displayName;
				if (inputDevice != null) {
					if (inputDevice.Action1 && inputDevice.Action1.WasPressed || inputDevice.HasControl(InControl.InputControlType.Start) && inputDevice.GetControl(InControl.InputControlType.Start).WasPressed || inputDevice.HasControl(InControl.InputControlType.Menu) && inputDevice.GetControl(InControl.InputControlType.Menu).WasPressed || inputDevice.HasControl(InControl.InputControlType.Options) && inputDevice.GetControl(InControl.InputControlType.Options).WasPressed || inputDevice.HasControl(InControl.InputControlType.Pause) && inputDevice.GetControl(InControl.InputControlType.Pause).WasPressed) {	
						currentKeycodeGroup.inputDevice = inputDevice;
						joystickMappingExists = true;
						this.assignedInputDevices.Add(inputDevice);
						inputDevice.Vibrate(0.5f, 0.15f);
						this.confirmSound.Play();
					}
				}
			}
			if (joystickMappingExists) {
				FinishSettingUpCurrentPlayerInput(currentKeycodeGroup);
			}
			else {
				if (this.choices.Count > 0) {
					// Down moves the highlight forward and wraps. With three choices and index 2
					// highlighted, 2 + 1 = 3 equals Count, so it returns to 0. Up moves back and
					// wraps from index 0 to Count - 1.
					if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) || (inputDevice != null) && inputDevice.LeftStickDown && (inputDevice.LeftStickDown).WasPressed || (inputDevice != null) && (inputDevice.DPadDown) && (inputDevice.DPadDown).WasPressed) {
						var choiceIndex = this.choices.IndexOf(this.choice) + 1;
						if (choices.Count == choiceIndex) {
							choiceIndex = 0;
						}
						SelectChoice(this.choices[choiceIndex]);
					}
					else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || (inputDevice != null) && (inputDevice.LeftStickUp) && (inputDevice.LeftStickUp).WasPressed || (inputDevice != null) && (inputDevice.DPadUp) && (inputDevice.DPadUp).WasPressed) {
						var choiceIndex = this.choices.IndexOf(this.choice) - 1;
						if (choiceIndex < 0) {
							choiceIndex = (this.choices.Count - 1);
						}
						this.SelectChoice(this.choices[choiceIndex]);
					}
				}
				if (this.choices.Count > 0) {
					// Return, E or an unclaimed pad's Action1 confirms the highlighted choice.
					// Only the player-count and input-type steps act on it.
					if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || ((inputDevice != null) && (inputDevice.Action1) && (inputDevice.Action1.WasPressed))) {
						this.confirmSound.Play();
						switch (currentStep) {
							case LocalCoopSetupStep.HowManyPlayers: {
								var numberChoice = this.choice.text;
								// Only "Two", "Three" and "Four" are offered in this step, so one
								// of these branches sets players.
								if (numberChoice == "Two") {
									this.players = 2;
								}
								else if (numberChoice == "Three") {
									this.players = 3;
								}
								else if (numberChoice == "Four") {
									this.players = 4;
								}
								this.InitStep_PlayerEnterName();
								break;
							}
							case LocalCoopSetupStep.PlayerChooseInputType: {
								var newKeycodeGroup = new LocalCoopSetupJoystickKeycodes();
								// Each confirmed type appends a new keycode group and a joystick
								// number of 0, then hands the group to
								// FinishSettingUpCurrentPlayerInput. For a pad type, the pad whose
								// Action1 confirmed becomes that player's device and is claimed.
								joystickNumber = 1;
								foreach (int joyNum in this.joystickNumbers) {
									if (joyNum > 0) {
										joystickNumber = joyNum + 1;
									}
								}
								if ((this.choice.text == "PlayStation Gamepad") && (inputDevice != null) && (inputDevice.Action1) && (inputDevice.Action1.WasPressed)) {
									this.playerInputTypes.Add(LocalCoopSetupInputType.PlayStation);
									newKeycodeGroup.inputDevice = inputDevice;
									this.assignedInputDevices.Add(inputDevice);
									this.confirmSound.Play();
								}
								else if ((this.choice.text == "Xbox Gamepad" || this.choice.text == "Xbox Gamepad with TattieBogle driver") && (inputDevice != null) && (inputDevice.Action1) && (inputDevice.Action1.WasPressed)) {
									this.playerInputTypes.Add(LocalCoopSetupInputType.Xbox);
									newKeycodeGroup.inputDevice = inputDevice;
									this.assignedInputDevices.Add(inputDevice);
									this.confirmSound.Play();
								}
								else if (this.choice.text == "Keyboard & Mouse" || this.choice.text == "Keyboard") {
									this.playerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
									this.confirmSound.Play();
								}
								else break; // a pad type needs the pad's own Action1
								joystickNumber = 0;
								joystickNumbers.Add(joystickNumber);
								newKeycodeGroup.Setup(LocalCoopSetupInputType.Keyboard);
								this.playerJoystickKeycodes.Add(newKeycodeGroup);
								FinishSettingUpCurrentPlayerInput(newKeycodeGroup);
								break;
							}
							default:
								break;
						}
						// Set on any confirm press in a step with choices, so the rest of this
						// frame skips name-box handling. The Return that advanced to name entry
						// would otherwise also submit the prefilled name straight away.
						needToReturnFromUpdate = true;
					}
				}
				if (this.choices.Count > 0) {
					// Moves the glow to 18 pixels below the vertical centre of the highlighted
					// choice's screen rect. The glow is shown only while choices exist, and
					// SetActive is called only when the state changes.
					var yPos = this.choice.GetScreenRect().center.y - 18;
					var newpixelinset = this.choiceGlow.pixelInset;
					newpixelinset.y = yPos;
					this.choiceGlow.pixelInset = newpixelinset;
					if (this.choiceGlow.gameObject.activeSelf == false) {
						this.choiceGlow.gameObject.SetActive(true);
					}
				}
				else {
					if (this.choiceGlow.gameObject.activeSelf == true) {
						this.choiceGlow.gameObject.SetActive(false);
					}
				}
				if (needToReturnFromUpdate) {
					return;
				}
				if (this.inputBox.activeSelf) {
					// New keys are accepted only while the name is under 18 characters. The length
					// is checked once before the key loop.
					if (inputBoxInput.text.Length < 18) {
						foreach (KeyCode theKey in this.inputKeyCodes) {
							if (Input.GetKeyDown(theKey)) {
								// Number-row keys map to their digit explicitly, because the enum
								// names of these keys are not the characters themselves. Other
								// keys append their KeyCode name, upper-cased while either Shift
								// is held and lower-cased otherwise.
								if (theKey == KeyCode.Alpha0) {
									inputBoxInput.text += "0";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha1) {
									inputBoxInput.text += "1";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha2) {
									inputBoxInput.text += "2";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha3) {
									inputBoxInput.text += "3";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha4) {
									inputBoxInput.text += "4";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha5) {
									inputBoxInput.text += "5";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha6) {
									inputBoxInput.text += "6";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha7) {
									inputBoxInput.text += "7";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha8) {
									inputBoxInput.text += "8";
									this.keyDownSound.Play();
								}
								else if (theKey == KeyCode.Alpha9) {
									inputBoxInput.text += "9";
									this.keyDownSound.Play();
								}
								else if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift)) {
									inputBoxInput.text += theKey.ToString().ToUpper();
									this.keyDownSound.Play();
								}
								else {
									inputBoxInput.text += theKey.ToString().ToLower();
									this.keyDownSound.Play();
								}
							}
						}
					}
					if (Input.GetKeyDown(KeyCode.Space)) {
						// A space is added only when the name is empty or does not already end in
						// a space, so runs of spaces cannot build up.
						if ((inputBoxInput.text.Length == 0) || (inputBoxInput.text.Substring(inputBoxInput.text.Length - 1, 1) != " ")) {
							inputBoxInput.text += " ";
							this.keyDownSound.Play();
						}
					}
					// Backspace or an unclaimed pad's Action3 removes the last character. The
					// length check avoids calling Substring on an empty string.
					if (Input.GetKeyDown(KeyCode.Backspace) || (inputDevice != null && inputDevice.Action3 && inputDevice.Action3.WasPressed)) {
						if (inputBoxInput.text.Length > 0) {
							inputBoxInput.text = inputBoxInput.text.Substring(0, inputBoxInput.text.Length - 1);
							this.keyDownSound.Play();
						}
					}
					// Submitting needs Return, the pad's Start button, or needToConfirm. An empty
					// box goes to ShakeWithError and stays on the step.
					if (Input.GetKeyDown(KeyCode.Return) || (inputDevice != null && (inputDevice.HasControl(InControl.InputControlType.Start) && (inputDevice.GetControl(InControl.InputControlType.Start)).WasPressed) || this.needToConfirm == true)) {
						this.needToConfirm = false;
						if (inputBoxInput.text.Length == 0) {
							ShakeWithError();
						}
						else {
							switch (currentStep)
							{
								case LocalCoopSetupStep.PlayerEnterName: {
									this.confirmSound.Play();
									// The name is trimmed before storing. Name entry repeats until
									// there are as many names as players, then the input-type step
									// starts.
									this.playerNames.Add(inputBoxInput.text.Trim());
									if (this.playerNames.Count < this.players) {
										this.InitStep_PlayerEnterName();
									}
									else {
										this.InitStep_PlayerChooseInputType();
									}
									break;
								}
								default: {
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Stops vibration on every claimed device.
	/// </summary>
	public virtual void CancelVibrations() {
		foreach (InControl.InputDevice inputDevice in this.assignedInputDevices) {
			inputDevice.Vibrate(0);
		}
	}
	public virtual void ShakeWithError() {
	}
	/// <summary>
	/// Only sets the highlight and plays the key sound. The glow follows it in the next Update.
	/// </summary>
	public virtual void SelectChoice(GUIText newChoice) {
		this.choice = newChoice;
		keyDownSound.Play();
	}
	/// <summary>
	/// Writes the text to the choice and to its child object named "TextShadow", which must have a
	/// GUIText, and then shows the choice.
	/// </summary>
	public virtual void SetChoiceText(GUIText choice, string newString) {
		choice.text = newString;
		var shadowCopy = (GUIText)choice.transform.Find("TextShadow").GetComponent(typeof(GUIText));
		shadowCopy.text = newString;
		choice.gameObject.SetActive(true);
	}
	/// <summary>
	/// Empties choices and hides all four choice objects, so a step shows only the options it adds
	/// again.
	/// </summary>
	public virtual void ClearChoices() {
		choices.Clear();
		choice0.gameObject.SetActive(false);
		choice1.gameObject.SetActive(false);
		choice2.gameObject.SetActive(false);
		choice3.gameObject.SetActive(false);
	}
	/// <summary>
	/// Clears and shows the name box. Outside keyboard co-op it also shows the on-screen keyboard,
	/// lets any device drive it, and raises the directive and input box. ResetGameObjects puts them
	/// back at their default heights.
	/// </summary>
	public virtual void EnableInputBox() {
		inputBoxInput.text = string.Empty;
		inputBox.SetActive(true);
		if (!GameObject.FindWithTag("KEYBOARD_COOP")) {
			onscreenKeyboard.useAnyInputDevice = true;
			Vector3 directivePos = directive.transform.localPosition;
			directivePos.y = 1.3f;
			directive.transform.localPosition = directivePos;
			Vector3 inputBoxPos = inputBox.transform.localPosition;
			inputBoxPos.y = 1.24f;
			inputBox.transform.localPosition = inputBoxPos;
			onscreenKeyboard.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Returns the shared widgets to a neutral state: no input box, no on-screen keyboard, no
	/// choices, no button prompt, and the default heights. Each InitStep_ method calls it first, so
	/// steps never inherit widgets from the previous step.
	/// </summary>
	public virtual void ResetGameObjects() {
		inputBox.SetActive(false);
		onscreenKeyboard.gameObject.SetActive(false);
		ClearChoices();
		Vector3 directivePos = directive.transform.localPosition;
		directivePos.y = 1.156498f;
		directive.transform.localPosition = directivePos;
		Vector3 inputBoxPos = inputBox.transform.localPosition;
		inputBoxPos.y = 1.09f;
		inputBox.transform.localPosition = inputBoxPos;
		buttonToPress.gameObject.SetActive(false);
	}
	public virtual void InitStep_HowManyPlayers() {
		ResetGameObjects();
		currentStep = LocalCoopSetupStep.HowManyPlayers;
		this.directive.text = "How many players?";
		this.choices.Add(this.choice0);
		this.choices.Add(this.choice1);
		this.choices.Add(this.choice2);
		SetChoiceText(this.choice0, "Two");
		SetChoiceText(this.choice1, "Three");
		SetChoiceText(this.choice2, "Four");
		SelectChoice(this.choices[0]);
	}
	/// <summary>
	/// The player number is one more than the names entered so far. The box is prefilled with the
	/// name saved for that slot by InitStep_LoadDungeon when one exists, and with "Player N"
	/// otherwise.
	/// </summary>
	public virtual void InitStep_PlayerEnterName() {
		ResetGameObjects();
		currentStep = LocalCoopSetupStep.PlayerEnterName;
		int currentPlayerNumber = (this.playerNames.Count + 1);
		string prefString = "PreviousPlayerName" + currentPlayerNumber.ToString();
		this.directive.text = "Please enter Player " + currentPlayerNumber + "'s name:";
		EnableInputBox();
		if (PlayerPrefs.HasKey(prefString)) {
			this.inputBoxInput.text = PlayerPrefs.GetString(prefString);
		}
		else {
			this.inputBoxInput.text = "Player " + currentPlayerNumber.ToString();
		}
	}
	/// <summary>
	/// Asks the player after the last one with a type. In keyboard co-op only "Keyboard" is
	/// offered. Otherwise two pad types are offered, and "Keyboard &amp; Mouse" is added only for
	/// the last player, when playerInputTypes.Count equals players - 1. With 3 players, players 1
	/// and 2 see two options and player 3 sees three.
	/// </summary>
	public virtual void InitStep_PlayerChooseInputType() {
		ResetGameObjects();
		int currentPlayerNumber = (this.playerInputTypes.Count + 1);
		bool isMac = ((Application.platform == RuntimePlatform.OSXPlayer) || (Application.platform == RuntimePlatform.OSXEditor));
		this.directive.text = "Player " + currentPlayerNumber + " (" + this.playerNames[currentPlayerNumber - 1] + "), choose your input type:";
		currentStep = LocalCoopSetupStep.PlayerChooseInputType;
		if (GameObject.FindWithTag("KEYBOARD_COOP")) {
			this.choices.Add(this.choice0);
		}
		else {
			this.choices.Add(this.choice0);
			this.choices.Add(this.choice1);
			if (this.playerInputTypes.Count == (this.players - 1)) {
				this.choices.Add(this.choice2);
			}
		}
		if (GameObject.FindWithTag("KEYBOARD_COOP")) {
			this.SetChoiceText(this.choice0, "Keyboard");
		}
		else {
			if (this.playerInputTypes.Count == (this.players - 1)) {
				this.SetChoiceText(this.choice0, (isMac == false) ? "Xbox Gamepad" : "Xbox Gamepad");
				this.SetChoiceText(this.choice1, "PlayStation Gamepad");
				this.SetChoiceText(this.choice2, "Keyboard & Mouse");
			}
			else {
				this.SetChoiceText(this.choice0, (isMac == false) ? "Xbox Gamepad" : "Xbox Gamepad");
				this.SetChoiceText(this.choice1, "PlayStation Gamepad");
			}
		}
		this.SelectChoice(this.choices[0]);
	}
	/// <summary>
	/// Prompts the newest player for the first button in their group that is not yet mapped, shown
	/// upper-cased. It expects at least one keycode group, with fewer mapped buttons than entries
	/// in buttons.
	/// </summary>
	public virtual void InitStep_PlayerMapButtons() {
		ResetGameObjects();
		currentStep = LocalCoopSetupStep.PlayerMapButtons;
		var currentPlayer = this.playerJoystickKeycodes.Count;
		LocalCoopSetupJoystickKeycodes currentKeycodeGroup = this.playerJoystickKeycodes[(currentPlayer - 1)];
		ControllerSetupButton button = currentKeycodeGroup.buttons[currentKeycodeGroup.buttonsFinal.Count];
		directive.text = "Player " + currentPlayer + " (" + this.playerNames[currentPlayer - 1] + "), please press:";
		buttonToPress.text = button.displayName.ToUpper();
		buttonToPress.gameObject.SetActive(true);
	}
	/// <summary>
	/// Builds a GameObject named "NewGameInfo" that survives the scene change and fills its
	/// GameInfo with the mode, player count, names, input types, keycode groups and joystick
	/// numbers, in player order. The names are also saved as PreviousPlayerName1 onward for the
	/// prefill in InitStep_PlayerEnterName. Then the dungeon scene is loaded by name.
	/// </summary>
	public virtual void InitStep_LoadDungeon() {
		PlayerPrefs.Save();
		ResetGameObjects();
		this.directive.text = "Loading...";
		currentStep = LocalCoopSetupStep.LoadingDungeon;
		GameObject newGameInfoSetupGO = new GameObject();
		newGameInfoSetupGO.name = "NewGameInfo";
		DontDestroyOnLoad(newGameInfoSetupGO);
		var newGameInfo = (GameInfo)newGameInfoSetupGO.AddComponent(typeof(GameInfo));
		newGameInfo.gameMode = GameMode.LocalCoop;
		newGameInfo.totalPlayers = this.playerNames.Count;
		int playerCount = 1;
		foreach (string playerName in this.playerNames) {
			newGameInfo.playerNames.Add(playerName);
			string prefString = "PreviousPlayerName" + playerCount;
			PlayerPrefs.SetString(prefString, playerName);
			playerCount++;
		}
		PlayerPrefs.Save();
		foreach (LocalCoopSetupInputType inputType in this.playerInputTypes) {
			newGameInfo.playerInputTypes.Add(inputType);
		}
		foreach (LocalCoopSetupJoystickKeycodes playerKeycodes in this.playerJoystickKeycodes) {
			newGameInfo.playerJoystickKeycodes.Add(playerKeycodes);
		}
		foreach (int joyNum in this.joystickNumbers) {
			newGameInfo.joystickNumbers.Add(joyNum);
		}
		Application.LoadLevel("Dungeon-Day14");
	}
	/// <summary>
	/// Saves the newest player's first 16 mapped buttons to PlayerPrefs as KeyCode names, under
	/// keys "Player&lt;N&gt;_PS3Controller_&lt;button&gt;". The button order is fixed: Up, Down,
	/// Left, Right, Select, Start, Triangle, Circle, Cross, Square, L1, L2, L3, R1, R2, R3.
	/// buttonsFinal needs at least 16 entries. InitStep_LoadDungeon later calls PlayerPrefs.Save,
	/// which writes them to storage.
	/// </summary>
	public virtual void SaveJoystickButtons() {
		int currentPlayer = this.playerJoystickKeycodes.Count;
		LocalCoopSetupJoystickKeycodes currentPlayerKeycodes = this.playerJoystickKeycodes[(currentPlayer - 1)];
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Up", currentPlayerKeycodes.buttonsFinal[0].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Down", currentPlayerKeycodes.buttonsFinal[1].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Left", currentPlayerKeycodes.buttonsFinal[2].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Right", currentPlayerKeycodes.buttonsFinal[3].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Select", currentPlayerKeycodes.buttonsFinal[4].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Start", currentPlayerKeycodes.buttonsFinal[5].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Triangle", currentPlayerKeycodes.buttonsFinal[6].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Circle", currentPlayerKeycodes.buttonsFinal[7].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Cross", currentPlayerKeycodes.buttonsFinal[8].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_Square", currentPlayerKeycodes.buttonsFinal[9].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_L1", currentPlayerKeycodes.buttonsFinal[10].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_L2", currentPlayerKeycodes.buttonsFinal[11].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_L3", currentPlayerKeycodes.buttonsFinal[12].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_R1", currentPlayerKeycodes.buttonsFinal[13].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_R2", currentPlayerKeycodes.buttonsFinal[14].keyCode.ToString());
		PlayerPrefs.SetString("Player" + currentPlayer + "_PS3Controller_R3", currentPlayerKeycodes.buttonsFinal[15].keyCode.ToString());
	}
}
