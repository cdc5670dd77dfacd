/*
 * Drives the pause menu with keys and checks its categories, texts and saved PlayerPrefs. Press
 * holds a key for one frame and then adds a frame without it. Confirm opens the menu if needed,
 * jumps straight to a category and item, and confirms with Return, which skips the key navigation
 * the first test walks through. Item finds a panel item by part of its original text and throws if
 * none matches. Twenty idle frames are given after opening or closing so the slide can finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Press(KeyCode key)
	{
		Game.Frames(1, key);
		Game.Frames(1);
	}

	// Opens the menu on the category and confirms its item.
	static void Confirm(MassiveGui mg, MassiveGuiCategory cat, MassiveGuiPanelItem item)
	{
		// Slides the menu up only when it is inactive, so repeated Confirm calls reuse the menu
		// that is already open.
		if (!mg.gameObject.activeSelf)
			mg.SlideUp();
		cat.SetAsCurrentCategory();
		cat.SetSelectedItem(item);
		Press(KeyCode.Return);
	}

	static MassiveGuiPanelItem Item(MassiveGuiCategory cat, string text)
	{
		return cat.items.First(i => i.textOrig.Contains(text));
	}

	[Fact]
	public void PauseOpensTheMenuAndTheMusicLevelIsAdjustedAndSaved()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		// Escape opens the menu, and after 20 frames it is active at y 0 on the main category.
		Press(KeyCode.Escape);
		Game.Frames(20);
		Assert.True(mg.gameObject.activeSelf);
		Assert.Equal(0, mg.transform.position.y, 3);
		Assert.Same(mg.mainCat, mg.currentCategory);
		Assert.Equal("Tallowmere", mg.titleText.text);
		// Return, Down and Return lead from the main category into Options and on to Audio, with
		// the music item selected.
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("Main Menu › Options › Audio", mg.breadcrumbTrail.text.text);
		Assert.Same(mg.musicPanelItem, mg.currentCategory.selectedItem);
		// Two presses left and one right are expected to leave music at 9, saved as
		// MusicVolumeLevel and drawn as nine filled blocks and one black one.
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(9, hero.ui.vm.musicLevel);
		Assert.Equal(9, PlayerPrefs.GetInt("MusicVolumeLevel"));
		Assert.Contains("■■■■■■■■■<color=#000000>■</color>", mg.rightPanel.text.text);
		// Each Escape goes back one level, and the third closes the menu.
		Press(KeyCode.Escape);
		Assert.Equal("Options", mg.titleText.text);
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Game.Frames(20);
		Assert.False(mg.gameObject.activeSelf);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void HeldKeysRepeatAfterAPauseThenSteadilyAndTheListWraps()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		Press(KeyCode.I);
		Assert.Same(mg.inventoryCat, mg.currentCategory);
		Game.Frames(20);
		MassiveGuiCategory cat = mg.mainCat;
		cat.SetAsCurrentCategory();
		// Holding S for 15 frames (0.25 s) gives only the first press, moving from index 0 to 1.
		// The extra frame releases the key.
		Game.Frames(15, KeyCode.S);	// 0.25 s: the press only
		Assert.Equal(1, cat.items.IndexOf(cat.selectedItem));
		Game.Frames(1);
		// Held for 30 frames (0.5 s), S moves once on the press and then repeats at about 0.27,
		// 0.35 and 0.43 s, so four moves take the index from 1 to 5.
		Game.Frames(30, KeyCode.S);	// the press, at 0.27 s, then every 0.08 s
		Assert.Equal(5, cat.items.IndexOf(cat.selectedItem));
		Game.Frames(1);
		// Ten frames of W is only the press, moving from 5 to 4.
		Game.Frames(10, KeyCode.W);
		Assert.Equal(4, cat.items.IndexOf(cat.selectedItem));
		// Up from the first item wraps to the last.
		cat.SetSelectedItem(cat.items[0]);
		Press(KeyCode.UpArrow);
		Assert.Same(cat.items.Last(), cat.selectedItem);
		Press(KeyCode.I);
		Game.Frames(20);
		Assert.False(mg.gameObject.activeSelf);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void LongListsArePagedAroundTheSelectedItem()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		MassiveGuiCategory cat = mg.autoEquipCat;
		Confirm(mg, cat, cat.items[0]);
		// The auto-equip list has 27 items split into two pages: the first item is shown, the last
		// is hidden, and the indicator marks page one.
		Assert.Equal(27, cat.items.Count);
		Assert.True(cat.items[0].gameObject.activeSelf);
		Assert.False(cat.items.Last().gameObject.activeSelf);
		Assert.Equal("• <color=#545454>•</color> ", mg.leftPanel.pageIndicator.text);
		// Up from the first item wraps to the last, which turns to page two.
		Press(KeyCode.UpArrow);
		Assert.False(cat.items[0].gameObject.activeSelf);
		Assert.True(cat.items.Last().gameObject.activeSelf);
		Assert.Equal("<color=#545454>•</color> • ", mg.leftPanel.pageIndicator.text);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void OptionsAreWrittenToPlayerPrefs()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		MassiveGuiCategory input = mg.upDownNavigatesWeaponWheelPanelItem.transform.parent.GetComponent<MassiveGuiCategory>();
		// Each Confirm flips one option. The saved values expected are 1 for
		// UpDownNavigatesWeaponWheel and -1 for the controller and auto-equip options.
		Confirm(mg, input, mg.upDownNavigatesWeaponWheelPanelItem);
		Assert.Equal(1, PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel"));
		Confirm(mg, input, mg.autoSelectControllerInputPanelItem);
		Assert.Equal(-1, PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected"));
		Confirm(mg, input, Item(input, "Invert D-Pad X"));
		Assert.True(hero.input.invertDPadXAxis);
		Assert.Contains("✓", Item(input, "Invert D-Pad X").text.text);
		Confirm(mg, mg.autoEquipCat, mg.autoEquipCat.items[0]);
		Assert.Equal(-1, PlayerPrefs.GetInt("AutoEquipBetterLoot"));
		Confirm(mg, mg.autoEquipCat, Item(mg.autoEquipCat, "Crit Chance"));
		Assert.Equal((int)EquipmentAttributeType.CritChance, PlayerPrefs.GetInt("ChosenItemComparisonAttributeType"));
		// Main, then Options, then Video, then Anti-aliasing: its third choice is expected to
		// store 4.
		MassiveGuiCategory aa = Item(Item(mg.mainCat, "Options").categoryToActivate, "Video").categoryToActivate;
		Confirm(mg, aa, Item(aa, "Anti-aliasing").categoryToActivate.items[2]);
		Assert.Equal(4, PlayerPrefs.GetInt("AntiAliasingAmount"));
		// decals: right stops at 10 notches, confirm wraps to 0
		MassiveGuiCategory game = mg.decalLimitPanelItem.transform.parent.GetComponent<MassiveGuiCategory>();
		Confirm(mg, game, mg.decalLimitPanelItem);
		Press(KeyCode.D);
		Press(KeyCode.D);
		Assert.Equal(10, PlayerPrefs.GetInt("DecalLimitNotches"));
		Press(KeyCode.Return);
		Assert.Equal(0, PlayerPrefs.GetInt("DecalLimitNotches"));
		// The level creator's limit follows the pref at once, so 0 notches gives a decal limit of
		// 0.
		Assert.Equal(0, hero.levelCreator.decalLimit);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void PunishmentsToggleOnAndOff()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		Punisher punisher = hero.ui.punisher;
		// The sixth punishment item is No healing potions. Confirming it turns it on, adds a check
		// mark to its shadow text, counts 1 of 14 and shows the activated alert.
		MassiveGuiPanelItem item = punisher.punishmentsCat.items[5];
		Confirm(mg, punisher.punishmentsCat, item);
		Assert.True(item.punishment.isEnabled);
		Assert.True(punisher.finalPunishments.NoHealingPotions());
		Assert.StartsWith("✓ No healing potions", item.textShadow.text);
		Assert.Equal("Punishments (1 / 14)", punisher.punishmentsCat.breadcrumbName);
		Assert.Contains("Punishment ACTIVATED.", mg.alert.text.text);
		// Return again turns it off and leaves the item's plain text.
		Press(KeyCode.Return);
		Assert.False(punisher.finalPunishments.NoHealingPotions());
		Assert.Equal("No healing potions", item.textOrig);
		Assert.Contains("DEACTIVATED", mg.alert.text.text);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AChallengeStartsANewDungeonWithTheChallengeCurrent()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		MassiveGuiPanelItem item = Item(mg.challengesCat, "100 Health");
		// Confirming a challenge leaves a QUICK_RESTART object and makes the challenge current.
		// After 120 frames a new hero exists with that challenge's 100 max health and caption.
		Confirm(mg, mg.challengesCat, item);
		Assert.NotNull(GameObject.FindWithTag("QUICK_RESTART"));
		Assert.Same(item.challenge, ChallengeManager.Get().currentChallenge);
		Game.Frames(120);
		Hero newHero = Hero.GetHero();
		Assert.NotSame(hero, newHero);
		Assert.Equal(ChallengeType.OneHundredHealthChallenge, ChallengeManager.Get().currentChallenge.type);
		Assert.Equal(100, newHero.maxHealth);
		Assert.Equal("100 Health Challenge", newHero.ui.challengeInfo.GetComponent<GUIText>().text);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void NewGamesRestartTheDungeonOrGoToTheCoopSetup()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		Confirm(mg, mg.newGameCat, mg.newGameCat.items[0]);
		// The first new-game item sets the level creator to CreatingLevel, and after 120 frames
		// the hero has been replaced.
		Assert.Equal(LevelCreatorState.CreatingLevel, hero.levelCreator.state);
		Game.Frames(120);
		Assert.NotSame(hero, Hero.GetHero());
		Assert.NotNull(GameObject.Find("/LevelCreator"));
		Assert.Empty(Game.Errors);

		// co-op games go to the co-op setup (whose own work is another job's)
		foreach (int i in new int[] { 1, 2 })
		{
			hero = Game.Start();
			mg = hero.ui.massiveGui;
			// Items 1 and 2 both lead to the co-op setup, and only item 2 leaves an object tagged
			// KEYBOARD_COOP.
			Confirm(mg, mg.newGameCat, mg.newGameCat.items[i]);
			Assert.Empty(Game.Errors);
			Game.Frames(120);
			Assert.NotNull(GameObject.Find("/LocalCoopSetup"));
			Assert.Equal(i == 2, GameObject.FindWithTag("KEYBOARD_COOP") != null);
		}
	}

	[Fact]
	public void TipsAreListedAndCountedUnreadUntilShown()
	{
		Hero hero = Game.Start();
		MassiveGui mg = hero.ui.massiveGui;
		// Three tips start unread. Opening the news item counts one as shown, so the count drops
		// to 2, and the first tip opens the right panel.
		Assert.Equal(3, mg.newsCat.items.Count);
		Assert.Equal("Tips & Tricks... (3 new)", mg.newsPanelItem.textOrig);
		Confirm(mg, mg.mainCat, mg.newsPanelItem);
		Assert.Same(mg.newsCat, mg.currentCategory);
		Assert.Equal("Tips & Tricks... (2 new)", mg.newsPanelItem.textOrig);
		Assert.StartsWith("Every kitten", mg.rightPanel.text.text);
		Assert.Empty(Game.Errors);
	}
}
