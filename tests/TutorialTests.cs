/*
 * These xUnit tests drive the game through Game.Start and Game.Frames with simulated keys, and
 * read the tutorial banner after stripping its rich-text tags. Each test checks one rule: the
 * banner steps forward as the player does each action, the text names the player's own bindings,
 * only counted actions made while the hero can act advance it, a finished tutorial stays off until
 * the menu restarts it, and the closing fade runs on real time. Finishing is recorded in
 * PlayerPrefs under "FinishedTutorial" only once the fade ends.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Each press is one frame with the key down and one frame with it up, so repeated presses
	/// register separately; times = 5 spends 10 frames.
	/// </summary>
	static void Press(KeyCode key, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			Game.Frames(1, key);
			Game.Frames(1);
		}
	}

	/// <summary>
	/// Removes every run from "&lt;" to the next "&gt;", so "&lt;b&gt;A&lt;/b&gt;" compares as "A".
	/// </summary>
	static string Plain(string text)
	{
		return Regex.Replace(text, "<[^>]*>", "");
	}

	[Fact]
	public void OnFreshSettingsTheBannerAdvancesOnEachActionToTheEnd()
	{
		Hero hero = Game.Start();
		Tutorial t = hero.ui.tutorial;
		Assert.Equal("Welcome to Tallowmere.  To move, press A and D.", Plain(t.instructionText.text));
		// One press each of A and D clears the move step, and five Space presses clear the jump
		// step.
		Press(KeyCode.A);
		Press(KeyCode.D);
		Press(KeyCode.Space, 5);
		Assert.Equal("Blocking enemy attacks is important.  To block, hold K, or hold Right-click.", Plain(t.instructionText.text));
		// Block time adds up: 65 frames of K equals the 30 plus 35 held in the counting test.
		Game.Frames(65, KeyCode.K);
		hero.transform.position += new Vector3(4, 0, 0);	// off the wall he faces, which the Axe would deflect off (flinching him)
		// Four J presses clear the attack step, W and S twice each the switch step.
		Press(KeyCode.J, 4);
		Press(KeyCode.W, 2);
		Press(KeyCode.S, 2);
		Assert.Equal("To view your entire inventory, press I.", Plain(t.instructionText.text));
		Press(KeyCode.I);
		Game.Frames(30);
		Press(KeyCode.Escape);
		Game.Frames(30);
		Assert.Equal("Lastly, to access your Weapon Wheel, hold either Q or Middle Mouse Button.", Plain(t.instructionText.text));
		// Holding Q opens the wheel, and one frame later the banner shows the closing message.
		Game.Frames(10, KeyCode.Q);
		Assert.True(hero.ui.weaponWheel.IsActive());
		Game.Frames(1);
		Assert.Equal("Great, you're all set.  Good luck!", Plain(t.instructionText.text));
		// The flag is still unset while the closing message is on screen.
		Assert.False(PlayerPrefs.HasKey("FinishedTutorial"));
		Game.Frames(215);	// 2.5 s, then the 1 s fade
		// After the fade the flag is 1, the banner is hidden and the component is disabled.
		Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
		Assert.False(t.instructionText.gameObject.activeSelf);
		Assert.False(t.enabled);
		Assert.Empty(Game.Errors);
	}

	// The banner names the player's own bindings: keyboard keys with the mouse hints, or pad buttons.
	[Fact]
	public void TheBannerNamesTheKeysOfKeyboardAndPadPlayers()
	{
		Hero hero = Game.Start();
		Tutorial t = hero.ui.tutorial;
		// BeginTutorial rebuilds the instructions, so the rebound jump key shows up in step 1.
		hero.input.jump.keyboardKeyCode = KeyCode.UpArrow;
		t.BeginTutorial();
		Assert.Equal("To jump, press UpArrow.  You can jump repeatedly in mid-air.", Plain(t.instructions[1]));
		Assert.Equal("To attack or use an item, press J, or Left-click.", Plain(t.instructions[3]));
		// With a PlayStation pad the banner names pad buttons and drops the mouse hints.
		hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.PlayStation;
		t.BeginTutorial();
		Assert.Equal(new string[] {
			"Welcome to Tallowmere.  To move, press D-Pad Left and D-Pad Right.",
			"To jump, press Cross.  You can jump repeatedly in mid-air.",
			"Blocking enemy attacks is important.  To block, hold L2.",
			"To attack or use an item, press R2.",
			"To quickly switch weapons or items, press L1 and R1.",
			"To view your entire inventory, press Triangle.",
			"Lastly, to access your Weapon Wheel, hold Circle.",
			"Great, you're all set.  Good luck!" }, t.instructions.Select(Plain).ToArray());
		// The banner holds instruction 0 unstripped, exactly as stored.
		Assert.Equal(t.instructions[0], t.instructionText.text);
		Assert.Empty(Game.Errors);
	}

	// Jumps and attacks are counted, block time adds up over several holds, and nothing counts while the
	// hero can't act (the menu is up).
	[Fact]
	public void StepsCountPressesAndBlockTimeOnlyWhileTheHeroCanAct()
	{
		Hero hero = Game.Start();
		Tutorial t = hero.ui.tutorial;
		// Moves made while the menu is up must not count, so the step stays at 0.
		hero.ui.massiveGui.SlideUp();
		Game.Frames(30);
		Press(KeyCode.A);
		Press(KeyCode.D);
		Assert.Equal(0, t.position);
		Press(KeyCode.Escape);
		Game.Frames(30);
		Press(KeyCode.A);
		Press(KeyCode.D);
		// Four jumps are not enough; the fifth moves on to blocking.
		Press(KeyCode.Space, 4);
		Assert.Equal(1, t.position);
		Press(KeyCode.Space);
		// 30 frames of K and then 10 frames released stay at step 2; the next 35 frames complete
		// the block.
		Game.Frames(30, KeyCode.K);
		Game.Frames(10);
		Assert.Equal(2, t.position);
		Game.Frames(35, KeyCode.K);
		Assert.Equal(3, t.position);
		hero.transform.position += new Vector3(4, 0, 0);
		// Three attacks leave the step at 3; the fourth moves it on.
		Press(KeyCode.J, 3);
		Assert.Equal(3, t.position);
		Press(KeyCode.J);
		Assert.Equal(4, t.position);
		Assert.Empty(Game.Errors);
	}

	// Finished before: the tutorial stays off; the menu's Tutorial item shows it again from the start.
	[Fact]
	public void AFinishedTutorialStaysOffUntilTheMenuShowsIt()
	{
		Game.Start();
		// The flag is set before the scene reloads, so the new tutorial finds it at start.
		PlayerPrefs.SetInt("FinishedTutorial", 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Game.Frames(60);
		// The reload replaces the earlier hero, so it is fetched again.
		Hero hero = Hero.GetHero();
		Tutorial t = hero.ui.tutorial;
		Assert.False(t.enabled);
		Assert.Equal("", t.instructionText.text);
		MassiveGui mg = hero.ui.massiveGui;
		// Opens the menu, selects the item whose text contains "Tutorial" and confirms it with
		// Return.
		mg.SlideUp();
		mg.mainCat.SetAsCurrentCategory();
		mg.mainCat.SetSelectedItem(mg.mainCat.items.First(i => i.textOrig.Contains("Tutorial")));
		Press(KeyCode.Return);
		Assert.True(t.enabled);
		Assert.Equal(0, t.position);
		Assert.Equal("Welcome to Tallowmere.  To move, press A and D.", Plain(t.instructionText.text));
		Assert.Empty(Game.Errors);
	}

	// The fade lasts a second of real time also when the game runs at another speed (Double Speed challenge).
	[Fact]
	public void TheFadeLastsASecondAtAnyGameSpeed()
	{
		Hero hero = Game.Start();
		Tutorial t = hero.ui.tutorial;
		// At timeScale 2 a fade on scaled time would be over within the first 30 frames, so being
		// still partway after 31 shows it runs on real time.
		Time.timeScale = 2;
		t.BeginFadingOut();
		Game.Frames(31);
		Assert.True(t.enabled);
		Assert.InRange(t.instructionText.color.a, 0.1f, 0.9f);
		Game.Frames(30);
		Assert.False(t.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
	}
}
