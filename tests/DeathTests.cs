// The death screen and the high scores.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests
{
	// The hero's health goes to 0; then a start key shows the run's lines (and saves the score), another the table.
	static Hero DieAndShowTable()
	{
		Hero hero = Game.Start();
		hero.health = 0;
		Game.Frames(150);
		Game.Frames(1, KeyCode.Space);
		Game.Frames(120);
		Game.Frames(1, KeyCode.Space);
		Game.Frames(120);
		return hero;
	}

	static HighScore Score(int rooms, int seconds)
	{
		HighScore s = new HighScore();
		s.roomsCleared = rooms;
		s.secondsPlayed = seconds;
		return s;
	}

	[Fact]
	public void TheHeroDiesTheDeathScreenTellsTheRunKeepsTheScoreAndShowsItsRowHighlighted()
	{
		Hero hero = DieAndShowTable();
		YouHaveDied death = hero.ui.youHaveDied;
		Assert.Contains("You have died.", Game.LogLines(hero).Last());
		Assert.Equal("Rooms cleared:  0", death.roomsCleared.text);
		Assert.Equal("Punishments activated:  0 / " + hero.ui.punisher.punishments.Count, death.punishmentsActivated.text);
		// High scores are kept in one file per kitten count, here 0.
		Assert.True(File.Exists(GameSaver.GetSavePath() + "/HighScoreList_KittensSacrificed_0.tallowmere"));
		Assert.Equal(death.score.secondsPlayed, FileLoader.GetHighScoreList(0).highScores.Single().secondsPlayed);
		HighScoresGUI table = hero.ui.highScoresGUI;
		Assert.True(table.gameObject.activeSelf);
		Assert.Equal("0", table.highScoreRows[0].roomsCleared.text);
		Assert.Equal(table.highlightColor, table.highScoreRows[0].roomsCleared.color);
		// An unused row shows empty text.
		Assert.Equal("", table.highScoreRows[1].roomsCleared.text);
		Assert.Empty(Game.Errors);
	}

	// Any key but Interact returns home: a new dungeon, whose High Scores menu item still lists the first run;
	// A/D switch the kitten count, Escape closes the table and time runs again.
	[Fact]
	public void ANewGameStartsAndItsTableStillHoldsTheFirstRun()
	{
		Hero first = DieAndShowTable();
		Game.Frames(1, KeyCode.Return);
		Game.Frames(120);
		Hero hero = Hero.GetHero();
		Assert.NotSame(first, hero);
		Assert.True(hero.isAlive);
		Assert.Null(GameObject.FindWithTag("QUICK_RESTART"));
		HighScoresGUI table = hero.ui.highScoresGUI;
		table.ShowHighScores(hero.kittensSacrificed);
		// Showing the table stops time.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("0", table.highScoreRows[0].roomsCleared.text);
		Assert.Equal(Color.white, table.highScoreRows[0].roomsCleared.color);
		Game.Frames(1, KeyCode.D);
		Assert.Equal(1, table.currentKittenNumber);
		Assert.Equal("", table.highScoreRows[0].roomsCleared.text);
		Game.Frames(1, KeyCode.A);
		// From 1, two presses of A go to 0 and then wrap to 9.
		Game.Frames(1, KeyCode.A);
		Assert.Equal(9, table.currentKittenNumber);
		Game.Frames(1, KeyCode.Escape);
		Assert.False(table.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Game.Errors);
	}

	// SaveScore: most rooms first, equal rooms by less time, eleven kept, one file per kitten count,
	// the new run's rank highlighted; nothing saved while the cheat lines show.
	[Fact]
	public void ScoresAreSortedElevenAreKeptPerKittenCountAndNoneWithCheats()
	{
		Hero hero = Game.Start();
		YouHaveDied death = hero.ui.youHaveDied;
		death.hero = hero;
		// Rooms i % 6 and seconds 100 - i; for example i = 11 gives 5 rooms in 89 seconds, which
		// sorts ahead of i = 5 (5 rooms in 95).
		for (int i = 0; i < 12; i++)
		{
			death.score = Score(i % 6, 100 - i);
			death.SaveScore();
		}
		death.score = Score(3, 50);
		death.score.kittensSacrificed = 2;
		death.SaveScore();
		// Reset first so the check below shows that the next save sets the highlight.
		hero.ui.highScoresGUI.rowToHighlight = -1;
		death.score = Score(4, 1);
		death.SaveScore();
		var kept = FileLoader.GetHighScoreList(0).highScores;
		// Twelve runs plus (4, 1) make thirteen. The two 0-room runs are dropped, and (3, 50) went
		// to the file for kitten count 2.
		Assert.Equal(new[] { 5, 5, 4, 4, 4, 3, 3, 2, 2, 1, 1 }, kept.Select(s => s.roomsCleared));
		Assert.Equal(new[] { 89, 95, 1, 90, 96 }, kept.Take(5).Select(s => s.secondsPlayed));
		// (4, 1) ranks fourth, which is index 3, ahead of 90 and 96 seconds.
		Assert.Equal(3, hero.ui.highScoresGUI.rowToHighlight);
		Assert.Equal(50, FileLoader.GetHighScoreList(2).highScores.Single().secondsPlayed);

		hero.ui.devConsole.cheatLines.gameObject.SetActive(true);
		death.score = Score(9, 1);
		death.SaveScore();
		// With the cheat lines showing, the 9-room run is not saved.
		Assert.Equal(5, FileLoader.GetHighScoreList(0).highScores[0].roomsCleared);
		Assert.Empty(Game.Errors);
	}
}
