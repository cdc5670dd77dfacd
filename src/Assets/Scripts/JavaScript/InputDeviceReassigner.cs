/*
 * A pop-up that reassigns a hero's input device and closes itself on the first key or button
 * press. Escape cancels, Space switches the hero to keyboard, and any gamepad button binds that
 * gamepad. Each branch resets the frame's input and sets the time scale back to 1 before
 * deactivating.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using Boo.Lang.Runtime;

[Serializable]
public class InputDeviceReassigner : MonoBehaviour
{
	public Hero hero;

	public Text text;

	public virtual void Update()
	{
		int heroIndex = hero.ui.gameInfo.heroes.IndexOf(hero);
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			hero.ui.gameInfo.ResetInputForThisFrame();
			TimeScaleHelper.SetTimeScale(1);
			gameObject.SetActive(false);
		}
		else if (Input.GetKeyDown(KeyCode.Space))
		{
			// Clearing the device together with setting the slot to Keyboard marks this hero as
			// keyboard-controlled.
			hero.inputDevice = null;
			hero.ui.gameInfo.playerInputTypes[heroIndex] = LocalCoopSetupInputType.Keyboard;
			hero.ui.gameInfo.ResetInputForThisFrame();
			TimeScaleHelper.SetTimeScale(1);
			gameObject.SetActive(false);
		}
		else if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.AnyButton.WasPressed)
		{
			hero.inputDevice = InputManager.ActiveDevice;
			// Only a Keyboard slot becomes Xbox; a slot already set to another gamepad type keeps
			// it.
			if (hero.ui.gameInfo.playerInputTypes[heroIndex] == LocalCoopSetupInputType.Keyboard)
			{
				hero.ui.gameInfo.playerInputTypes[heroIndex] = LocalCoopSetupInputType.Xbox;
			}
			hero.ui.gameInfo.ResetInputForThisFrame();
			if (hero.inputDevice.LeftStickUp != null)
			{
				// A 0.5 threshold means the stick must be pushed halfway before that direction
				// registers as pressed.
				hero.inputDevice.LeftStickUp.StateThreshold = 0.5f;
			}
			if (hero.inputDevice.LeftStickDown != null)
			{
				hero.inputDevice.LeftStickDown.StateThreshold = 0.5f;
			}
			if (hero.inputDevice.LeftStickLeft != null)
			{
				hero.inputDevice.LeftStickLeft.StateThreshold = 0.5f;
			}
			if (hero.inputDevice.LeftStickRight != null)
			{
				hero.inputDevice.LeftStickRight.StateThreshold = 0.5f;
			}
			TimeScaleHelper.SetTimeScale(1);
			gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
