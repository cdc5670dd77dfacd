// What the screen says: the combat log and its overlay, floating text, the font scale.
using UnityEngine;
using Xunit;

public class ScreenTextTests
{
	/// <summary>
	/// Returns the text of the GUIText on the component's object.
	/// </summary>
	static string Shown(Component c)
	{
		return c.GetComponent<GUIText>().text;
	}

	[Fact]
	public void HoldingTabShowsTheWholeLogFullScreenAndReleasingHidesIt()
	{
		Hero hero = Game.Start();
		CombatLog log = hero.ui.combatLog;
		// The first log line is the welcome line.
		Assert.StartsWith("Welcome to Tallowmere", Game.LogLines(hero)[0]);
		// Holding Tab for three frames opens the log, whose text puts a newline before each entry.
		Game.Frames(3, KeyCode.Tab);
		Assert.True(log.gameObject.activeSelf);
		Assert.Contains("\nWelcome to Tallowmere version 303", Shown(log));
		// The times column starts with a newline and then a clock near zero.
		Assert.StartsWith("\n00:00:0", log.times.text);
		// The background spans the full screen width, and the room name is hidden while the log is
		// open.
		Assert.Equal(Screen.width, log.background.pixelInset.width);
		Assert.False(hero.ui.roomName.activeInHierarchy);
		// One frame without Tab closes the log and shows the room name again.
		Game.Frames(1);
		Assert.False(log.gameObject.activeSelf);
		Assert.Equal("Home", Shown(hero.ui.roomName.transform));
		Assert.True(hero.ui.roomName.activeInHierarchy);
		Assert.Empty(Game.Errors);
		// With the time scale at 0, Tab no longer opens the log.
		Time.timeScale = 0;
		Game.Frames(3, KeyCode.Tab);
		Assert.False(log.gameObject.activeSelf);
	}

	[Fact]
	public void NamesGiveTheirColoursAndPortraits()
	{
		Hero hero = Game.Start();
		CombatLog log = hero.ui.combatLog;
		Assert.Equal(FireMage.fontColor, CombatLog.GetHexColorFromString("Fire Mage"));
		// Another name that maps to RhinoCat's colour.
		Assert.Equal(RhinoCat.fontColor, CombatLog.GetHexColorFromString("Mr Bigguns"));
		Assert.Equal("<color=" + Ogre.fontColor + ">Ogre</color>", CombatLog.FormatStringWithColorTag("Ogre"));
		// A name with no colour of its own gets #ffffff.
		Assert.Equal("<color=#ffffff>Bat</color>", CombatLog.FormatStringWithColorTag("Bat"));
		Assert.Equal("<color=#d80000>-5 Health</color>", CombatLog.WrapTextWithDamageReceivedColor(FloatingText.FormatDamageForText(5)));
		// The left texture type returns the left variant, 0 returns the plain one, and a name with
		// no texture gives null.
		Assert.Same(log.archerTextureLeft, log.GetTextureFromString("Archer", CombatLog.TextureType_Left));
		Assert.Same(log.archerTexture, log.GetTextureFromString("Archer", 0));
		Assert.Null(log.GetTextureFromString("Bat", 0));
	}

