/*
 * Holds per-session player data in parallel lists and exposes itself through a static global
 * reference that Awake sets. ResetInputForThisFrame clears Unity's input axes and raises a flag,
 * and Update lowers that flag again each frame. ExecuteHealthOnKillForAllHeroes heals each living,
 * injured hero by their health-on-kill passives, then logs the heal, plays effects and a sound,
 * and shows a floating text. SomeoneIsInjured reports whether any hero is below maximum health.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameInfo : MonoBehaviour
{
	[System.NonSerialized]
	public static GameInfo global;

	public GameMode gameMode;
	
	// Player Info
	public int totalPlayers;
	public List<Hero> heroes;
	public List<string> playerNames;
	public List<LocalCoopSetupInputType> playerInputTypes;
	public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes;
	public List<int> joystickNumbers;
	public List<string> roomSequencesCompleted;
	
	public bool inputWasResetThisFrame;
	
	/// <summary>
	/// The lists start empty rather than null, so the loops below can run before any hero is added.
	/// </summary>
	public GameInfo()
	{
		heroes = new List<Hero>();
		playerNames = new List<string>();
		playerInputTypes = new List<LocalCoopSetupInputType>();
		playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes>();
		joystickNumbers = new List<int>();
		roomSequencesCompleted = new List<string>();
	}
	
	public virtual void Awake ()
	{
		global = (GameInfo) GetComponent(typeof(GameInfo));
	}
	
	public virtual void Update ()
	{
		inputWasResetThisFrame = false;
	}
	
	public virtual void ResetInputForThisFrame ()
	{
		Input.ResetInputAxes();
		inputWasResetThisFrame = true;
		// Only the first hero's weapon wheel is cleared, so heroes must not be empty here.
		heroes[0].ui.weaponWheel.hasPressedDownToOpen = false;
	}
	
	public virtual void ExecuteHealthOnKillForAllHeroes ()
	{
		// Under the one-hundred-health challenge, no hero is healed at all.
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge)
		{
			foreach (Hero h in heroes)
			{
				if (h.health > 0)
				{
					if (h.health < h.maxHealth)
					{
						// The heal is the base passive plus the gear bonus; a total of zero or
						// less skips the log, effects and sound.
						int healingAmount = h.passives.healthOnKill + h.passives.gear_healthOnKill;
				
						if (healingAmount > 0)
						{
							h.ui.combatLog.AddEntryWithTextures("Your <color=" + Heart.fontColor + ">Health on Kill</color> passive let you recover <color=" + Heart.healingFontColor + ">" + healingAmount + " health</color>.", h.ui.combatLog.heartTexture, h.ui.combatLog.plusTexture, h.ui.combatLog.heartTexture);
							
							h.stats.healthRecovered += healingAmount;
							h.health += healingAmount;
							
							h.heartSparkles.Emit(20);
							// Turning the gradient off and on again restarts its enable behaviour,
							// so it plays again on every heal.
							h.heartGradient.gameObject.SetActive(false);
							h.heartGradient.gameObject.SetActive(true);
							FloatingText.CreateFloatingText(h.transform.position, "+" + healingAmount + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, h);
							
							h.ui.vm.PlaySoundEffect(h.healthOnKillSound);
						}
					}
				}
			}
		}
	}
	
	public virtual bool SomeoneIsInjured ()
	{
		bool someoneIsInjured = false;
		
		foreach (Hero h in heroes)
		{
			// Dead heroes at 0 health also count as injured; an empty list gives false.
			if (h.health < h.maxHealth)
			{
				someoneIsInjured = true;
				break;
			}
		}
		
		return someoneIsInjured;
	}
}
