/*
 * Checks hero movement and the per-frame systems around it by holding keys through Game.Frames and
 * measuring position, scale, velocity, pad motors and log lines. Each Frames call presses its keys
 * for the whole run and releases them when it returns, so a bare Frames call afterwards lets the
 * hero settle. Position changes are compared to three decimal places over single 1/60 s steps: a
 * plain step moves 0.1 units, and the speed test scales that by gear, zoom and shield.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class HeroMovesTests
{
	static float X(Hero hero)
	{
		return hero.transform.position.x;
	}

	[Fact]
	public void TheHeroWalksAndJumpsOnTheKeys()
	{
		Hero hero = Game.Start();
		// Walking left briefly turns localScale.x negative, which is the facing the assertions
		// read. Ten idle frames let the turn finish.
		Game.Frames(3, KeyCode.A);
		Game.Frames(10);
		Assert.True(hero.transform.localScale.x < 0);
		float x = X(hero);
		Game.Frames(20, KeyCode.D);
		// At about 0.1 units a frame, twenty frames to the right cover well over one unit.
		Assert.True(X(hero) > x + 1);
		Assert.True(hero.transform.localScale.x > 0);
		Assert.True(hero.GetComponent<HeroIsWalking>().enabled);
		Assert.True(hero.GetComponent<HeroIsWalking>().isStandingOnFloor);
		Assert.True(hero.feetDust.enableEmission);
		Assert.True(hero.footstepSound.isPlaying);
		// One frame with Space starts a jump, which is counted in stats and seen as upward
		// velocity.
		Game.Frames(1, KeyCode.Space);
		Assert.Equal(1, hero.stats.jumps);
		Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.Empty(Game.Errors);
	}

	// A turn asked for again while the hero turns (as a talker's look asks every frame) ends at the hero's full width.
	[Fact]
	public void ATurnAskedForAgainWhileTurningEndsAtFullWidth()
	{
		Hero hero = Game.Start();
		float width = Mathf.Abs(hero.transform.localScale.x);
		ObjectIsFlipping flip = hero.GetComponent<ObjectIsFlipping>();
		// A turn toward a point 5 units to the left is asked for every frame. The scale must still
		// settle at exactly -width rather than a partial value.
		for (int i = 0; i < 20; i++)
		{
			flip.FlipTowardsX(X(hero) - 5);
			Game.Frames(1);
		}
		Assert.Equal(-width, hero.transform.localScale.x);
	}

	// An entry of the hero's input rate limiter stays a tenth of a second, then goes.
	[Fact]
	public void RateLimiterEntriesLastATenthOfASecond()
	{
		Hero hero = Game.Start();
		// A fresh limiter component is set on the hero, so only the one entry added below is in
		// it.
		hero.rateLimiter = hero.gameObject.AddComponent<HeroInputRateLimiter>();
		hero.rateLimiter.entries.Add(new HeroInputRateLimiterEntry().CreateEntry(MimAction.Attack));
		// Three frames is 0.05 s, under a tenth of a second, so the entry remains. After five more
		// frames, about 0.133 s in all, it is gone.
		Game.Frames(3);
		Assert.Single(hero.rateLimiter.entries);
		Game.Frames(5);
		Assert.Empty(hero.rateLimiter.entries);
	}

	// One frame's step and the jump force, under each thing that changes them.
	[Fact]
	public void SpeedAndJumpHeightFollowPassivesZoomAndShield()
	{
		Hero hero = Game.Start();
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		float x = X(hero);
		Game.Frames(1, KeyCode.D);
		// A plain frame to the right moves 0.1 units.
		Assert.Equal(0.1f, X(hero) - x, 3);
		Game.Frames(1, KeyCode.Space);
		// The jump velocity from this frame is the baseline for the scaled jumps below.
		float fullJump = body.velocity.y;
		hero.passives.gear_movementSpeed = 50;
		x = X(hero);
		Game.Frames(1, KeyCode.D);
		// A gear_movementSpeed of 50 raises the step by half: 0.1 × 1.5 = 0.15.
		Assert.Equal(0.15f, X(hero) - x, 3);
		hero.passives.gear_movementSpeed = 0;
		// The stealth-kill zoom scales both step and jump by 0.75: 0.1 × 0.75 = 0.075 to the left,
		// and three quarters of the full jump.
		hero.ui.cameraContainer.stealthKillZoom.Zoom(true);
		x = X(hero);
		Game.Frames(1, KeyCode.A, KeyCode.Space);
		Assert.Equal(-0.075f, X(hero) - x, 3);
		Assert.Equal(fullJump * 0.75f, body.velocity.y, 3);
		hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
		// One frame of K raises the shield first. Holding it through the next frame halves both
		// step and jump: 0.05 units and half the full jump.
		Game.Frames(1, KeyCode.K);
		x = X(hero);
		Game.Frames(1, KeyCode.K, KeyCode.D, KeyCode.Space);
		Assert.Equal(0.05f, X(hero) - x, 3);
		Assert.Equal(fullJump * 0.5f, body.velocity.y, 3);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AWallStopsTheWalk()
	{
		Hero hero = Game.Start();
		// Fifteen frames to the left bring the hero to the wall. Five more frames leave x
		// unchanged and switch walking off, and D then moves the hero away.
		Game.Frames(15, KeyCode.A);
		float x = X(hero);
		Game.Frames(5, KeyCode.A);
		Assert.Equal(x, X(hero));
		Assert.False(hero.GetComponent<HeroIsWalking>().enabled);
		Game.Frames(5, KeyCode.D);
		Assert.True(X(hero) > x);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void FlinchAndStunHoldTheHeroStunIsShortenedAndDropsTheFlag()
	{
		Hero hero = Game.Start();
		// Flinch tilts the neck to 16.4 degrees and, together with the shake, holds the hero in
		// place for six frames. Twenty more frames end both.
		hero.GetComponent<HeroIsFlinching>().Flinch();
		hero.ShakeScreen();
		Assert.Equal(16.4f, hero.neck.transform.localEulerAngles.z, 3);
		float x = X(hero);
		Game.Frames(6, KeyCode.D);
		Assert.Equal(x, X(hero));
		Assert.True(hero.GetComponent<ScreenIsShaking>().enabled);
		Game.Frames(20);
		Assert.False(hero.isFlinching);
		Assert.False(hero.GetComponent<ScreenIsShaking>().enabled);

		// Unlike the flag in HeroHurtTests, this one is tagged FlagBanner before it is equipped.
		GameObject flagObject = new GameObject("Flag");
		FlagBanner flag = (FlagBanner)flagObject.AddComponent(typeof(FlagBanner));
		flagObject.tag = "FlagBanner";
		hero.inventory.AddItemToInventory(flag);
		hero.inventory.Equip(flagObject, true);
		// With reducedStunDuration 50, Stun(2) is expected to last about one second: the hero is
		// still stunned after 55 frames (0.92 s) and free after 65 (1.08 s).
		hero.passives.reducedStunDuration = 50;
		hero.GetComponent<HeroIsStunned>().Stun(2);
		Assert.True(hero.isStunned);
		// Becoming stunned drops the flag and puts the axe back in hand.
		Assert.IsType<Axe>(hero.inventory.equippedItem);
		Assert.DoesNotContain(flag, hero.inventory.items);
		Assert.Equal("You became stunned!", Game.LogLines(hero).Last());
		Game.Frames(55, KeyCode.D);
		Assert.True(hero.isStunned);
		Assert.Equal(x, X(hero));
		Game.Frames(10);
		Assert.False(hero.isStunned);
		Assert.Equal("Your stun wore off.", Game.LogLines(hero).Last());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void StealthHidesTheHeroThroughAJumpUntilItWearsOff()
	{
		Hero hero = Game.Start();
		Vector3 near = hero.transform.position + new Vector3(1, 0, 0);
		// FadeOut hides the hero at once from a point 1 unit away, and after 50 frames the log
		// reports the cloak.
		hero.stealthComponent.FadeOut();
		Assert.False(hero.IsInViewFromPosition(near));
		Game.Frames(50);
		Assert.Contains("cloaked you with", Game.LogLines(hero).Last());
		// A jump while stealthed keeps stealth and starts the spin. Unstealth then logs the
		// wear-off and makes the hero visible again.
		Game.Frames(1, KeyCode.Space);
		Assert.True(hero.isStealthed);
		Assert.True(hero.GetComponent<HeroIsSpinning>().enabled);
		hero.stealthComponent.Unstealth();
		Assert.EndsWith("</color> wore off.", Game.LogLines(hero).Last());
		Assert.True(hero.IsInViewFromPosition(near));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void VibrationsAddUpOnThePadAndExpire()
	{
		Hero hero = Game.Start();
		// A new pad is attached and given a frame to register before any vibration is added.
		InputDevice pad = new InputDevice("Pad");
		InputManager.AttachDevice(pad);
		Game.Frames(1);
		// The two vibrations overlap. Intensity 0.3 for 0.5 s plus 0.2 for 0.1 s gives 0.5. After
		// 13 frames (about 0.22 s) the shorter one has expired, leaving 0.3, and after 43 frames
		// (about 0.72 s) both have.
		hero.vibrator.AddVibration(0.3f, 0.5f);
		hero.vibrator.AddVibration(0.2f, 0.1f);
		Game.Frames(1);
		Assert.Equal(0.5f, pad.LeftMotorIntensity, 3);
		Game.Frames(12);
		Assert.Equal(0.3f, pad.LeftMotorIntensity, 3);
		Game.Frames(30);
		Assert.Equal(0f, pad.LeftMotorIntensity, 3);
		// With the Hero0_AllowVibration pref set to 0, a new vibration leaves the motor at 0.
		PlayerPrefs.SetInt("Hero0_AllowVibration", 0);
		hero.vibrator.AddVibration(0.3f, 0.5f);
		Game.Frames(1);
		Assert.Equal(0f, pad.LeftMotorIntensity, 3);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void DamageOutputCountsCritsAndTheWeaponsBonuses()
	{
		Hero hero = Game.Start();
		// A critChance of 0 with no gear crit leaves 7 as 7. A gear_critChance of 100 doubles it
		// to 14.
		hero.passives.critChance = 0;
		Assert.Equal(7, hero.GetAdjustedDamage(7));
		hero.passives.gear_critChance = 100;
		Assert.Equal(14, hero.GetAdjustedDamage(7));
		Axe axe = (Axe)hero.inventory.equippedItem;
		// The axe's own damage gains baseDamage 1 + gear_baseDamage 2 + gear_axeDamage 4 +
		// gear_meleeDamage 8 = 15. The grenade bonus of 16 is not counted for an axe.
		hero.baseDamage = 1;
		hero.passives.gear_baseDamage = 2;
		hero.passives.gear_axeDamage = 4;
		hero.passives.gear_meleeDamage = 8;
		hero.passives.gear_grenadeDamage = 16;
		Assert.Equal(axe.baseDamage + 15, hero.GetCurrentBaseDamageWithWeapon());
		// With a potion in hand, only the hero's baseDamage of 1 counts.
		hero.inventory.Equip(hero.inventory.items.First(i => i is HealthPotion).gameObject, false);
		Assert.Equal(1, hero.GetCurrentBaseDamageWithWeapon());
		Assert.Empty(Game.Errors);
	}
}
