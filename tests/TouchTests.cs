using System.Linq;
using UnityEngine;
using Xunit;

public class TouchTests
{
	// Starts the game as a phone build would (the touch controls on), on a screen of that size;
	// Finish gives back the desktop platform and screen.
	static Hero StartOnPhone(int width = 1280, int height = 720)
	{
		// The platform and screen are set before Game.Start, so the touch controls come up on.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = width;
		Screen.height = height;
		return Game.Start();
	}

	static void Finish()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		Screen.width = 1280;
		Screen.height = 720;
		Input.Reset();
	}

	// A finger put down for one frame: the one-frame flags the button area raised, then lifted.
	static string Tap(Hero hero, float x, float y)
	{
		// Tap uses finger 9, so it can't end the drag held on finger 1.
		Input.SetTouch(9, new Vector2(x, y));
		Game.Frames(1);
		MobileButtonArea m = hero.mobileButtonArea;
		// The triangle flags are left out, and no raised flag gives "".
		string down = string.Join(" ", typeof(MobileButtonArea).GetFields().Where(f => f.FieldType == typeof(bool) && f.Name.EndsWith("Down") && f.Name != "triangleDown" && (bool)f.GetValue(m)).Select(f => f.Name));
		Input.EndTouch(9);
		Game.Frames(1);
		return down;
	}

	// Beside the locked block of the home room (a phone has no VSync terminal), a key in hand.
	static void StandAtTheLockedBlock(Hero hero)
	{
		GameObject trigger = EngineHost.AllObjects().First(g => g.activeInHierarchy && g.tag == "LockedBlock" && ((Collider2D)g.GetComponent(typeof(Collider2D))).enabled);
		// The hero stands 2 units left of the block, with a key for the interaction.
		hero.transform.position = new Vector3(trigger.transform.parent.position.x - 2, hero.transform.position.y, 0);
		hero.smallKeys = 1;
		Game.Frames(2);
		Assert.True(hero.mobileButtonArea.interactImage.gameObject.activeSelf);
	}

	static void Drag(float x, float y)
	{
		Input.SetTouch(1, new Vector2(x, y));
		Game.Frames(1);
	}

	[Fact]
	public void OnAPhoneTheHeroJumpsWalksAndPausesByTouch()
	{
		try
		{
			Hero hero = StartOnPhone();
			int jumps = hero.stats.jumps;
			// The point (1200, 100) is right of 0.855W (1094.4) and below 0.32H (230.4), so it
			// jumps.
			Input.SetTouch(0, new Vector2(1200, 100));
			Game.Frames(10);
			Input.EndTouch(0);
			Game.Frames(2);
			Assert.Equal(jumps + 1, hero.stats.jumps);

			float x = hero.transform.position.x;
			Drag(300, 200);
			// A drag of 40 px passes half the 64 px threshold, so the hero walks right.
			Drag(340, 200);
			Game.Frames(30);
			Input.EndTouch(1);
			Game.Frames(2);
			Assert.True(hero.transform.position.x > x + 1);
			Assert.Equal("Attack", hero.mobileButtonArea.bottomLeftText.text);

			// The point x 590 falls in the bottom strip's pause region, 537.6 to 640.
			Tap(hero, 590, 30);
			Game.Frames(30);
			Assert.True(hero.ui.massiveGui.gameObject.activeSelf);
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}

	[Fact]
	public void OnAPhoneTheWheelStaysOpenUntilItsCloseButtonIsTapped()
	{
		try
		{
			Hero hero = StartOnPhone();
			// The point x 800 falls in the wheel region, 742.4 to 844.8.
			Tap(hero, 800, 10);
			Game.Frames(30);
			Assert.True(hero.ui.weaponWheel.IsActive());
			Tap(hero, 900, 600);	// up and right of the disc's middle: the second slot
			Assert.Same(hero.ui.weaponWheel.slots[1].correspondingInventoryItem, hero.inventory.equippedItem);
			Tap(hero, 700, 10);
			Game.Frames(30);
			Assert.False(hero.ui.weaponWheel.wheelObjectRectTransform.gameObject.activeSelf);
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}

	[Fact]
	public void OffAPhoneTheTouchControlsAreOff()
	{
		try
		{
			Hero hero = Game.Start();
			MobileButtonArea area = EngineHost.AllObjects().First(g => g.name == "MobileButtonArea").GetComponent(typeof(MobileButtonArea)) as MobileButtonArea;
			Assert.Null(hero.mobileButtonArea);
			Assert.Null(hero.mobileMovementArea);
			Assert.False(area.panel.activeSelf || area.iconsContainer.activeSelf || area.trianglePanel.activeSelf);
			int jumps = hero.stats.jumps;
			// Without the touch controls, a tap on the jump region does nothing.
			Input.SetTouch(0, new Vector2(1200, 100));
			Game.Frames(5);
			Assert.Equal(jumps, hero.stats.jumps);
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}

	[Fact]
	public void EachRegionOfTheScreenIsItsOwnButton()
	{
		try
		{
			Hero hero = StartOnPhone();
			hero.ui.prefabMaster.enabled = false;	// the menu stays shut on pause and inventory
			Assert.False(hero.mobileButtonArea.screenIsFourThree);
			// the bottom strip (y up to 0.1H = 72): next item 0.34-0.42W, pause -0.5W, inventory -0.58W, wheel -0.66W
			Assert.Equal("", Tap(hero, 435, 50));
			Assert.Equal("nextItemDown", Tap(hero, 436, 72));
			Assert.Equal("", Tap(hero, 436, 73));
			Assert.Equal("nextItemDown", Tap(hero, 537, 10));
			Assert.Equal("pauseDown", Tap(hero, 538, 10));
			Assert.Equal("showInventoryDown", Tap(hero, 640, 10));
			Assert.Equal("showInventoryDown", Tap(hero, 742, 10));
			Assert.Equal("wheelDown", Tap(hero, 743, 10));
			Tap(hero, 700, 10);	// the open wheel's close button
			Assert.Equal("wheelDown", Tap(hero, 844, 10));
			Tap(hero, 700, 10);
			// the left edge (up to 0.2W) at the top quarter: next item
			Assert.Equal("nextItemDown", Tap(hero, 256, 540));
			Assert.Equal("", Tap(hero, 256, 539));
			// the right half: jump right of 0.855W, attack left of it, below 0.32H; above, the shield toggle
			Assert.Equal("jumpDown", Tap(hero, 1095, 230));
			Assert.Equal("attackDown", Tap(hero, 1094, 230));
			// The point x 641 is just right of the middle and y 73 just above the strip, so it
			// attacks.
			Assert.Equal("attackDown", Tap(hero, 641, 73));
			Assert.Equal("shieldDown", Tap(hero, 900, 231));
			Assert.True(hero.mobileButtonArea.shield);
			Assert.Equal("", Tap(hero, 900, 400));	// a second tap lowers it
			Assert.False(hero.mobileButtonArea.shield);
			Tap(hero, 900, 400);
			Tap(hero, 700, 100);	// attacking lowers the shield
			Assert.False(hero.mobileButtonArea.shield);
			// at something to interact with, the top of the right half interacts (from 0.66H)
			StandAtTheLockedBlock(hero);
			Assert.Equal("interactDown", Tap(hero, 700, 476));
			// Interacting at the locked block spends the key.
			Assert.Equal(0, hero.smallKeys);
			Assert.Equal("shieldDown", Tap(hero, 700, 475));
		}
		finally { Finish(); }
	}

	[Fact]
	public void AFourThreeScreenRaisesThePanelAndMovesTheBoundaries()
	{
		try
		{
			Hero hero = StartOnPhone(1024, 768);
			MobileButtonArea area = hero.mobileButtonArea;
			Assert.True(area.screenIsFourThree);
			Assert.Equal(0.58f, area.interactPanel.anchorMin.y);
			Assert.Equal(0.29f, ((RectTransform)area.panel.transform).anchorMax.y);
			// 192 is a quarter of the 768 height.
			Assert.Equal(192f, area.movementArea.movementTriangles.anchoredPosition.y);
			hero.ui.prefabMaster.enabled = false;
			// jump and attack reach up to 0.29H (222.7), the interact button down to 0.58H (445.4)
			Assert.Equal("jumpDown", Tap(hero, 1000, 222));
			Assert.Equal("shieldDown", Tap(hero, 1000, 223));
			StandAtTheLockedBlock(hero);
			// 0.58 × 768 = 445.44, so y 446 is the first pixel that interacts.
			Assert.Equal("interactDown", Tap(hero, 800, 446));
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}

	[Fact]
	public void AThumbRollMovesAfterTheThresholdAndTurnsAfterTwiceIt()
	{
		try
		{
			Hero hero = StartOnPhone();
			MobileMovementArea move = hero.mobileMovementArea;
			// threshold 0.05W = 64 px: the first move takes half of it, a turn all of it
			Drag(300, 200);
			Drag(331, 200);
			Assert.False(move.movingRight || move.movingLeft);
			Drag(332, 200);
			Assert.True(move.movingRight);
			Assert.True(move.movementTriangles.gameObject.activeSelf);
			// From 332, 269 is 63 px back, so the hero still moves right; 268 is the full 64.
			Drag(269, 200);
			Assert.True(move.movingRight);
			Drag(268, 200);
			Assert.True(move.movingLeft && !move.movingRight);
			Game.Frames(3);
			Assert.True(move.movingLeft);
			Input.EndTouch(1);
			Game.Frames(2);
			Assert.False(move.movingLeft || move.movementTriangles.gameObject.activeSelf);
			// above the area (0.75H) a drag moves nothing
			Drag(300, 541);
			Drag(400, 541);
			Assert.False(move.movingRight);
			Input.EndTouch(1);
			// half-screen mode: left or right of 0.25W
			move.inputMode = 2;
			// 0.25 × 1280 = 320, so 319 is left and 320 is right.
			Drag(319, 100);
			Assert.True(move.movingLeft);
			Drag(320, 100);
			Assert.True(move.movingRight && !move.movingLeft);
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}

	[Fact]
	public void InTheMenuTheTrianglesMoveTheConfirmButtonActsAndTheCancelButtonCloses()
	{
		try
		{
			Hero hero = StartOnPhone();
			MassiveGui gui = hero.ui.massiveGui;
			MobileButtonArea area = hero.mobileButtonArea;
			Tap(hero, 590, 30);
			Game.Frames(30);
			Assert.True(area.trianglePanel.activeSelf && area.massiveGuiButtonsContainer.activeSelf);
			Assert.Equal("Close & Resume", area.massiveGuiCancelText.text);
			MassiveGuiPanelItem first = gui.currentCategory.selectedItem;
			Assert.Equal(first.mobileActionText, area.massiveGuiConfirmText.text);
			MassiveGuiPanelItem row = gui.currentCategory.items.First(i => i.mobileActionText == "Edit Game Options");
			Tap(hero, row.background.GetScreenRect().center.x, row.background.GetScreenRect().center.y);
			Assert.Equal(row, gui.currentCategory.selectedItem);
			Assert.Equal(row.mobileActionText, area.massiveGuiConfirmText.text);
			// The border between the two triangles lies between y 395 and 396.
			Assert.Equal("triangleDown_Down", Tap(hero, 100, 395));
			Game.Frames(10);
			Assert.Equal(gui.currentCategory.items[gui.currentCategory.items.IndexOf(row) + 1], gui.currentCategory.selectedItem);
			Assert.Equal("triangleUp_Down", Tap(hero, 100, 396));
			Game.Frames(10);
			Assert.Equal(row, gui.currentCategory.selectedItem);
			MassiveGuiCategory main = gui.currentCategory;
			// This point is the confirm button's region; the one at x 214 is cancel's.
			Assert.Equal("confirmDown", Tap(hero, 1066, 72));
			Game.Frames(30);
			Assert.NotEqual(main, gui.currentCategory);
			Assert.Equal("Back", area.massiveGuiCancelText.text);
			Assert.Equal("escapeDown", Tap(hero, 214, 72));
			Game.Frames(30);
			Assert.Equal(main, gui.currentCategory);
			// A tap in the bottom strip's inventory region shuts the menu and its touch panels.
			Tap(hero, 640, 10);
			Game.Frames(30);
			Assert.False(gui.gameObject.activeSelf || area.trianglePanel.activeSelf || area.massiveGuiButtonsContainer.activeSelf);
			Assert.Empty(Game.Errors);
		}
		finally { Finish(); }
	}
}
