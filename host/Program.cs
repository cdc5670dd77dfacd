// The start: loads scene 0 and runs frames of 1/60 s, on keys read from standard input, and prints what
// the screen shows: the texts of active GUIText and UI Text objects as they change, new combat-log
// lines, and logged errors.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	const float FrameLength = 1f / 60f;

	public static int Main(string[] args)
	{
		Scenes.Register();
		RuntimePlatform platform;
		if (Enum.TryParse(Environment.GetEnvironmentVariable("TALLOWMERE_PLATFORM"), out platform))
			Application.platform = platform;
		int seed;
		if (int.TryParse(Environment.GetEnvironmentVariable("TALLOWMERE_SEED"), out seed))
			UnityEngine.Random.InitState(seed);
		ScreenText screen = new ScreenText(Console.Out);
		Debug.logged += screen.Logged;
		EngineHost.LoadScene(0);
		screen.Show();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			int frames;
			float x, y;
			if (words[0] != "touch" && fingerDown)
			{
				Input.EndTouch(0);
				fingerDown = false;
			}
			if (words[0] == "look")
				screen.Look();
			else if (words[0] == "put" && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
				Hero.GetHero().transform.position = new Vector3(x, y, 0);
			else if (words[0] == "touch" && words.Length >= 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
				Touch(screen, new Vector2(x, y), words.Length == 4 && int.TryParse(words[3], out frames) ? frames : 1);
			else if (words[0] == "pad" && words.Length >= 2)
				Pad(screen, words[1], words.Length == 3 && int.TryParse(words[2], out frames) ? frames : 1);
			else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames))
				Run(screen, new List<KeyCode>(), frames);
			else if (words[0] == "hold" && words.Length >= 3 && int.TryParse(words[words.Length - 1], out frames))
				Run(screen, Keys(words, 1, words.Length - 1), frames);
			else
				Run(screen, Keys(words, 0, words.Length), 1);
		}
		return 0;
	}

	static List<KeyCode> Keys(string[] words, int from, int to)
	{
		List<KeyCode> keys = new List<KeyCode>();
		for (int i = from; i < to; i++)
		{
			KeyCode key;
			if (Enum.TryParse(words[i], true, out key))
				keys.Add(key);
			else
				Console.WriteLine("(no key named " + words[i] + ")");
		}
		return keys;
	}

	static bool fingerDown;

	// A finger on the screen at the pixel position (put down, or moved there if it is down) for the given
	// number of frames; it is lifted by the next command that is not a touch.
	static void Touch(ScreenText screen, Vector2 position, int frames)
	{
		Input.SetTouch(0, position);
		fingerDown = true;
		Run(screen, new List<KeyCode>(), frames);
	}

	static InControl.InputDevice pad;

	// Presses a control of a pad (an InControl control name: Action1, DPadDown, LeftStickRight ...) for the
	// given number of frames, then releases it for a frame; the pad is plugged in on first use.
	static void Pad(ScreenText screen, string name, int frames)
	{
		InControl.InputControlType control;
		if (!Enum.TryParse(name, true, out control))
		{
			Console.WriteLine("(no pad control named " + name + ")");
			return;
		}
		if (pad == null)
		{
			InControl.InputManager.AttachDevice(pad = new InControl.InputDevice("Pad"));
			Input.SetJoystickNames(new string[] { "Controller (XBOX 360 For Windows)" });
		}
		pad.SetControl(control, 1);
		Run(screen, new List<KeyCode>(), frames);
		pad.SetControl(control, 0);
		Run(screen, new List<KeyCode>(), 1);
	}

	// Holds the keys for the given number of frames, then releases them.
	public static void Run(ScreenText screen, List<KeyCode> keys, int frames)
	{
		foreach (KeyCode k in keys)
			Input.SetKey(k, true);
		for (int i = 0; i < frames && !Application.quitRequested; i++)
		{
			EngineHost.Step(FrameLength);
			screen.Show();
		}
		foreach (KeyCode k in keys)
			Input.SetKey(k, false);
	}
}

