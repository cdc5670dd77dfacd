// Local co-op setup: the wizard of the "LocalCoopSetup" scene, from the number of players through the
// names and input types into the dungeon with one hero per player.
using InControl;
using UnityEngine;
using Xunit;

public class CoopTests
{
	/// <summary>
	/// Starts the game, optionally leaves a tagged KEYBOARD_COOP object that survives the scene
	/// load, loads the co-op scene and waits two frames; the two setups differ only by that object.
	/// </summary>
	static LocalCoopSetup Setup(bool keyboardCoop)
	{
		Game.Start();
		if (keyboardCoop)
		{
			GameObject coop = new GameObject("KEYBOARD_COOP");
			coop.tag = "KEYBOARD_COOP";
			Object.DontDestroyOnLoad(coop);
		}
		EngineHost.LoadScene(Scenes.LocalCoop);
		Game.Frames(2);
		return Get<LocalCoopSetup>("/LocalCoopSetup");
	}

	static T Get<T>(string path) where T : Component
	{
		// Finds by absolute path; if nothing is found, Find returns null and this line throws.
		return (T)GameObject.Find(path).GetComponent(typeof(T));
	}

	static void Press(params KeyCode[] keys)
	{
		Game.Frames(1, keys);
		Game.Frames(1);
	}

	[Fact]
	public void KeyboardCoopStartsTheDungeonWithTwoNamedHeroes()
	{
		LocalCoopSetup lcs = Setup(true);
		Assert.Equal("How many players?", lcs.directive.text);
		// Return accepts the default player count; the name box comes prefilled with "Player 1".
		Press(KeyCode.Return);
		Assert.Equal("Player 1", lcs.inputBoxInput.text);
		Press(KeyCode.Return);
		// Backspace trims the prefilled "Player 2" to "Player ", and Shift+B makes it "Player B".
		Press(KeyCode.Backspace);
		Press(KeyCode.LeftShift, KeyCode.B);
		Press(KeyCode.Return);
		Assert.Equal("Player 1 (Player 1), choose your input type:", lcs.directive.text);
		Press(KeyCode.Return);
		// Two Returns choose keyboard for both players; 60 frames let the dungeon load.
		Press(KeyCode.Return);
		Game.Frames(60);
		GameInfo info = Get<GameInfo>("/NewGameInfo");
		Assert.Equal(new[] { "Player 1", "Player B" }, info.playerNames);
		Assert.Equal(new[] { LocalCoopSetupInputType.Keyboard, LocalCoopSetupInputType.Keyboard }, info.playerInputTypes);
		Assert.NotNull(GameObject.Find("/Hero"));
		Assert.Equal(2, GameObject.Find("/Hero 2").GetComponent<Hero>().player.number);
		Assert.Equal("Player B", PlayerPrefs.GetString("PreviousPlayerName2"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void NameEntryRulesAndSteppingBack()
	{
		LocalCoopSetup lcs = Setup(true);
		Press(KeyCode.Return);
		// Eight backspaces empty "Player 1", and Return on an empty box adds no name.
		for (int i = 0; i < 8; i++)
			Press(KeyCode.Backspace);
		Press(KeyCode.Return);
		Assert.Empty(lcs.playerNames);
		Press(KeyCode.LeftShift, KeyCode.A);
		Press(KeyCode.B);
		Press(KeyCode.Alpha1);
		Press(KeyCode.Space);
		// The second space is refused, and Shift capitalises only the A, giving "Ab1 ".
		Press(KeyCode.Space);
		Assert.Equal("Ab1 ", lcs.inputBoxInput.text);
		for (int i = 0; i < 20; i++)
			Press(KeyCode.C);
		// The name stops at 18 characters: the 4 typed plus 14 of the 20 Cs.
		Assert.Equal(18, lcs.inputBoxInput.text.Length);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.Equal(LocalCoopSetupStep.PlayerChooseInputType, lcs.currentStep);

		// Escape: input type > player 2's name > player 1's name > number of players > scene 0
		Press(KeyCode.Escape);
		Assert.Equal("Please enter Player 2's name:", lcs.directive.text);
		Assert.Single(lcs.playerNames);
		Press(KeyCode.Escape);
		Assert.Equal("Please enter Player 1's name:", lcs.directive.text);
		Press(KeyCode.Escape);
		Assert.Equal(LocalCoopSetupStep.HowManyPlayers, lcs.currentStep);
		Press(KeyCode.Escape);
		Game.Frames(5);
		// Escape on the first step leaves for the scene that holds the LevelCreator.
		Assert.NotNull(GameObject.Find("/LevelCreator"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void APadPlayerChoosesItsTypeWithItsOwnButtonAndItsButtonsAreSaved()
	{
		LocalCoopSetup lcs = Setup(false);
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		// After the four Returns, player 1's input type is still unchosen.
		Assert.Empty(lcs.playerInputTypes);
		Assert.Equal(LocalCoopSetupStep.PlayerChooseInputType, lcs.currentStep);
		Game.PadPress(pad, InputControlType.Action1);
		Assert.Equal(new[] { LocalCoopSetupInputType.Xbox }, lcs.playerInputTypes);
		// Choosing with the pad saves that player's button names in PlayerPrefs.
		Assert.Equal("JoystickButton4", PlayerPrefs.GetString("Player1_PS3Controller_Up"));
		Assert.Equal("JoystickButton2", PlayerPrefs.GetString("Player1_PS3Controller_R3"));
		// the assigned pad no longer chooses; going back frees it
		Game.PadPress(pad, InputControlType.Action1);
		Assert.Single(lcs.playerInputTypes);
		Press(KeyCode.Escape);
		Assert.Empty(lcs.assignedInputDevices);
		Game.PadPress(pad, InputControlType.Action1);
		// Two steps down from the first choice reach Keyboard & Mouse for player 2.
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Assert.Equal("Keyboard & Mouse", lcs.choice.text);
		Press(KeyCode.Return);
		Game.Frames(60);
		Assert.Equal(new[] { LocalCoopSetupInputType.Xbox, LocalCoopSetupInputType.Keyboard }, Get<GameInfo>("/NewGameInfo").playerInputTypes);
		// Player 1's hero gets the pad that chose for it.
		Assert.Same(pad, GameObject.Find("/Hero").GetComponent<Hero>().inputDevice);
		Assert.Empty(Game.Errors);
	}
}
