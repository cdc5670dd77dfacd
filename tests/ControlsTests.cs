// Controls: the edit-controls screen, bindings saved and read back, pads.
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

public class ControlsTests
{
	/// <summary>
	/// Holds the keys for one frame and releases them for the next, so each press gives a single
	/// key-down and a single key-up.
	/// </summary>
	static void Press(params KeyCode[] keys)
	{
		Game.Frames(1, keys);
		Game.Frames(1);
	}

	static string Row(Hero hero, MimAction action)
	{
		// Reads the label of an action's row; the ResetToDefaults row is skipped so that it cannot
		// be the match.
		return hero.ui.editControls.keybindOptions.Find(o => o.mimAction == action && o.keyBind != KeyBind.ResetToDefaults).GetComponent<GUIText>().text;
	}

	[Fact]
	public void RebindJumpToK()
	{
		Hero hero = Game.Start();
		EditControls ec = hero.ui.editControls;
		ec.ShowControls(hero);
		Game.Frames(1);
		Assert.Equal("Space", Row(hero, MimAction.Jump));
		// Jump is the third row, two steps down from MoveLeft; Return opens it, and it shows PRESS
		// ANY KEY until a key arrives.
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("PRESS ANY KEY", Row(hero, MimAction.Jump));
		Press(KeyCode.K);
		Assert.Equal("K", Row(hero, MimAction.Jump));
		// Escape with no row waiting closes the screen and sets timeScale back to 1, so the new
		// jump key works in play.
		Press(KeyCode.Escape);
		Assert.False(ec.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		int jumps = hero.stats.jumps;
		Press(KeyCode.K);
		Assert.Equal(jumps + 1, hero.stats.jumps);
		// The binding is stored under a per-player PlayerPrefs key, and a new HeroInput
		// initialised for the hero reads K back from it.
		Assert.Equal("K", PlayerPrefs.GetString("Player1_Input_Jump_Key"));
		HeroInput fresh = new HeroInput();
		hero.input = fresh;
		fresh.Init(hero, false);
		Assert.Equal(KeyCode.K, fresh.jump.keyboardKeyCode);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ResetToDefaultsAndCancel()
	{
		Hero hero = Game.Start();
		EditControls ec = hero.ui.editControls;
		// The jump key is changed only in memory before the screen opens, so the reset below has
		// something to restore.
		hero.input.jump.keyboardKeyCode = KeyCode.K;
		ec.ShowControls(hero);
		Press(KeyCode.Return);
		Assert.Equal("PRESS ANY KEY", Row(hero, MimAction.MoveLeft));
		// Escape while a row waits for a key cancels the wait, keeps the screen open and restores
		// the old label.
		Press(KeyCode.Escape);
		Assert.True(ec.gameObject.activeSelf);
		Assert.Equal("A", Row(hero, MimAction.MoveLeft));
		// Up from the first row wraps to the last one, the reset row; the arrow's y is -76 - 26 ×
		// index - 14, so an index of 10 would give -350.
		Press(KeyCode.UpArrow);
		Assert.Equal(ec.keybindOptions.Count - 1, ec.keybindIndex);
		Assert.Equal(-76 - 26 * ec.keybindIndex - 14, ec.arrow.pixelInset.y);
		// Return on the reset row puts the defaults back: Space for jump, J and left-click for
		// attack.
		Press(KeyCode.Return);
		Assert.Equal(KeyCode.Space, hero.input.jump.keyboardKeyCode);
		Assert.Equal("Space", Row(hero, MimAction.Jump));
		Assert.Equal("J / Left-click", Row(hero, MimAction.Attack));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void PadPlayerRebindsWithButtons()
	{
		Hero hero = Game.Start();
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		// Marks player 1 as a PlayStation pad user, so the rows show button names and icons for
		// that layout.
		hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.PlayStation;
		Game.Frames(1);
		EditControls ec = hero.ui.editControls;
		ec.ShowControls(hero);
		Game.Frames(1);
		Assert.False(ec.devConsole2.activeSelf);
		Assert.Equal("       Cross", Row(hero, MimAction.Jump));
		// Holding the d-pad shows the helper's edge flags: key-down only on the first frame, key
		// while held, key-up on the frame after release; that one press moves the row from 0 to 1.
		pad.SetControl(InputControlType.DPadDown, 1);
		Game.Frames(1);
		Assert.True(hero.inputAxisHelper.dpadDown_getKeyDown && hero.inputAxisHelper.dpadDown_getKey);
		Game.Frames(1);
		Assert.False(hero.inputAxisHelper.dpadDown_getKeyDown);
		Assert.True(hero.inputAxisHelper.dpadDown_getKey);
		pad.SetControl(InputControlType.DPadDown, 0);
		Game.Frames(1);
		Assert.True(hero.inputAxisHelper.dpadDown_getKeyUp);
		Assert.Equal(1, ec.keybindIndex);
		// One more step down reaches Jump at index 2, and Action1 opens it to wait for a button.
		Game.PadPress(pad, InputControlType.DPadDown);
		Game.PadPress(pad, InputControlType.Action1);
		Assert.Equal("PRESS ANY BUTTON", Row(hero, MimAction.Jump));
		Game.PadPress(pad, InputControlType.RightBumper);
		// The stored string carries the player prefix and both names, while the row shows only the
		// short name after its padding, with the R1 icon material.
		Assert.Equal("P1 Right Bumper / R1", hero.input.jump.gamepadButtonString);
		Assert.Equal("       R1", Row(hero, MimAction.Jump));
		Assert.Same(hero.ui.fontManager.ps3R1Material, ec.keybindOptions[2].buttonIcon.material);
		// Action2 closes the screen; afterwards the newly bound bumper makes the hero jump.
		Game.PadPress(pad, InputControlType.Action2);
		Assert.False(ec.gameObject.activeSelf);
		int jumps = hero.stats.jumps;
		Game.PadPress(pad, InputControlType.RightBumper);
		Assert.Equal(jumps + 1, hero.stats.jumps);
		// A partial trigger value of 0.75 is reported unchanged and still counts as a key-down.
		pad.SetControl(InputControlType.RightTrigger, 0.75f);
		Game.Frames(1);
		Assert.Equal(0.75f, hero.inputAxisHelper.rightTriggerValue);
		Assert.True(hero.inputAxisHelper.rightTrigger_getKeyDown);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void DisplayNamesAndIcons()
	{
		Hero hero = Game.Start();
		FontManager f = hero.ui.fontManager;
		Assert.NotNull(f.xboxAMaterial);
		List<LocalCoopSetupInputType> types = hero.ui.gameInfo.playerInputTypes;
		// One option with both a keyboard key and a pad button; which one GetDisplayName shows
		// depends on player 1's input type.
		HeroInputOption option = new HeroInputOption { keyboardKeyCode = KeyCode.BackQuote, gamepadButtonString = "P1 Left Trigger Axis" };
		// On keyboard, BackQuote is named Tilde and a button name gives no icon.
		Assert.Equal("Tilde", option.GetDisplayName(hero));
		Assert.Null(HeroInput.GetButtonMaterialFromButtonName("P1 A / Cross", hero));
		types[0] = LocalCoopSetupInputType.PlayStation;
		Assert.Equal("L2", option.GetDisplayName(hero));
		Assert.Same(f.ps3L2Material, HeroInput.GetButtonMaterialFromButtonName("P1 L2", hero));
		Assert.Same(f.ps3CrossMaterial, HeroInput.GetButtonMaterialFromButtonName("P1 A / Cross", hero));
		types[0] = LocalCoopSetupInputType.Xbox;
		Assert.Equal("Left Trigger", option.GetDisplayName(hero));
		Assert.Same(f.xboxLTMaterial, HeroInput.GetButtonMaterialFromButtonName("P1 Left Trigger", hero));
		Assert.Same(f.xboxAMaterial, HeroInput.GetButtonMaterialFromButtonName("P1 A", hero));
		// A name without the player prefix still resolves to the Xbox A material.
		Assert.Same(f.xboxAMaterial, HeroInput.GetButtonMaterialFromButtonName("A / Cross", hero));
	}

	[Fact]
	public void PadIsPickedByJoystickName()
	{
		Hero hero = Game.Start();
		List<LocalCoopSetupInputType> types = hero.ui.gameInfo.playerInputTypes;
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		Input.SetJoystickNames(new string[] { "", "Sony PLAYSTATION(R)3 Controller" });
		// A value of -1 keeps player 1 on keyboard even though a known pad name is present; with
		// 1, the next frame picks the type that matches the name and binds the attached device.
		PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected", -1);
		Game.Frames(1);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected", 1);
		Game.Frames(1);
		Assert.Equal(LocalCoopSetupInputType.PlayStation, types[0]);
		Assert.Same(pad, hero.inputDevice);
		types[0] = LocalCoopSetupInputType.Keyboard;
		// With player 1 back on keyboard, an Xbox name picks Xbox; detaching the device returns
		// player 1 to keyboard, and the names are cleared at the end for later tests.
		Input.SetJoystickNames(new string[] { "Controller (XBOX 360 For Windows)" });
		Game.Frames(1);
		Assert.Equal(LocalCoopSetupInputType.Xbox, types[0]);
		InputManager.DetachDevice(pad);
		Game.Frames(1);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		Input.SetJoystickNames(null);
	}

	[Fact]
	public void ReassignAPlayersDevice()
	{
		Hero hero = Game.Start();
		InputDeviceReassigner r = hero.ui.inputDeviceReassigner;
		List<LocalCoopSetupInputType> types = hero.ui.gameInfo.playerInputTypes;
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		PlayerPrefs.SetInt("AutomaticallySelectControllerIfDetected", -1);
		r.hero = hero;
		// Opens the reassigner by hand with time stopped.
		r.gameObject.SetActive(true);
		Time.timeScale = 0;
		// Escape closes it without a choice, so player 1 stays on keyboard.
		Press(KeyCode.Escape);
		Assert.False(r.gameObject.activeSelf);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		r.gameObject.SetActive(true);
		// Action3 gives player 1 to this pad as Xbox and sets time running again; Space afterwards
		// gives it back to the keyboard.
		Game.PadPress(pad, InputControlType.Action3);
		Assert.False(r.gameObject.activeSelf);
		Assert.Equal(LocalCoopSetupInputType.Xbox, types[0]);
		Assert.Same(pad, hero.inputDevice);
		Assert.Equal(1f, Time.timeScale);
		r.gameObject.SetActive(true);
		Press(KeyCode.Space);
		Assert.Equal(LocalCoopSetupInputType.Keyboard, types[0]);
		Assert.Empty(Game.Errors);
	}
}