// What the screen shows, printed as it changes.
public class ScreenText
{
	readonly System.IO.TextWriter output;
	readonly Dictionary<UnityEngine.Object, string> shown = new Dictionary<UnityEngine.Object, string>();
	readonly Dictionary<CombatLogEvent, string> logLines = new Dictionary<CombatLogEvent, string>();

	public ScreenText(System.IO.TextWriter output)
	{
		this.output = output;
	}

	static string Plain(string text)
	{
		return Regex.Replace(text ?? "", "<[^>]*>", "").Replace("\n", " / ").Trim();
	}

	readonly HashSet<string> errors = new HashSet<string>();
	string heroAt;

	// Errors and exceptions, each told once, with the line of the script it came from.
	public void Logged(LogType type, string message)
	{
		if (type != LogType.Error && type != LogType.Exception && type != LogType.Assert)
			return;
		string[] lines = message.Split('\n');
		string shown = lines[0].Trim();
		foreach (string l in lines)
			if (l.Trim().StartsWith("at ") && !l.Trim().StartsWith("at System."))
			{
				shown += " " + l.Trim();
				break;
			}
		if (errors.Add(shown))
			output.WriteLine("[" + type.ToString().ToLower() + "] " + shown);
	}

	public void Show()
	{
		HashSet<UnityEngine.Object> visible = new HashSet<UnityEngine.Object>();
		foreach (GameObject go in EngineHost.AllObjects())
		{
			CombatLog log = go.GetComponent(typeof(CombatLog)) as CombatLog;
			if (log != null)
				ShowLog(log);
			if (!go.activeInHierarchy)
				continue;
			foreach (Component c in go.GetComponents(typeof(Component)))
			{
				string text = null;
				if (c is GUIText && ((GUIText)c).enabled)
					text = ((GUIText)c).text;
				else if (c is UnityEngine.UI.Text && ((UnityEngine.UI.Text)c).enabled)
					text = ((UnityEngine.UI.Text)c).text;
				text = Plain(text);
				if (text == "")
					continue;
				visible.Add(c);
				string before;
				if (!shown.TryGetValue(c, out before) || before != text)
					output.WriteLine(go.name + ": " + text);
				shown[c] = text;
			}
		}
		foreach (UnityEngine.Object o in new List<UnityEngine.Object>(shown.Keys))
			if (!visible.Contains(o))
				shown.Remove(o);
		// Host side: where the hero is, in whole units, as it changes (the game shows it only as art).
		GameObject hero = GameObject.Find("/Hero");
		string at = hero == null ? heroAt : "hero at " + Mathf.RoundToInt(hero.transform.position.x) + ", " + Mathf.RoundToInt(hero.transform.position.y);
		if (at != heroAt)
			output.WriteLine(heroAt = at);
	}

	// Host side: what the art would show near the hero (within 15 units): each object that carries a game
	// script and a collider and is not part of another such object (walls aside), by name and position.
	public void Look()
	{
		GameObject hero = GameObject.Find("/Hero");
		foreach (GameObject go in EngineHost.AllObjects())
		{
			if (!go.activeInHierarchy || go == hero || go.name.StartsWith("Wall") || !Seen(go) || go.GetComponent(typeof(RectTransform)) != null
				|| Vector2.Distance(go.transform.position, hero.transform.position) > 15f)
				continue;
			Transform up = go.transform.parent;
			while (up != null && !Seen(up.gameObject))
				up = up.parent;
			if (up == null)
				output.WriteLine("see " + go.name + " at " + Mathf.RoundToInt(go.transform.position.x) + ", " + Mathf.RoundToInt(go.transform.position.y));
		}
	}

	static bool Seen(GameObject go)
	{
		if (go.GetComponent(typeof(Collider2D)) == null)
			return false;
		foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
			if (c.GetType().Assembly != typeof(MonoBehaviour).Assembly)
				return true;
		return false;
	}

	void ShowLog(CombatLog log)
	{
		foreach (CombatLogEvent e in log.events)
		{
			string before, text = Plain(e.description);
			if (text != "" && (!logLines.TryGetValue(e, out before) || before != text))
				output.WriteLine("log: " + text);
			logLines[e] = text;
		}
	}
}
