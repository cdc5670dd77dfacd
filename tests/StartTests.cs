/*
 * Checks that a fresh game holds only the Home room with the level creator idle. The hero must
 * stand near a floor tile holding the axe, with the welcome line logged first and no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheHeroWakesInTheHomeRoomWithTheAxe()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		Assert.Single(lc.roomsCreated);
		Assert.Equal("Home", lc.roomsCreated[0].roomName);
		Assert.Equal(LevelCreatorState.Idle, lc.state);
		Assert.Contains(lc.floorVectors, v => Vector2.Distance(v * lc.scale, hero.transform.position) < 1.5f);
		Assert.IsType<Axe>(hero.inventory.equippedItem);
		Assert.StartsWith("Welcome to Tallowmere version 303", Game.LogLines(hero)[0]);
		Assert.Equal("Home", hero.ui.roomName.GetComponent<GUIText>().text);
		Assert.Empty(Game.Errors);
	}
}
