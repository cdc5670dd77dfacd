using UnityEngine;
using System.Collections.Generic;

// One player's gamepad: the 16 buttons to map (in the order SaveJoystickButtons writes them), the
// key codes mapped so far, and the InControl device the player pressed Action1 (or Start) on.
[System.Serializable]
public class LocalCoopSetupJoystickKeycodes {
	public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();
	public List<ControllerSetupButton> buttonsFinal = new List<ControllerSetupButton>();
	public List<string> axisNames = new List<string>();
	public InControl.InputDevice inputDevice;
	
	// Fills buttons with the 16 pad buttons and buttonsFinal with their usual joystick buttons
	// (InControl reads the pad itself, so nothing is left to map by hand).
	public virtual void Setup(LocalCoopSetupInputType inputType) {
		// names and joystickButtons must both hold 16 entries. The loop walks names, so a longer
		// names array throws.
		string[] names;
		if (inputType == LocalCoopSetupInputType.Xbox) {
			names = new string[] { "D-Pad Up", "D-Pad Down", "D-Pad Left", "D-Pad Right", "Back", "Start", "Y", "B", "A", "X", "Left Bumper", "Left Trigger", "Left Stick Button", "Right Bumper", "Right Trigger", "Right Stick Button" };
		}
		else {
			names = new string[] { "Up", "Down", "Left", "Right", "Select", "Start", "Triangle", "Circle", "Cross", "Square", "L1", "L2", "L3", "R1", "R2", "R3" };
		}
		// PS3 pad button numbers: Up 4, Down 6, Left 7, Right 5, Select 0, Start 3, Triangle 12,
		// Circle 13, Cross 14, Square 15, L1 10, L2 8, L3 1, R1 11, R2 9, R3 2.
		int[] joystickButtons = new int[] { 4, 6, 7, 5, 0, 3, 12, 13, 14, 15, 10, 8, 1, 11, 9, 2 };
		// New lists rather than Clear, so every call leaves exactly 16 entries and any earlier
		// references keep the old lists.
		buttons = new List<ControllerSetupButton>();
		buttonsFinal = new List<ControllerSetupButton>();
		axisNames = new List<string>();
		for (int i = 0; i < names.Length; i++) {
			ControllerSetupButton button = new ControllerSetupButton();
			button.displayName = names[i];
			// JoystickButton0 to JoystickButton19 are consecutive KeyCode values, so adding 0 to
			// 15 stays among them.
			button.keyCode = KeyCode.JoystickButton0 + joystickButtons[i];
			buttons.Add(button);
			ControllerSetupButton mapped = new ControllerSetupButton();
			mapped.displayName = names[i];
			mapped.keyCode = button.keyCode;
			buttonsFinal.Add(mapped);
			// axisNames stays index-parallel with both button lists, with one empty entry per
			// button.
			axisNames.Add(string.Empty);
		}
	}
}
