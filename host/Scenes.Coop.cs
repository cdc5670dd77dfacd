// The "LocalCoopSetup" scene: the wizard's GUI texts (title, directive, four choices each with its
// "TextShadow" child, the choice glow, the button to press, the gamepad list, the name input box), the
// block walls at the screen edges and the wall tile the wizard repeats, its sounds, a camera, and the
// on-screen keyboard of keys laid out in rows (stick/d-pad moves between neighbours).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the co-op setup scene from nothing: a main camera tagged "MainCamera", the
	/// LocalCoopSetup root, and the menu texts, wall containers, sounds and on-screen keyboard,
	/// each stored on a LocalCoopSetup field.
	/// </summary>
	static void BuildCoopSetupScene()
	{
		GameObject camera = Root("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject go = Root("LocalCoopSetup", typeof(LocalCoopSetup));
		LocalCoopSetup lcs = Get<LocalCoopSetup>(go);
		GameObject menu = Root("MainMenu");
		lcs.mainMenu = menu;
		lcs.columnsContainer = Root("ColumnsContainer");
		lcs.title = CoopText(menu, "Title", "Tallowmere Local Co-op Setup");
		lcs.directive = CoopText(menu, "Directive", "");
		lcs.choice0 = CoopText(menu, "Choice0", "");
		lcs.choice1 = CoopText(menu, "Choice1", "");
		lcs.choice2 = CoopText(menu, "Choice2", "");
		lcs.choice3 = CoopText(menu, "Choice3", "");
		// Each of the four choices gets a child named "TextShadow"; the shadows are not stored on
		// any field.
		foreach (GUIText c in new GUIText[] { lcs.choice0, lcs.choice1, lcs.choice2, lcs.choice3 })
			Child(c.gameObject, "TextShadow", typeof(GUIText));
		lcs.choiceGlow = Get<GUITexture>(Child(menu, "ChoiceGlow", typeof(GUITexture)));
		lcs.buttonToPress = CoopText(menu, "ButtonToPress", "");
		lcs.connectedGamepads = CoopText(menu, "ConnectedGamepads", "");
		lcs.inputBox = Child(menu, "InputBox");
		lcs.inputBoxInput = CoopText(lcs.inputBox, "InputBoxInput", "");
		// inputKeyCodes gets A to Z and then Alpha0 to Alpha9, 36 codes in all. Both loops step
		// through consecutive KeyCode values, so they depend on each range being contiguous in the
		// enum.
		for (KeyCode k = KeyCode.A; k <= KeyCode.Z; k++)
			lcs.inputKeyCodes.Add(k);
		for (KeyCode k = KeyCode.Alpha0; k <= KeyCode.Alpha9; k++)
			lcs.inputKeyCodes.Add(k);
		lcs.leftBlockContainer = Root("LeftBlockContainer");
		lcs.rightBlockContainer = Root("RightBlockContainer");
		GameObject walls = Root("WallTiles");
		lcs.leftWallTileContainer = Child(walls, "LeftWallTileContainer");
		lcs.leftWallTileContainer.transform.position = new Vector3(-10f, 0f, 0f);
		lcs.confirmSound = Get<AudioSource>(Child(go, "ConfirmSound", typeof(AudioSource)));
		lcs.escapeSound = Get<AudioSource>(Child(go, "EscapeSound", typeof(AudioSource)));
		lcs.keyDownSound = Get<AudioSource>(Child(go, "KeyDownSound", typeof(AudioSource)));
		lcs.letsPlay = Get<AudioSource>(Child(go, "LetsPlay", typeof(AudioSource)));
		// The clip is one second long: 44100 samples at 44100 Hz on one channel.
		lcs.letsPlay.clip = AudioClip.Create("LetsPlay", 44100, 1, 44100, false);
		lcs.music = Get<AudioSource>(Child(go, "Music", typeof(AudioSource)));
		lcs.onscreenKeyboard = BuildOnscreenKeyboard(lcs);
	}

	/// <summary>
	/// Creates a GUIText child with the given name under the parent, sets its starting text and
	/// returns it, so the caller can store it on a field.
	/// </summary>
	static GUIText CoopText(GameObject parent, string name, string text)
	{
		GUIText t = Get<GUIText>(Child(parent, name, typeof(GUIText)));
		t.text = text;
		return t;
	}

	static OnscreenKeyboard BuildOnscreenKeyboard(LocalCoopSetup lcs)
	{
		GameObject go = Root("OnscreenKeyboard", typeof(OnscreenKeyboard));
		OnscreenKeyboard osk = Get<OnscreenKeyboard>(go);
		osk.localCoopSetup = lcs;
		osk.keys = new List<OnscreenKeyboardKey>();
		osk.inactiveKeyColor = Color.white;
		osk.activeKeyColor = Color.yellow;
		// The rows are of unequal length (10, 10, 9, 7 and 5 keys), and the neighbour links below
		// are built to cope with that.
		string[][] rows = {
			new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" },
			new string[] { "q", "w", "e", "r", "t", "y", "u", "i", "o", "p" },
			new string[] { "a", "s", "d", "f", "g", "h", "j", "k", "l" },
			new string[] { "z", "x", "c", "v", "b", "n", "m" },
			new string[] { "Capslock", "Space", "Backspace", "Cancel", "Done" },
		};
		// grid keeps the row and column layout only for linking neighbours, while osk.keys gets
		// the same keys as a flat list in row order.
		OnscreenKeyboardKey[][] grid = new OnscreenKeyboardKey[rows.Length][];
		for (int r = 0; r < rows.Length; r++)
		{
			grid[r] = new OnscreenKeyboardKey[rows[r].Length];
			for (int c = 0; c < rows[r].Length; c++)
			{
				GameObject k = Child(go, "KeyboardKey " + rows[r][c], typeof(Image), typeof(Text), typeof(OnscreenKeyboardKey));
				OnscreenKeyboardKey key = Get<OnscreenKeyboardKey>(k);
				key.text = Get<Text>(k);
				key.text.text = rows[r][c];
				grid[r][c] = key;
				osk.keys.Add(key);
			}
		}
		for (int r = 0; r < rows.Length; r++)
			for (int c = 0; c < grid[r].Length; c++)
			{
				OnscreenKeyboardKey key = grid[r][c];
				// Left and right wrap within the row. In the 7-key row, left of "z" (c = 0) is
				// index (0 + 6) % 7 = 6, "m", and right of "m" is (6 + 1) % 7 = 0, "z".
				key.keyLeft = grid[r][(c + grid[r].Length - 1) % grid[r].Length];
				key.keyRight = grid[r][(c + 1) % grid[r].Length];
				// Up and down wrap between the first and last rows.
				OnscreenKeyboardKey[] above = grid[(r + rows.Length - 1) % rows.Length];
				OnscreenKeyboardKey[] below = grid[(r + 1) % rows.Length];
				// A column past the end of a shorter row is clamped to that row's last key. For
				// "0" (row 0, column 9), the row above is the last row of 5 keys, so keyAbove is
				// index min(9, 4) = 4, "Done"; keyBelow is "p" in row 1.
				key.keyAbove = above[Mathf.Min(c, above.Length - 1)];
				key.keyBelow = below[Mathf.Min(c, below.Length - 1)];
			}
		// Selection starts on the "1" key, and the whole keyboard object is switched off before it
		// is returned.
		osk.currentKey = grid[0][0];
		go.SetActive(false);
		return osk;
	}
}
