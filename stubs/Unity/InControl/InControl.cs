// Stand-in for InControl (input library): devices, their controls and the input manager. No pad is
// read here: the host attaches devices and sets their controls' values; InputManager.Update, once
// a frame, makes the values set since the last frame current, so each control knows its value now
// and last frame (and so whether it was just pressed or released).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	public enum InputControlType
	{
		None = 0,

		LeftStickUp,
		LeftStickDown,
		LeftStickLeft,
		LeftStickRight,
		LeftStickButton,

		RightStickUp,
		RightStickDown,
		RightStickLeft,
		RightStickRight,
		RightStickButton,

		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,

		LeftTrigger,
		RightTrigger,

		LeftBumper,
		RightBumper,

		Action1,
		Action2,
		Action3,
		Action4,

		Back,
		Start,
		Select,
		System,
		Options,
		Pause,
		Menu,
		Share,
		Home,
		View,
		Power,
		TouchPadButton,

		LeftStickX,
		LeftStickY,
		RightStickX,
		RightStickY,
		DPadX,
		DPadY
	}

	// One button or axis direction of a device. Value is 0..1 (how far it is pressed); it counts as
	// pressed above StateThreshold.
	public class InputControl
	{
		// What a device returns for a control it does not have: never pressed, and it ignores values.
		public static readonly InputControl Null = new InputControl("None", InputControlType.None);

		readonly string handle;
		readonly InputControlType target;
		float value;
		float lastValue;
		float nextValue;
		ulong changeTick;

		public float StateThreshold;

		public InputControl(string handle, InputControlType target)
		{
			this.handle = handle;
			this.target = target;
		}

		public string Handle
		{
			get { return handle; }
		}

		public InputControlType Target
		{
			get { return target; }
		}

		public bool IsNull
		{
			get { return ReferenceEquals(this, Null); }
		}

		// This frame's value and last frame's.
		public float Value
		{
			get { return value; }
		}

		public float LastValue
		{
			get { return lastValue; }
		}

		public bool State
		{
			get { return Math.Abs(value) > StateThreshold; }
		}

		public bool LastState
		{
			get { return Math.Abs(lastValue) > StateThreshold; }
		}

		public bool IsPressed
		{
			get { return State; }
		}

		public bool WasPressed
		{
			get { return State && !LastState; }
		}

		public bool WasReleased
		{
			get { return !State && LastState; }
		}

		public bool HasChanged
		{
			get { return value != lastValue; }
		}

		// The InputManager tick at which the value last changed.
		public ulong UpdateTick
		{
			get { return changeTick; }
		}

		public static implicit operator bool(InputControl control)
		{
			return control != null && control.State;
		}

		public static implicit operator float(InputControl control)
		{
			return control == null ? 0 : control.value;
		}

		// Host side: the value from the next InputManager.Update on (held until set again).
		public void SetValue(float newValue)
		{
			if (IsNull)
				return;
			nextValue = Math.Max(-1, Math.Min(1, newValue));
		}

		// A frame passes: the value set becomes current. True when it changed.
		internal bool Commit(ulong tick)
		{
			lastValue = value;
			value = nextValue;
			if (value == lastValue)
				return false;
			changeTick = tick;
			return true;
		}
	}

	// An axis made of two opposite directions of a device (X = right - left, Y = up - down).
	public class OneAxisInputControl
	{
		readonly InputDevice device;
		readonly InputControlType negative;
		readonly InputControlType positive;

		public float StateThreshold;

		internal OneAxisInputControl(InputDevice device, InputControlType negative, InputControlType positive)
		{
			this.device = device;
			this.negative = negative;
			this.positive = positive;
		}

		public float Value
		{
			get { return device.GetControl(positive).Value - device.GetControl(negative).Value; }
		}

		public float LastValue
		{
			get { return device.GetControl(positive).LastValue - device.GetControl(negative).LastValue; }
		}

		public bool IsPressed
		{
			get { return Math.Abs(Value) > StateThreshold; }
		}

		public bool WasPressed
		{
			get { return IsPressed && !(Math.Abs(LastValue) > StateThreshold); }
		}

		public bool WasReleased
		{
			get { return !IsPressed && Math.Abs(LastValue) > StateThreshold; }
		}

		public bool HasChanged
		{
			get { return Value != LastValue; }
		}

		public static implicit operator float(OneAxisInputControl control)
		{
			return control == null ? 0 : control.Value;
		}
	}

	public class InputDevice
	{
		static readonly InputControlType[] buttons =
		{
			InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftTrigger, InputControlType.RightTrigger,
			InputControlType.LeftStickButton, InputControlType.RightStickButton,
			InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
			InputControlType.Back, InputControlType.Start, InputControlType.Select, InputControlType.System,
			InputControlType.Options, InputControlType.Pause, InputControlType.Menu, InputControlType.Share,
			InputControlType.Home, InputControlType.View, InputControlType.Power, InputControlType.TouchPadButton
		};

		static readonly InputControlType[] menuButtons =
		{
			InputControlType.Back, InputControlType.Start, InputControlType.Select, InputControlType.System,
			InputControlType.Options, InputControlType.Pause, InputControlType.Menu
		};

		// A standard pad: two sticks with buttons, a d-pad, four face buttons, bumpers, triggers,
		// Back and Start.
		public static readonly InputControlType[] StandardControls =
		{
			InputControlType.LeftStickUp, InputControlType.LeftStickDown, InputControlType.LeftStickLeft, InputControlType.LeftStickRight,
			InputControlType.LeftStickButton,
			InputControlType.RightStickUp, InputControlType.RightStickDown, InputControlType.RightStickLeft, InputControlType.RightStickRight,
			InputControlType.RightStickButton,
			InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
			InputControlType.LeftTrigger, InputControlType.RightTrigger, InputControlType.LeftBumper, InputControlType.RightBumper,
			InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.Back, InputControlType.Start
		};

		// The device InputManager.ActiveDevice gives when none is attached: it has no controls.
		public static readonly InputDevice Null = new InputDevice("None", new InputControlType[0]);

		readonly InputControl[] controls = new InputControl[Enum.GetValues(typeof(InputControlType)).Length];
		readonly OneAxisInputControl[] axes;
		ulong lastChangeTick;
		float leftMotor;
		float rightMotor;

		public string Name;
		public string Meta;
		public int SortOrder = int.MaxValue;

		// A standard pad.
		public InputDevice(string name) : this(name, StandardControls)
		{
		}

		// A device with just the given controls.
		public InputDevice(string name, params InputControlType[] controlTypes)
		{
			Name = name ?? "";
			Meta = "";
			axes = new OneAxisInputControl[]
			{
				new OneAxisInputControl(this, InputControlType.LeftStickLeft, InputControlType.LeftStickRight),
				new OneAxisInputControl(this, InputControlType.LeftStickDown, InputControlType.LeftStickUp),
				new OneAxisInputControl(this, InputControlType.RightStickLeft, InputControlType.RightStickRight),
				new OneAxisInputControl(this, InputControlType.RightStickDown, InputControlType.RightStickUp),
				new OneAxisInputControl(this, InputControlType.DPadLeft, InputControlType.DPadRight),
				new OneAxisInputControl(this, InputControlType.DPadDown, InputControlType.DPadUp)
			};
			foreach (InputControlType t in controlTypes)
				AddControl(t, t.ToString());
		}

		public InputControl AddControl(InputControlType target, string handle)
		{
			if (target == InputControlType.None || ReferenceEquals(this, Null))
				return InputControl.Null;
			InputControl control = new InputControl(handle, target);
			controls[(int)target] = control;
			return control;
		}

		public bool IsAttached
		{
			get { return InputManager.IsAttached(this); }
		}

		public bool IsKnown
		{
			get { return !ReferenceEquals(this, Null); }
		}

		public ulong LastChangeTick
		{
			get { return lastChangeTick; }
		}

		public bool HasControl(InputControlType inputControlType)
		{
			int i = (int)inputControlType;
			return i >= 0 && i < controls.Length && controls[i] != null;
		}

		// The control, or InputControl.Null when the device has none of that type.
		public InputControl GetControl(InputControlType inputControlType)
		{
			return HasControl(inputControlType) ? controls[(int)inputControlType] : InputControl.Null;
		}

		public InputControl this[InputControlType inputControlType]
		{
			get { return GetControl(inputControlType); }
		}

		// Host side: the control's value from the next InputManager.Update on (0 releases it).
		public void SetControl(InputControlType inputControlType, float value)
		{
			GetControl(inputControlType).SetValue(value);
		}

		// Host side: a frame passes for every control.
		internal void Commit(ulong tick)
		{
			foreach (InputControl c in controls)
				if (c != null && c.Commit(tick))
					lastChangeTick = tick;
		}

		public InputControl LeftStickUp { get { return GetControl(InputControlType.LeftStickUp); } }
		public InputControl LeftStickDown { get { return GetControl(InputControlType.LeftStickDown); } }
		public InputControl LeftStickLeft { get { return GetControl(InputControlType.LeftStickLeft); } }
		public InputControl LeftStickRight { get { return GetControl(InputControlType.LeftStickRight); } }
		public InputControl LeftStickButton { get { return GetControl(InputControlType.LeftStickButton); } }
		public InputControl RightStickUp { get { return GetControl(InputControlType.RightStickUp); } }
		public InputControl RightStickDown { get { return GetControl(InputControlType.RightStickDown); } }
		public InputControl RightStickLeft { get { return GetControl(InputControlType.RightStickLeft); } }
		public InputControl RightStickRight { get { return GetControl(InputControlType.RightStickRight); } }
		public InputControl RightStickButton { get { return GetControl(InputControlType.RightStickButton); } }
		public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
		public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
		public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
		public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }

		public OneAxisInputControl LeftStickX { get { return axes[0]; } }
		public OneAxisInputControl LeftStickY { get { return axes[1]; } }
		public OneAxisInputControl RightStickX { get { return axes[2]; } }
		public OneAxisInputControl RightStickY { get { return axes[3]; } }
		public OneAxisInputControl DPadX { get { return axes[4]; } }
		public OneAxisInputControl DPadY { get { return axes[5]; } }

		// The first of the device's buttons just pressed, else the first held, else InputControl.Null.
		public InputControl AnyButton
		{
			get
			{
				InputControl held = null;
				foreach (InputControlType t in buttons)
				{
					InputControl c = GetControl(t);
					if (c.WasPressed)
						return c;
					if (held == null && c.IsPressed)
						held = c;
				}
				return held ?? InputControl.Null;
			}
		}

		public bool AnyButtonIsPressed
		{
			get { return AnyButton.IsPressed; }
		}

		public bool AnyButtonWasPressed
		{
			get { return AnyButton.WasPressed; }
		}

		// A menu button (Start, Back, Select, Options, Pause, Menu, System) was just pressed.
		public bool MenuWasPressed
		{
			get
			{
				foreach (InputControlType t in menuButtons)
					if (GetControl(t).WasPressed)
						return true;
				return false;
			}
		}

		public void Vibrate(float intensity)
		{
			Vibrate(intensity, intensity);
		}

		public void Vibrate(float leftMotor, float rightMotor)
		{
			if (ReferenceEquals(this, Null))
				return;
			this.leftMotor = Math.Max(0, Math.Min(1, leftMotor));
			this.rightMotor = Math.Max(0, Math.Min(1, rightMotor));
		}

		public void StopVibration()
		{
			Vibrate(0, 0);
		}

		// Host side: the last intensities given to Vibrate.
		public float LeftMotorIntensity
		{
			get { return leftMotor; }
		}

		public float RightMotorIntensity
		{
			get { return rightMotor; }
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public static class InputManager
	{
		static readonly List<InputDevice> devices = new List<InputDevice>();
		static readonly ReadOnlyCollection<InputDevice> readOnlyDevices = new ReadOnlyCollection<InputDevice>(devices);
		static InputDevice active = InputDevice.Null;
		static ulong tick;

		public static event Action<InputDevice> OnDeviceAttached;
		public static event Action<InputDevice> OnDeviceDetached;
		public static event Action<InputDevice> OnActiveDeviceChanged;

		// The attached device used most recently (the first attached one until any is used), or
		// InputDevice.Null when none is attached. Never null.
		public static InputDevice ActiveDevice
		{
			get { return active; }
		}

		public static ReadOnlyCollection<InputDevice> Devices
		{
			get { return readOnlyDevices; }
		}

		internal static bool IsAttached(InputDevice device)
		{
			return devices.Contains(device);
		}

		// Host side: plugs a device in. Devices are kept in SortOrder (then attach) order.
		public static void AttachDevice(InputDevice device)
		{
			if (device == null || ReferenceEquals(device, InputDevice.Null) || devices.Contains(device))
				return;
			int at = devices.Count;
			while (at > 0 && devices[at - 1].SortOrder > device.SortOrder)
				at--;
			devices.Insert(at, device);
			if (OnDeviceAttached != null)
				OnDeviceAttached(device);
			ChooseActive();
		}

		// Host side: unplugs a device.
		public static void DetachDevice(InputDevice device)
		{
			if (device == null || !devices.Remove(device))
				return;
			if (OnDeviceDetached != null)
				OnDeviceDetached(device);
			ChooseActive();
		}

		// Host side, once a frame before the scripts' Update: values set since the last frame become
		// current on every attached device, and the device changed last becomes the active one.
		public static void Update()
		{
			tick++;
			foreach (InputDevice d in devices.ToArray())
				d.Commit(tick);
			ChooseActive();
		}

		// Host side: detaches every device (a new start, for tests).
		public static void Reset()
		{
			foreach (InputDevice d in devices.ToArray())
				DetachDevice(d);
		}

		static void ChooseActive()
		{
			InputDevice chosen = InputDevice.Null;
			foreach (InputDevice d in devices)
				if (chosen == InputDevice.Null || d.LastChangeTick > chosen.LastChangeTick)
					chosen = d;
			if (chosen == active)
				return;
			active = chosen;
			if (OnActiveDeviceChanged != null)
				OnActiveDeviceChanged(chosen);
		}
	}
}
