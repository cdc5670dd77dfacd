/*
 * Lets a game controller type a name into localCoopSetup's input box by moving a highlight across
 * keys linked through keyAbove, keyBelow, keyLeft and keyRight. Each frame, Update reads the
 * chosen device, or InControl's active device when useAnyInputDevice is set. A stick or d-pad
 * press moves the highlight, and Action1 acts on the highlighted key according to its GameObject
 * name. Awake copies the inspector colours into static fields that ActivateKey reads. Cancel and
 * Done hand control back by setting flags on localCoopSetup.
 */
using Boo.Lang.Runtime;
using InControl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class OnscreenKeyboard : MonoBehaviour
{
	public LocalCoopSetup localCoopSetup;

	public List<OnscreenKeyboardKey> keys;

	public OnscreenKeyboardKey currentKey;

	public InControl.InputDevice currentInputDevice;

	public Color inactiveKeyColor;

	public Color activeKeyColor;

	/// <summary>
	/// These are static, so every keyboard uses the colours from whichever one ran Awake last.
	/// </summary>
	[NonSerialized]
	public static Color InactiveKeyColor;

	[NonSerialized]
	public static Color ActiveKeyColor;

	public bool useAnyInputDevice;

	public bool capslockIsPressed;

	public OnscreenKeyboard()
	{
	}

	public virtual void Awake()
	{
		InactiveKeyColor = inactiveKeyColor;
		ActiveKeyColor = activeKeyColor;
	}

	public virtual void Start()
	{
		// currentKey must be set in the inspector; ActivateKey colours it inactive and then active
		// again, so the same key ends up highlighted.
		ActivateKey(currentKey);
	}

	public virtual void Update()
	{
		if (useAnyInputDevice)
		{
			currentInputDevice = InControl.InputManager.ActiveDevice;
		}
		if (currentInputDevice != null)
		{
			// A threshold of 0.5 means a stick pushed halfway counts as a press; it is set every
			// frame because the device can change.
			if (!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickUp, null))
			{
				currentInputDevice.LeftStickUp.StateThreshold = 0.5f;
			}
			if (!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickDown, null))
			{
				currentInputDevice.LeftStickDown.StateThreshold = 0.5f;
			}
			if (!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickLeft, null))
			{
				currentInputDevice.LeftStickLeft.StateThreshold = 0.5f;
			}
			if (!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickRight, null))
			{
				currentInputDevice.LeftStickRight.StateThreshold = 0.5f;
			}
			OnscreenKeyboardKey nextKey = null;
			// Only one direction is taken per frame, in the order up, down, left, right, and
			// WasPressed fires only once per push, so holding the stick moves one key.
			if ((!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickUp, null) && currentInputDevice.LeftStickUp.WasPressed) || (!RuntimeServices.EqualityOperator(currentInputDevice.DPadUp, null) && currentInputDevice.DPadUp.WasPressed))
			{
				nextKey = currentKey.keyAbove;
			}
			else if ((!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickDown, null) && currentInputDevice.LeftStickDown.WasPressed) || (!RuntimeServices.EqualityOperator(currentInputDevice.DPadDown, null) && currentInputDevice.DPadDown.WasPressed))
			{
				nextKey = currentKey.keyBelow;
			}
			else if ((!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickLeft, null) && currentInputDevice.LeftStickLeft.WasPressed) || (!RuntimeServices.EqualityOperator(currentInputDevice.DPadLeft, null) && currentInputDevice.DPadLeft.WasPressed))
			{
				nextKey = currentKey.keyLeft;
			}
			else if ((!RuntimeServices.EqualityOperator(currentInputDevice.LeftStickRight, null) && currentInputDevice.LeftStickRight.WasPressed) || (!RuntimeServices.EqualityOperator(currentInputDevice.DPadRight, null) && currentInputDevice.DPadRight.WasPressed))
			{
				nextKey = currentKey.keyRight;
			}
			// A missing neighbour leaves the highlight in place, and Action1 is not checked in a
			// frame where the highlight moved.
			if (nextKey)
			{
				ActivateKey(nextKey);
			}
			else if (!RuntimeServices.EqualityOperator(currentInputDevice.Action1, null) && currentInputDevice.Action1.WasPressed)
			{
				string keyName = currentKey.gameObject.name;
				// Special keys are matched by exact object name; every other key appends its
				// label.
				if (keyName == "KeyboardKey Space")
				{
					// The text is capped at 18 characters: text of length 17 accepts one more
					// character, and text of length 18 ignores the press.
					if (localCoopSetup.inputBoxInput.text.Length < 18)
						localCoopSetup.inputBoxInput.text = localCoopSetup.inputBoxInput.text + " ";
				}
				else if (keyName == "KeyboardKey Capslock")
				{
					ToggleCapslock();
				}
				else if (keyName == "KeyboardKey Backspace")
				{
					if (localCoopSetup.inputBoxInput.text.Length > 0)
					{
						localCoopSetup.inputBoxInput.text = localCoopSetup.inputBoxInput.text.Substring(0, localCoopSetup.inputBoxInput.text.Length - 1);
					}
				}
				else if (keyName == "KeyboardKey Cancel")
				{
					// localCoopSetup reads these flags to leave or confirm the name entry.
					localCoopSetup.needToEscape = true;
				}
				else if (keyName == "KeyboardKey Done")
				{
					localCoopSetup.needToConfirm = true;
				}
				else if (localCoopSetup.inputBoxInput.text.Length < 18)
				{
					localCoopSetup.inputBoxInput.text = localCoopSetup.inputBoxInput.text + currentKey.text.text;
				}
				// The confirm sound plays on every Action1 press, even when the text is full and
				// nothing changes.
				localCoopSetup.confirmSound.Play();
			}
		}
	}

	public virtual void ToggleCapslock()
	{
		capslockIsPressed = !capslockIsPressed;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(keys);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			OnscreenKeyboardKey key = ((current is OnscreenKeyboardKey) ? (((OnscreenKeyboardKey)current)) : ((OnscreenKeyboardKey)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(OnscreenKeyboardKey))));
			// Only single-character labels change case, so multi-character labels keep their text.
			if (key.text.text.Length == 1)
			{
				key.text.text = (capslockIsPressed ? key.text.text.ToUpper() : key.text.text.ToLower());
				UnityRuntimeServices.Update(enumerator, key);
			}
		}
	}

	public virtual void ActivateKey(OnscreenKeyboardKey keyToActivate)
	{
		((Image)currentKey.GetComponent(typeof(Image))).color = InactiveKeyColor;
		currentKey = keyToActivate;
		((Image)currentKey.GetComponent(typeof(Image))).color = ActiveKeyColor;
		localCoopSetup.keyDownSound.Play();
	}
}