	[Fact]
	public void TheOpenLogKeepsTheLastFiftyLinesAndRedrawsEdits()
	{
		Hero hero = Game.Start();
		CombatLog log = hero.ui.combatLog;
		// The log is opened first so that the additions are drawn.
		Game.Frames(1, KeyCode.Tab);
		for (int i = 1; i <= 60; i++)
			log.AddEntryWithTextures("line " + i, log.coinTexture, null, null);
		Assert.Equal(50, log.events.Count);
		Assert.Equal("line 11", log.events[0].description);
		Assert.EndsWith("\nline 60", Shown(log));
		// The first icon group shows the coin texture given with each entry.
		Assert.True(log.iconGroups[0].icon1.gameObject.activeSelf);
		log.EditLastEntry("You picked up 2 Coins.");
		Assert.Equal(50, log.events.Count);
		Assert.EndsWith("\nline 59\nYou picked up 2 Coins.", Shown(log));
		log.isLocked = true;
		// A locked log refuses new entries, returning null and keeping the last entry.
		Assert.Null(log.AddEntry("after death"));
		Assert.Equal("You picked up 2 Coins.", log.GetLastEntry());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void FloatingTextGrowsFadesAndReturnsToThePool()
	{
		Hero hero = Game.Start();
		FloatingText.CreateFloatingText(hero.transform.position, "+5 Coins", FloatingText.CoinColor, 17, hero);
		// The floating text is found among the pool's objects.
		FloatingText f = hero.ui.poolManager.pooledObjects.Find(o => o.GetComponent<FloatingText>()).GetComponent<FloatingText>();
		Assert.Equal("+5 Coins", f.text.text);
		// It starts at font size 1 and reaches the requested 17 after 12 frames.
		Assert.Equal(1, f.text.fontSize);
		Game.Frames(12);
		Assert.Equal(17, f.text.fontSize);
		Assert.Equal(FloatingText.CoinColor, f.text.color);
		Game.Frames(30);
		// At 42 frames it is still active but fading, with alpha below 0.9; by 62 frames it is
		// inactive, back in the pool.
		Assert.True(f.gameObject.activeSelf);
		Assert.True(f.text.color.a < 0.9f);
		Game.Frames(20);
		Assert.False(f.gameObject.activeSelf);
		GameObject anchor = f.anchor;
		// Creating another floating text reuses the same pooled object and its anchor.
		FloatingText.CreateFloatingText(hero.transform.position, "Low health!", Color.white, FloatingText.WarningFontSize, hero);
		Assert.True(f.gameObject.activeSelf);
		Assert.Equal("Low health!", f.text.text);
		Assert.Same(anchor, f.anchor);
		Assert.Equal(0.8f, f.duration);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void PadPlayersSeeTheirPadsButtonGlyph()
	{
		Hero hero = Game.Start();
		FontManager fm = hero.ui.fontManager;
		InteractionText it = hero.ui.interactionText;
		hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Xbox;
		// Player one uses an Xbox pad, so the PS3 cross material passed in becomes the Xbox A
		// material; the font is cleared and the text turns into a quad tag.
		fm.AssignMaterialToGuiText(fm.ps3CrossMaterial, it.controllerButton, hero);
		Assert.Same(fm.xboxAMaterial, it.controllerButton.material);
		Assert.Null(it.controllerButton.font);
		Assert.StartsWith("<quad material=1", it.controllerButton.text);
		// Passing null restores the default font and empties the text.
		fm.AssignMaterialToGuiText(null, it.controllerButton, hero);
		Assert.Same(fm.defaultFont, it.controllerButton.font);
		Assert.Equal("", it.controllerButton.text);
		// For this hero, UpdateButtonMaterial picks the Xbox X material and leaves the base
		// GUIText without a material.
		it.UpdateButtonMaterial(hero);
		Assert.Same(fm.xboxXMaterial, it.controllerButton.material);
		Assert.Null(it.GetComponent<GUIText>().material);
	}

	[Fact]
	public void FontScaleCyclesOneTwoThreeAndIsSaved()
	{
		Hero hero = Game.Start();
		FontSizeHelper helper = hero.ui.fontSizeHelper;
		// Starting from scale 1, each increment steps to 2, then 3, then back to 1.
		int[] expected = { 2, 3, 1 };
		foreach (int scale in expected)
		{
			helper.IncrementFontSize();
			Assert.Equal(scale, FontSizeHelper.fontScale);
			Assert.Equal(scale, PlayerPrefs.GetInt("FontScale"));
			Assert.Equal(16 * scale, hero.ui.roomName.GetComponent<GUIText>().fontSize);
			// Worked: scale 2 gives a room name font of 32, a background height of -(32 + 17) =
			// -49 and a title font of 64.
			Assert.Equal(-(16 * scale + 17), hero.ui.roomName.GetComponent<RoomNumber>().background.pixelInset.height);
			Assert.Equal(32 * scale, hero.ui.massiveGui.titleText.fontSize);
		}
		// Rescaling keeps the room name text unchanged.
		Assert.Equal("Home", hero.ui.roomName.GetComponent<GUIText>().text);
		Assert.Empty(Game.Errors);
	}
}
