// Conversations and the home town's people: talking from the start, the endings and events that act,
// Versionia's version talk, the Scorekeeper's greeting, and Lil Wizard's pad setup station.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ConversationTests
{
	// Stands the hero at a speaker in the home room and presses Interact.
	static void TalkAt(Hero hero, float x, float y)
	{
		hero.transform.position = new Vector3(x, y, 0);
		// Two idle frames let the move take effect before Interact is pressed.
		Game.Frames(2);
		Game.Frames(1, KeyCode.E);
	}

	// Lets the speaker's bubble finish typing, then presses a key to go on.
	static void Next(Hero hero)
	{
		Conversation c = hero.currentConversation;
		// Waits until the bubble's shown text equals its full words, capped at 400 frames so a
		// bubble that never completes cannot hang the test.
		for (int i = 0; i < 400 && !(c.currentSpeechBubble && c.currentSpeechBubble.text.text == c.currentSpeechBubble.words); i++)
			Game.Frames(1);
		Game.Frames(1, KeyCode.Return);
	}

	[Fact]
	public void TheHeroTalksToOldManMazaarLineByLine()
	{
		Hero hero = Game.Start();
		TalkAt(hero, 6, 9);
		Assert.NotNull(hero.currentConversation);
		Next(hero);
		// Compares the last log line with its white colour tags removed, so only the speaker and
		// the words count.
		Assert.Equal("Old Man Mazaar:  Legend says these solidified demons still thirst for blue souls.", Game.LogLines(hero)[Game.LogLines(hero).Count - 1].Replace("<color=#ffffff>", "").Replace("</color>", ""));
		Next(hero);
		Next(hero);
		// Two more lines end the talk, and that clears currentConversation.
		Assert.Contains(Game.LogLines(hero), l => l.EndsWith("...try touching a demon and see what happens."));
		Assert.Null(hero.currentConversation);
		Assert.Empty(Game.Errors);
	}

	// The hero dies between two of the old man's lines, with no bubble up: the talk ends.
	[Fact]
	public void TheTalkEndsWhenTheHeroDiesBetweenLines()
	{
		Hero hero = Game.Start();
		TalkAt(hero, 6, 9);
		Conversation c = hero.currentConversation;
		Next(hero);
		// Just after Next there is no bubble, and the death below falls in that gap.
		Assert.Null(c.currentSpeechBubble);
		hero.health = 0;
		Game.Frames(5);
		Assert.Null(hero.currentConversation);
		// Death both clears the hero's conversation and disables the Conversation component.
		Assert.False(c.enabled);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void EndingsOpenTheChallengesAndTheShop()
	{
		Hero hero = Game.Start();
		// The speaker at (9, 3) opens the challenges category only on the third line; after
		// Escape, the one at (6, -3) opens the merchant's main category after a single line.
		TalkAt(hero, 9, 3);
		Next(hero);
		Next(hero);
		Assert.False(hero.ui.massiveGui.gameObject.activeSelf);
		Next(hero);
		Assert.Equal(hero.ui.massiveGui.challengesCat, hero.ui.massiveGui.currentCategory);
		Game.Frames(30);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(30);
		TalkAt(hero, 6, -3);
		Next(hero);
		Assert.Equal(hero.homeTownMerchant.mainCat, hero.ui.massiveGui.currentCategory);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void VersioniaTellsTheVersionFromTheWebFile()
	{
		Hero hero = Game.Start();
		VersionChecker checker = hero.levelCreator.versionChecker;
		Versionia versionia = (Versionia)((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.versionia)).GetComponent(typeof(Versionia));
		string file = Path.Combine(Application.persistentDataPath, "latest.txt");
		// Writes or deletes latest.txt, points the checker at it through a file URL with
		// latestVersion reset to -1, runs Start and Update once, and joins the rebuilt sentences
		// with '|'.
		Func<string, string> says = contents => {
			if (contents != null)
				File.WriteAllText(file, contents);
			else
				File.Delete(file);
			checker.latestVersion = -1;
			checker.latestVersionUrl = "file://" + file;
			checker.Start();
			checker.Update();
			versionia.PrepareConversation();
			return string.Join("|", versionia.conversation.sentences.ConvertAll(s => s.words));
		};
		// A higher number gives the update line and a mark 0.2 above the talking point; the
		// running version, trailing newline and all, gives no mark; a missing file leaves -1 and a
		// single line.
		Assert.Contains("You're using version 303.  Version 400 has been released.", says("400"));
		Assert.Equal(400, checker.latestVersion);
		ExclamationMark mark = versionia.conversation.exclamationMark;
		Assert.True(mark.gameObject.activeSelf);
		Assert.Equal(versionia.talkingPoint.transform.position + new Vector3(0, 0.2f, 0), mark.transform.position);
		Assert.StartsWith("Cellular reception", says("303\n"));
		Assert.Null(versionia.conversation.exclamationMark);
		Assert.Equal("I wish this dungeon had Internet access.", says(null));
		Assert.Equal(-1, checker.latestVersion);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void VersioniaMarksHerNewsWhenShowingUpWithANewerVersionOut()
	{
		Hero hero = Game.Start();
		// latestVersion is set before Versionia exists, so the mark must be raised when she is
		// created.
		hero.levelCreator.versionChecker.latestVersion = 310;
		Versionia versionia = (Versionia)((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.versionia)).GetComponent(typeof(Versionia));
		Assert.Empty(Game.Errors);
		Assert.True(versionia.conversation.exclamationMark.gameObject.activeSelf);
	}

	[Fact]
	public void TheScorekeeperGreetsByTheHourAndTheBestRoom()
	{
		Hero hero = Game.Start();
		// The best room comes from PlayerPrefs; the greeting follows the local hour: 6 to 11
		// morning, 12 to 17 afternoon, otherwise evening, so 18 gives evening.
		PlayerPrefs.SetInt("highScoreRoomNumber", 7);
		TalkAt(hero, -3, 9);
		Next(hero);
		Next(hero);
		int hour = DateTime.Now.Hour;
		Assert.Contains(Game.LogLines(hero), l => l.EndsWith(":  Good " + (hour >= 6 && hour < 12 ? "morning" : hour >= 12 && hour < 18 ? "afternoon" : "evening") + ", sir."));
		Assert.EndsWith(":  On your best run, you reached Room 7.", Game.LogLines(hero)[Game.LogLines(hero).Count - 1]);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void LadyTAwardsSoulsForHerBannerOnce()
	{
		Hero hero = Game.Start();
		// Builds and equips a banner by hand and remembers the item held before it, as picking up
		// a banner does.
		FlagBanner flag = (FlagBanner)new GameObject("FlagBanner").AddComponent(typeof(FlagBanner));
		flag.Init(hero);
		hero.inventoryItemHeldBeforePickingUpFlag = hero.inventory.equippedItem;
		hero.inventory.items.Add(flag);
		hero.inventory.equippedItem = flag;
		TalkAt(hero, 3, 3);
		Next(hero);
		Assert.True(flag.hasBeenTurnedIn);
		Assert.NotNull(hero.currentConversation);
		// After 120 frames the talk has ended, and each counter has risen by one.
		Game.Frames(120);
		Assert.Null(hero.currentConversation);
		Assert.Equal(1, hero.flagsTurnedIn);
		Assert.Equal(1, hero.eventsCompleted);
		Assert.NotSame(flag, hero.inventory.equippedItem);
		// Equipping the turned-in banner again and talking must not count it a second time.
		hero.inventory.equippedItem = flag;
		TalkAt(hero, 3, 3);
		Next(hero);
		Game.Frames(120);
		Assert.Equal(1, hero.flagsTurnedIn);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ThePadStationLearnsEachButtonAndSavesThem()
	{
		Hero hero = Game.Start();
		ControllerSetup station = (ControllerSetup)GameObject.Find("XboxButtonsController").GetComponent(typeof(ControllerSetup));
		ControllerButtons layout = (ControllerButtons)station.GetComponentInChildren(typeof(ControllerButtons));
		// The buttons start at zero scale and grow after the hero has stood at the station for 30
		// frames.
		Assert.Equal(Vector3.zero, layout.buttons[0].transform.localScale);
		hero.transform.position = station.transform.position;
		Game.Frames(30);
		Assert.NotEqual(Vector3.zero, layout.buttons[0].transform.localScale);
		Game.Frames(1, KeyCode.E);
		// Talking at the station disables the camera container until setup ends.
		Assert.False(hero.ui.cameraContainer.enabled);
		for (int i = 0; i < 16; i++)
		{
			// For each of 16 buttons, waits up to 60 frames for a bubble ending in a full stop,
			// then presses the next joystick button.
			for (int f = 0; f < 60 && !(station.lilWizard.conversation.currentSpeechBubble && station.lilWizard.conversation.currentSpeechBubble.text.text.EndsWith(".")); f++)
				Game.Frames(1);
			Game.Frames(1, KeyCode.JoystickButton0 + i);
		}
		Assert.Null(hero.currentConversation);
		Assert.Equal("JoystickButton8", PlayerPrefs.GetString("Player1_PS3Controller_A"));
		Assert.Equal("JoystickButton15", PlayerPrefs.GetString("Player1_PS3Controller_RS"));
		Assert.True(hero.ui.cameraContainer.enabled);
		Assert.True(station.GetComponent<BoxCollider2D>().enabled);
		Assert.Empty(Game.Errors);
	}
}
