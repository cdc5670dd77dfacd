using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InteractTests
{
	// The interactive object of that tag in the home room (one whose trigger is on).
	static GameObject Find(string tag)
	{
		// Several objects may share a tag, and only one with its trigger enabled is taken.
		return EngineHost.AllObjects().First(g => g.activeInHierarchy && g.tag == tag && ((Collider2D)g.GetComponent(typeof(Collider2D))).enabled);
	}

	static string Prompt(Hero hero)
	{
		// Null means no prompt is showing.
		return hero.interactionText.gameObject.activeSelf ? Regex.Replace(hero.interactionText.GetComponent<GUIText>().text, "<[^>]*>", "") : null;
	}

	static void StandAt(Hero hero, GameObject go)
	{
		hero.transform.position = go.transform.position;
		// Two frames let the trigger pick up the hero.
		Game.Frames(2);
	}

	[Fact]
	public void TheHeroUnlocksTheLockedBlockWithASmallKey()
	{
		Hero hero = Game.Start();
		GameObject trigger = Find("LockedBlock");
		Vector3 block = trigger.transform.parent.position;
		// Starting 4 to the left at the hero's height, the walk enters the trigger as play would.
		hero.transform.position = new Vector3(block.x - 4, hero.transform.position.y, 0);
		Game.Frames(20, KeyCode.D);
		Assert.Equal("[E] (Key required to unlock)", Prompt(hero));
		// The canvas copy is checked too, with its one colour tag removed.
		Assert.Equal("[E] (Key required to unlock)", hero.ui.newCanvas.singleplayerInteractionText.text.Replace("<color=#ffd800>", "").Replace("</color>", ""));
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		// Without a key, E leaves the block in place.
		Assert.Equal(block, trigger.transform.parent.position);
		hero.smallKeys = 1;
		// One frame lets the prompt notice the key.
		Game.Frames(1);
		Assert.Equal("[E] Unlock", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Game.Frames(10);
		Assert.Equal(0, hero.smallKeys);
		// Unlocking uses up the key and lifts the block.
		Assert.True(trigger.transform.parent.position.y > block.y);
		Assert.Null(Prompt(hero));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheTerminalTogglesVsyncAndTheBasketTakesKittensOnlyWithNoChallenge()
	{
		Hero hero = Game.Start();
		StandAt(hero, Find("VsyncTerminal"));
		Assert.Equal("[E] Enable VSync", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("EnableVsync"));
		Assert.Equal("[E] Disable VSync", Prompt(hero));

		PixelKittenBasket basket = (PixelKittenBasket)Find("PixelKittenBasket").GetComponent(typeof(PixelKittenBasket));
		ChallengeManager.Get().currentChallenge.type = ChallengeType.AxeChallenge;
		StandAt(hero, basket.gameObject);
		// With a challenge active the basket refuses, and max health stays 100.
		Assert.Equal("(Can't sacrifice with challenge active)", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Assert.Equal(100, hero.maxHealth);
		ChallengeManager.Get().currentChallenge.type = ChallengeType.None;
		Game.Frames(1);
		Assert.Equal("[E] Sacrifice a kitten", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Game.Frames(1);
		// One sacrifice adds 10 to max health.
		Assert.Equal(110, hero.maxHealth);
		Assert.Equal(1, hero.kittensSacrificed);
		Assert.Equal(8, basket.kittens.Count);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheElevatorGoesDownAndComesBackUp()
	{
		Hero hero = Game.Start();
		Elevator elevator = (Elevator)Find("Elevator").GetComponent(typeof(Elevator));
		float top = elevator.transform.position.y;
		StandAt(hero, elevator.buttonPanel.gameObject);
		Assert.Equal("[E] Push the button", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		Assert.False(elevator.topDoor.isOpen);
		Game.Frames(2);
		Assert.True(elevator.transform.position.y < top);
		// The elevator's offset from the top door, carried to the bottom door, gives where it
		// rests at the bottom.
		float bottom = elevator.bottomDoor.transform.position.y + (top - elevator.topDoor.transform.position.y);
		// The elevator is put 0.05 short of the stop to skip the ride, and two frames settle it to
		// within two decimals.
		elevator.transform.position = new Vector3(elevator.transform.position.x, bottom + 0.05f, 0);
		Game.Frames(2);
		Assert.Equal(bottom, elevator.transform.position.y, 2);
		Assert.True(elevator.bottomDoor.isOpen);
		// Pushing at the bottom closes that door and sends the elevator back up.
		elevator.buttonPanel.Activate(hero);
		Assert.False(elevator.bottomDoor.isOpen);
		elevator.transform.position = new Vector3(elevator.transform.position.x, top - 0.05f, 0);
		Game.Frames(2);
		Assert.Equal(top, elevator.transform.position.y, 2);
		Assert.True(elevator.topDoor.isOpen);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void InCoopTheWaypointTakesEveryHeroOnlyWhenAllStandInIt()
	{
		Hero hero = Game.Start();
		LevelCreator lc = LevelCreator.GetLevelCreator();
		WaypointManager wm = hero.ui.waypointManager;
		StandAt(hero, wm.waypointA.gameObject);
		// No prompt shows while the waypoint has no destination.
		Assert.Null(Prompt(hero));
		GameObject room = new GameObject("Room 2", typeof(AudioSource));
		wm.roomB = (LevelCreatorRoom)room.AddComponent(typeof(LevelCreatorRoom));
		wm.roomB.roomName = "Room 2";
		wm.waypointB = (Waypoint)Object.Instantiate(lc.prefabMaster.waypoint).GetComponent(typeof(Waypoint));
		wm.waypointB.transform.parent = room.transform;
		wm.waypointB.heroSpawnVector = new Vector2(30, 0);
		// The destination room is built inactive, and the transport turns it on.
		room.SetActive(false);
		Hero other = (Hero)Object.Instantiate(hero.gameObject).GetComponent(typeof(Hero));
		other.transform.position = hero.transform.position + new Vector3(6, 0, 0);
		// The copy gets its own prompt text.
		other.interactionText = (InteractionText)Object.Instantiate(hero.interactionText.gameObject).GetComponent(typeof(InteractionText));
		PlayerHud hud = hero.ui.playerHudManager.huds[0];
		Game.Frames(2);
		Assert.Equal("[E] Use waypoint", Prompt(hero));
		Game.Frames(1, KeyCode.E);
		// With only one hero in the waypoint nothing starts, and that hero's HUD shakes.
		Assert.Equal(LevelCreatorState.Idle, lc.state);
		Assert.True(hud.isShaking.endTime > 0);
		other.transform.position = hero.transform.position;
		Game.Frames(1, KeyCode.E);
		Assert.Equal(LevelCreatorState.CreatingLevel, lc.state);
		Assert.True(other.isWaypointing);
		// About two seconds of transition.
		Game.Frames(115);
		Assert.True(room.activeSelf);
		Assert.Equal(new Vector3(90, -0.25f, 0), hero.transform.position);
		Assert.Equal(hero.transform.position, other.transform.position);
		Waypoint newest = (Waypoint)Object.Instantiate(lc.prefabMaster.waypoint).GetComponent(typeof(Waypoint));
		newest.gameObject.SetActive(true);
		Game.Frames(1);
		// A newly enabled waypoint becomes the destination.
		Assert.Same(newest, wm.waypointB);
		Assert.Empty(Game.Errors);
	}
}
