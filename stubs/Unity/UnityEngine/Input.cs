// Stand-in for UnityEngine (Unity engine): Input (keys, mouse buttons, axes, touches, joystick names).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	// One finger on the screen during this frame.
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	// Input as the scripts see it during a frame: a snapshot taken by NewFrame() at the start of
	// each frame from what the host holds. The host side (SetKey, SetAxis, SetTouch, ...) is not
	// Unity's API.
	public static class Input
	{
		// Held now (host state, changes at any time).
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		// Pressed / released by the host since the last NewFrame (catches a press and release
		// between two frames).
		static readonly HashSet<KeyCode> pressedSince = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> releasedSince = new HashSet<KeyCode>();
		// What GetKey / GetKeyDown / GetKeyUp report during this frame.
		static readonly HashSet<KeyCode> frameHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameUp = new HashSet<KeyCode>();

		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joystickNames = new string[0];
		static Vector3 currentMousePosition = Vector3.zero;

		// Fingers the host holds down now (id -> position), and their snapshot at the last frame.
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static readonly Dictionary<int, Vector2> tappedFingers = new Dictionary<int, Vector2>();
		static readonly Dictionary<int, Vector2> frameFingers = new Dictionary<int, Vector2>();
		static Touch[] frameTouches = new Touch[0];

		static Dictionary<string, KeyCode> keyNames;
		static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>(StringComparer.Ordinal)
		{
			{ "Fire1", new KeyCode[] { KeyCode.LeftControl, KeyCode.Mouse0, KeyCode.JoystickButton0 } },
			{ "Fire2", new KeyCode[] { KeyCode.LeftAlt, KeyCode.Mouse1, KeyCode.JoystickButton1 } },
			{ "Fire3", new KeyCode[] { KeyCode.LeftShift, KeyCode.Mouse2, KeyCode.JoystickButton2 } },
			{ "Jump", new KeyCode[] { KeyCode.Space, KeyCode.JoystickButton3 } },
			{ "Submit", new KeyCode[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.JoystickButton0 } },
			{ "Cancel", new KeyCode[] { KeyCode.Escape, KeyCode.JoystickButton1 } }
		};

		// ---- Unity API ----

		public static bool GetKey(KeyCode key) { return frameHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return frameDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return frameUp.Contains(key); }

		// Key names as Unity's input manager writes them ("a", "space", "left shift", "up",
		// "joystick 1 button 0", ...); KeyCode names ("LeftShift") are accepted too.
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(MouseKey(button)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(MouseKey(button)); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(MouseKey(button)); }

		// Unity's default virtual buttons (Fire1-3, Jump, Submit, Cancel).
		public static bool GetButton(string buttonName)
		{
			foreach (KeyCode k in ButtonKeys(buttonName))
				if (GetKey(k)) return true;
			return false;
		}

		public static bool GetButtonDown(string buttonName)
		{
			foreach (KeyCode k in ButtonKeys(buttonName))
				if (GetKeyDown(k)) return true;
			return false;
		}

		public static bool GetButtonUp(string buttonName)
		{
			foreach (KeyCode k in ButtonKeys(buttonName))
				if (GetKeyUp(k)) return true;
			return false;
		}

		// The value the host gave the axis ("Horizontal", "Mouse ScrollWheel", ...), 0 when unset.
		// Keys do not move axes here.
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool anyKey { get { return frameHeld.Count > 0; } }
		public static bool anyKeyDown { get { return frameDown.Count > 0; } }

		public static Vector3 mousePosition { get { return currentMousePosition; } }

		public static string[] GetJoystickNames()
		{
			return (string[])joystickNames.Clone();
		}

		// All axes back to 0 and no key goes down or up this frame.
		public static void ResetInputAxes()
		{
			List<string> names = new List<string>(axes.Keys);
			foreach (string n in names)
				axes[n] = 0f;
			frameDown.Clear();
			frameUp.Clear();
		}

		public static int touchCount { get { return frameTouches.Length; } }

		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= frameTouches.Length)
				throw new ArgumentException("Index out of bounds.");
			return frameTouches[index];
		}

		// ---- Host side, not Unity ----

		// Host side, not Unity: holds (true) or releases (false) a key or mouse button. Takes
		// effect at the next NewFrame().
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld)
			{
				if (held.Add(key))
					pressedSince.Add(key);
			}
			else
			{
				if (held.Remove(key))
					releasedSince.Add(key);
			}
		}

		// Host side, not Unity: sets a named axis ("Horizontal", "Mouse ScrollWheel", ...).
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		// Host side, not Unity: the names GetJoystickNames() returns (one per attached pad).
		public static void SetJoystickNames(string[] names)
		{
			joystickNames = names == null ? new string[0] : (string[])names.Clone();
		}

		// Host side, not Unity: the mouse position in pixels (bottom-left is 0,0).
		public static void SetMousePosition(Vector3 position)
		{
			currentMousePosition = position;
		}

		// Host side, not Unity: puts a finger down at (or moves it to) a screen position.
		public static void SetTouch(int fingerId, Vector2 position)
		{
			fingers[fingerId] = position;
			tappedFingers.Remove(fingerId);
		}

		// Host side, not Unity: lifts a finger.
		public static void EndTouch(int fingerId)
		{
			Vector2 position;
			if (fingers.TryGetValue(fingerId, out position))
			{
				fingers.Remove(fingerId);
				// Put down and lifted between two frames: still seen for one frame.
				if (!frameFingers.ContainsKey(fingerId))
					tappedFingers[fingerId] = position;
			}
		}

		// Host side, not Unity: the engine's frame loop calls this once at the start of each
		// frame. Keys that became held since the last call are down this frame (GetKeyDown),
		// released ones are up (GetKeyUp); a key pressed and released between two frames is
		// held and down for this frame and up in the next. Touches get their phases likewise.
		public static void NewFrame()
		{
			HashSet<KeyCode> previous = new HashSet<KeyCode>(frameHeld);
			frameHeld.Clear();
			frameHeld.UnionWith(held);
			foreach (KeyCode k in pressedSince)
				frameHeld.Add(k);
			frameDown.Clear();
			frameUp.Clear();
			foreach (KeyCode k in frameHeld)
			{
				if (!previous.Contains(k))
					frameDown.Add(k);
				else if (pressedSince.Contains(k) && releasedSince.Contains(k))
				{
					// Released and pressed again since the last frame.
					frameDown.Add(k);
					frameUp.Add(k);
				}
			}
			foreach (KeyCode k in previous)
				if (!frameHeld.Contains(k))
					frameUp.Add(k);
			pressedSince.Clear();
			releasedSince.Clear();

			List<Touch> list = new List<Touch>();
			Dictionary<int, Vector2> nextFrameFingers = new Dictionary<int, Vector2>();
			foreach (KeyValuePair<int, Vector2> f in fingers)
			{
				Vector2 before;
				Touch t = new Touch();
				t.fingerId = f.Key;
				t.position = f.Value;
				t.tapCount = 1;
				if (!frameFingers.TryGetValue(f.Key, out before))
				{
					t.phase = TouchPhase.Began;
					t.deltaPosition = Vector2.zero;
				}
				else
				{
					t.deltaPosition = f.Value - before;
					t.phase = f.Value.x != before.x || f.Value.y != before.y ? TouchPhase.Moved : TouchPhase.Stationary;
				}
				list.Add(t);
				nextFrameFingers[f.Key] = f.Value;
			}
			foreach (KeyValuePair<int, Vector2> f in tappedFingers)
			{
				Touch t = new Touch();
				t.fingerId = f.Key;
				t.position = f.Value;
				t.tapCount = 1;
				t.phase = TouchPhase.Began;
				list.Add(t);
				nextFrameFingers[f.Key] = f.Value;
			}
			tappedFingers.Clear();
			foreach (KeyValuePair<int, Vector2> f in frameFingers)
			{
				if (!nextFrameFingers.ContainsKey(f.Key))
				{
					Touch t = new Touch();
					t.fingerId = f.Key;
					t.position = f.Value;
					t.tapCount = 1;
					t.phase = TouchPhase.Ended;
					list.Add(t);
				}
			}
			frameFingers.Clear();
			foreach (KeyValuePair<int, Vector2> f in nextFrameFingers)
				frameFingers[f.Key] = f.Value;
			frameTouches = list.ToArray();
		}

		// Host side, not Unity: releases every key, finger and axis and clears this frame's input.
		public static void Reset()
		{
			held.Clear();
			pressedSince.Clear();
			releasedSince.Clear();
			frameHeld.Clear();
			frameDown.Clear();
			frameUp.Clear();
			axes.Clear();
			fingers.Clear();
			tappedFingers.Clear();
			frameFingers.Clear();
			frameTouches = new Touch[0];
			currentMousePosition = Vector3.zero;
		}

		// ---- helpers ----

		static KeyCode MouseKey(int button)
		{
			if (button < 0 || button > 6)
				throw new ArgumentException("Invalid mouse button index " + button + ".");
			return KeyCode.Mouse0 + button;
		}

		static KeyCode[] ButtonKeys(string buttonName)
		{
			KeyCode[] keys;
			if (buttonName == null || !buttons.TryGetValue(buttonName, out keys))
				throw new ArgumentException("Input Button " + buttonName + " is not setup.");
			return keys;
		}

		static KeyCode KeyFromName(string name)
		{
			if (keyNames == null)
				keyNames = BuildKeyNames();
			KeyCode key;
			if (name != null && keyNames.TryGetValue(name.ToLowerInvariant(), out key))
				return key;
			if (name != null && Enum.TryParse<KeyCode>(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
				return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		static Dictionary<string, KeyCode> BuildKeyNames()
		{
			Dictionary<string, KeyCode> d = new Dictionary<string, KeyCode>();
			for (int i = 0; i < 26; i++)
				d[((char)('a' + i)).ToString()] = KeyCode.A + i;
			for (int i = 0; i < 10; i++)
			{
				d[i.ToString()] = KeyCode.Alpha0 + i;
				d["[" + i + "]"] = KeyCode.Keypad0 + i;
			}
			for (int i = 1; i <= 15; i++)
				d["f" + i] = KeyCode.F1 + (i - 1);
			for (int i = 0; i <= 6; i++)
				d["mouse " + i] = KeyCode.Mouse0 + i;
			for (int b = 0; b < 20; b++)
			{
				d["joystick button " + b] = KeyCode.JoystickButton0 + b;
				for (int j = 1; j <= 8; j++)
					d["joystick " + j + " button " + b] = KeyCode.Joystick1Button0 + (j - 1) * 20 + b;
			}
			string[] names =
			{
				"backspace", "tab", "clear", "return", "pause", "escape", "space", "delete",
				"!", "\"", "#", "$", "%", "&", "'", "(", ")", "*", "+", ",", "-", ".", "/",
				":", ";", "<", "=", ">", "?", "@", "[", "\\", "]", "^", "_", "`", "{", "|", "}", "~",
				"[.]", "[/]", "[*]", "[-]", "[+]", "enter", "equals",
				"up", "down", "right", "left", "insert", "home", "end", "page up", "page down",
				"numlock", "caps lock", "scroll lock", "right shift", "left shift", "right ctrl", "left ctrl",
				"right alt", "left alt", "right cmd", "left cmd", "left super", "right super", "alt gr",
				"help", "print", "sys req", "break", "menu"
			};
			KeyCode[] codes =
			{
				KeyCode.Backspace, KeyCode.Tab, KeyCode.Clear, KeyCode.Return, KeyCode.Pause, KeyCode.Escape, KeyCode.Space, KeyCode.Delete,
				KeyCode.Exclaim, KeyCode.DoubleQuote, KeyCode.Hash, KeyCode.Dollar, KeyCode.Percent, KeyCode.Ampersand, KeyCode.Quote,
				KeyCode.LeftParen, KeyCode.RightParen, KeyCode.Asterisk, KeyCode.Plus, KeyCode.Comma, KeyCode.Minus, KeyCode.Period, KeyCode.Slash,
				KeyCode.Colon, KeyCode.Semicolon, KeyCode.Less, KeyCode.Equals, KeyCode.Greater, KeyCode.Question, KeyCode.At,
				KeyCode.LeftBracket, KeyCode.Backslash, KeyCode.RightBracket, KeyCode.Caret, KeyCode.Underscore, KeyCode.BackQuote,
				KeyCode.LeftCurlyBracket, KeyCode.Pipe, KeyCode.RightCurlyBracket, KeyCode.Tilde,
				KeyCode.KeypadPeriod, KeyCode.KeypadDivide, KeyCode.KeypadMultiply, KeyCode.KeypadMinus, KeyCode.KeypadPlus, KeyCode.KeypadEnter, KeyCode.KeypadEquals,
				KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.Insert, KeyCode.Home, KeyCode.End, KeyCode.PageUp, KeyCode.PageDown,
				KeyCode.Numlock, KeyCode.CapsLock, KeyCode.ScrollLock, KeyCode.RightShift, KeyCode.LeftShift, KeyCode.RightControl, KeyCode.LeftControl,
				KeyCode.RightAlt, KeyCode.LeftAlt, KeyCode.RightCommand, KeyCode.LeftCommand, KeyCode.LeftWindows, KeyCode.RightWindows, KeyCode.AltGr,
				KeyCode.Help, KeyCode.Print, KeyCode.SysReq, KeyCode.Break, KeyCode.Menu
			};
			for (int i = 0; i < names.Length; i++)
				d[names[i]] = codes[i];
			return d;
		}
	}
}
