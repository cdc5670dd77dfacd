/*
 * Each frame, this copies one InControl device's left-stick directions, d-pad directions and
 * triggers into public bool flags for pressed this frame, held, and released this frame, and it
 * also copies the analog trigger values. When the game info lists exactly one hero, Update first
 * takes InControl's active device as the hero's device. If the
 * "AutomaticallySelectControllerIfDetected" preference is 1, it also switches player one's input
 * type between keyboard and a gamepad type. It then sets the stick thresholds and passes the
 * device, or InControl's null device when there is none, to UpdateFlags, which fills each flag
 * group through Read.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class HeroInputAxisHelper : MonoBehaviour {
	public Hero hero;
	
	/// <summary>
	/// Every group of ten flags follows the same control order: stick up, down, left and right,
	/// d-pad up, down, left and right, right trigger, then left trigger. These flags are true only
	/// on the frame the control entered its pressed state.
	/// </summary>
	public bool thumbstickUp_getKeyDown = false;
	public bool thumbstickDown_getKeyDown = false;
	public bool thumbstickLeft_getKeyDown = false;
	public bool thumbstickRight_getKeyDown = false;
	public bool dpadUp_getKeyDown = false;
	public bool dpadDown_getKeyDown = false;
	public bool dpadLeft_getKeyDown = false;
	public bool dpadRight_getKeyDown = false;
	public bool rightTrigger_getKeyDown = false;
	public bool leftTrigger_getKeyDown = false;
	
	/// <summary>
	/// True on every frame that the control is in its pressed state.
	/// </summary>
	public bool thumbstickUp_getKey = false;
	public bool thumbstickDown_getKey = false;
	public bool thumbstickLeft_getKey = false;
	public bool thumbstickRight_getKey = false;
	public bool dpadUp_getKey = false;
	public bool dpadDown_getKey = false;
	public bool dpadLeft_getKey = false;
	public bool dpadRight_getKey = false;
	public bool rightTrigger_getKey = false;
	public bool leftTrigger_getKey = false;
	
	/// <summary>
	/// True only on the frame the control left its pressed state.
	/// </summary>
	public bool thumbstickUp_getKeyUp = false;
	public bool thumbstickDown_getKeyUp = false;
	public bool thumbstickLeft_getKeyUp = false;
	public bool thumbstickRight_getKeyUp = false;
	public bool dpadUp_getKeyUp = false;
	public bool dpadDown_getKeyUp = false;
	public bool dpadLeft_getKeyUp = false;
	public bool dpadRight_getKeyUp = false;
	public bool rightTrigger_getKeyUp = false;
	public bool leftTrigger_getKeyUp = false;
	
	/// <summary>
	/// Analog trigger readings copied unchanged from the device, unlike the thresholded bool flags.
	/// </summary>
	public float rightTriggerValue = 0f;
	public float leftTriggerValue = 0f;
	
	public bool mac = false;
	
	public virtual void Update () {
		// Automatic device selection runs only with one hero; otherwise the device already stored
		// in hero.inputDevice is used unchanged.
		if(hero.ui && hero.ui.gameInfo && hero.ui.gameInfo.heroes.Count == 1){
			hero.inputDevice = InControl.InputManager.ActiveDevice;
			if(hero.inputDevice != null){
                // A device with an Action1 control counts as a gamepad. Only a player currently
                // set to keyboard is switched, so an already chosen Xbox or PlayStation type is
                // kept.
                if (hero.inputDevice.HasControl(InControl.InputControlType.Action1))
                {
					if(hero.ui.gameInfo.playerInputTypes[0] == LocalCoopSetupInputType.Keyboard && PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected") == 1){
						bool playStationDetected = false;
						// Any joystick name containing "playstation", case-insensitively, selects
						// PlayStation, and otherwise Xbox is chosen. Empty names are skipped.
						string[] names = Input.GetJoystickNames();
						foreach(string name in names){
							if(name.Length > 0){
								if(name.ToLower().Contains("playstation")){
									playStationDetected = true;
									break;
								}
							}
						}
						if(playStationDetected){
							hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.PlayStation;
						}
						else{
							hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Xbox;
						}
					}
				}
                else
                {
					// With no Action1 control, player one falls back to keyboard, again only when
					// the preference is 1.
					if(hero.ui.gameInfo.playerInputTypes[0] != LocalCoopSetupInputType.Keyboard && PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected") == 1){
						hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Keyboard;
					}
					
				}
			}
			else{
				Debug.Log("No active device");
				if(hero.ui.gameInfo.playerInputTypes[0] != LocalCoopSetupInputType.Keyboard && PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected") == 1){
					Debug.Log("Setting to keyboard");
					hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Keyboard;
				}
			}
		}
		// A stick direction counts as pressed only past half deflection. For example, 0.4 up
		// leaves the up flags false, while 0.6 sets them. The threshold is set on every frame
		// because the device may have just changed above.
		if(hero.inputDevice != null){
            if (hero.inputDevice.LeftStickUp != null)
            {
				hero.inputDevice.LeftStickUp.StateThreshold = 0.5f;
			}
            if (hero.inputDevice.LeftStickDown != null)
            {
				hero.inputDevice.LeftStickDown.StateThreshold = 0.5f;
			}
			if(hero.inputDevice.LeftStickLeft != null){
				hero.inputDevice.LeftStickLeft.StateThreshold = 0.5f;
			}
			if(hero.inputDevice.LeftStickRight != null){
				hero.inputDevice.LeftStickRight.StateThreshold = 0.5f;
			}
		}
		// Falling back to InputDevice.Null lets UpdateFlags read controls without null checks.
		UpdateFlags(hero.inputDevice ?? InControl.InputDevice.Null);
	}
	
	// The flags from the device, each frame: pressed this frame, held, released this frame.
	public virtual void UpdateFlags(InControl.InputDevice d){
		Read(d.LeftStickUp, ref thumbstickUp_getKeyDown, ref thumbstickUp_getKey, ref thumbstickUp_getKeyUp);
		Read(d.LeftStickDown, ref thumbstickDown_getKeyDown, ref thumbstickDown_getKey, ref thumbstickDown_getKeyUp);
		Read(d.LeftStickLeft, ref thumbstickLeft_getKeyDown, ref thumbstickLeft_getKey, ref thumbstickLeft_getKeyUp);
		Read(d.LeftStickRight, ref thumbstickRight_getKeyDown, ref thumbstickRight_getKey, ref thumbstickRight_getKeyUp);
		Read(d.DPadUp, ref dpadUp_getKeyDown, ref dpadUp_getKey, ref dpadUp_getKeyUp);
		Read(d.DPadDown, ref dpadDown_getKeyDown, ref dpadDown_getKey, ref dpadDown_getKeyUp);
		Read(d.DPadLeft, ref dpadLeft_getKeyDown, ref dpadLeft_getKey, ref dpadLeft_getKeyUp);
		Read(d.DPadRight, ref dpadRight_getKeyDown, ref dpadRight_getKey, ref dpadRight_getKeyUp);
		Read(d.RightTrigger, ref rightTrigger_getKeyDown, ref rightTrigger_getKey, ref rightTrigger_getKeyUp);
		Read(d.LeftTrigger, ref leftTrigger_getKeyDown, ref leftTrigger_getKey, ref leftTrigger_getKeyUp);
		rightTriggerValue = d.RightTrigger.Value;
		leftTriggerValue = d.LeftTrigger.Value;
	}
	
	/// <summary>
	/// Writes one control's three states through ref, so a single call fills all three fields of a
	/// flag group.
	/// </summary>
	static void Read(InControl.InputControl control, ref bool down, ref bool held, ref bool up){
		down = control.WasPressed;
		held = control.IsPressed;
		up = control.WasReleased;
	}
}
