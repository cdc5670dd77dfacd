/*
 * Runs the death screen as a phase-driven state machine. Show freezes the run (deletes the save
 * unless the cheat console is up, locks the combat log, resets the overlay alpha) and moves phase
 * from -2 to -1 after two seconds. In phase -1, a press starts a chain of Invoke calls 0.2 s apart
 * that reveal each stat line and copy it into the shared HighScore. The last call in that chain
 * saves the sorted high-score file and moves to phase 1. Later presses slide the high-score table
 * into view (phases 1 to 3), then start a new game, optionally as a quick restart.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class YouHaveDied : MonoBehaviour
{
	/// <summary>
	/// Stat labels, each filled and shown by its own Show* step of the reveal chain.
	/// </summary>
	public GUIText enemiesSlain;
	
	public GUIText soulsAcquired;
	
	public GUIText roomsCleared;
	
	public GUIText timePlayed;
	
	public GUIText kittensSacrificed;
	
	public GUIText eventsCompleted;
	
	public GUIText punishmentsActivated;
	
	public AudioSource detailSound;
	
	public Hero hero;
	
	public MyUI ui;
	
	public GUITexture blackBackground;
	
	public SmoothStepHelper ssh;
	
	public HighScore score;
	
	/// <summary>
	/// -2 while waiting out the opening delay, -1 waiting for the first press, 0 while stats reveal
	/// and the background darkens, 1 waiting to show the table, 2 sliding, 3 waiting to leave.
	/// </summary>
	public int phase;
	
	/// <summary>
	/// Captured in phase 1, just before the slide, as the start points of the phase 2 animation.
	/// </summary>
	public float youHaveDiedOrigY;
	
	public float highScoresGuiOrigY;
	
	public AudioSource quickRestartSound;
	
	/// <summary>
	/// Set outside this file by mobile buttons; phase 3 ignores a mobile press until one of these
	/// is true.
	/// </summary>
	public bool mobileDoReturnHome;
	
	public bool mobileDoQuickRestart;
	
	/// <summary>
	/// Phase -2 makes Update ignore input until SetPhaseToNegative1 runs two seconds later. The
	/// interact key's name is put into the restart prompt, either as a keyboard key code or as the
	/// binding's display name for other input types.
	/// </summary>
	public virtual void Show()
	{
		phase = -2;
		hero = Hero.GetHero();
		string interactKey = null;
		if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
		{
			interactKey = hero.input.interact.keyboardKeyCode.ToString();
		}
		else
		{
			interactKey = hero.input.interact.GetDisplayName(hero);
		}
		if (hero.mobileButtonArea)
		{
			hero.ui.highScoresGUI.mobileQuickRestart.SetActive(true);
		}
		else
		{
			hero.ui.highScoresGUI.quickRestart.gameObject.SetActive(true);
			hero.ui.highScoresGUI.quickRestart.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Press <color=#", Tutorial.blueColor), ">"), interactKey), "</color> for a quick restart, or\npress anything else to return home.");
			hero.ui.highScoresGUI.quickRestartShadow.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Press ", interactKey), " for a quick restart, or\npress anything else to return home.");
		}
		// Saves are only deleted when the cheat console lines are hidden, matching the check in
		// SaveScore.
		if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
		}
		if (ChallengeManager.Get().currentChallenge.type != ChallengeType.None)
		{
			ChallengeManager.Get().SaveToDisk(hero);
		}
		hero.ui.combatLog.AddEntryWithTextures("<color=#f00000>You have died.</color>", hero.ui.combatLog.skullTexture, null, null);
		hero.ui.combatLog.isLocked = true;
		hero.ui.prefabMaster.enabled = false;
		// The background starts fully transparent so the phase 0 fade always begins from zero.
		int startAlpha = 0;
		Color color = blackBackground.color;
		color.a = startAlpha;
		blackBackground.color = color;
		gameObject.SetActive(true);
		// A fresh HighScore per death; the Show* steps fill its fields and SaveScore stores it.
		score = new HighScore();
		score.dateTime = DateTime.Now;
		PlayerPrefs.Save();
		((YouHaveDied)GetComponent(typeof(YouHaveDied))).enabled = true;
		Invoke("SetPhaseToNegative1", 2f);
	}
	
	public virtual void SetPhaseToNegative1()
	{
		phase = -1;
	}
	
	/// <summary>
	/// Returns true if any listed key, hero action or left mouse button went down this frame; the
	/// checks stop at the first hit.
	/// </summary>
	public virtual bool PlayerPressedStart()
	{
		bool pressed = Input.GetKeyDown(KeyCode.Escape);
		if (!pressed)
		{
			pressed = Input.GetKeyDown(KeyCode.Space);
		}
		if (!pressed)
		{
			pressed = Input.GetKeyDown(KeyCode.Return);
		}
		if (!pressed)
		{
			pressed = HeroInput.GetActionDown(MimAction.Interact, hero);
		}
		if (!pressed)
		{
			pressed = HeroInput.GetActionDown(MimAction.Pause, hero);
		}
		if (!pressed)
		{
			pressed = HeroInput.GetActionDown(MimAction.GoBack, hero);
		}
		if (!pressed)
		{
			pressed = HeroInput.GetActionDown(MimAction.Confirm, hero);
		}
		if (!pressed)
		{
			pressed = HeroInput.GetActionDown(MimAction.Jump, hero);
		}
		if (!pressed)
		{
			pressed = Input.GetMouseButtonDown(0);
		}
		return pressed;
	}
	
	public virtual void Update()
	{
		// Phase is copied first so a phase change made during this frame takes effect only on the
		// next Update.
		int currentPhase = phase;
		if (currentPhase == -1)
		{
			if (PlayerPressedStart())
			{
				// ShowRoomsCleared creates the 1.2 s SmoothStepHelper that phase 0 reads, so it
				// must run before the next Update.
				phase = 0;
				ShowRoomsCleared();
				return;
			}
		}
		else
		{
			GameObject restartObject;
			QuickRestart quickRestart;
			int i;
			GameObject[] healthBars;
			int healthBarCount;
			float alpha;
			Color color;
			float loweredY;
			Vector3 guiPosition;
			float deathTextY;
			Vector3 deathTextPosition;
			float guiY;
			Vector3 risingGuiPosition;
			if (currentPhase == 0)
			{
				// Darkens the background from transparent to the target alpha over the 1.2 s
				// helper; phase 0 ends when the reveal chain sets phase 1.
				alpha = Mathf.SmoothStep(0f, 0.38431373f, ssh.GetPercentage());
				color = blackBackground.color;
				color.a = alpha;
				blackBackground.color = color;
			}
			else if (currentPhase == 1)
			{
				if (PlayerPressedStart())
				{
					// Origins are stored before the table is moved down by 1, so phase 2 can slide
					// it back from origin-1 to origin.
					youHaveDiedOrigY = transform.position.y;
					highScoresGuiOrigY = hero.ui.highScoresGUI.transform.position.y;
					// On screens 480 pixels tall or smaller, the table's resting y is forced to 0
					// instead of its current position.
					if (Screen.height <= 480)
					{
						highScoresGuiOrigY = 0;
					}
					loweredY = hero.ui.highScoresGUI.transform.position.y + -1;
					guiPosition = hero.ui.highScoresGUI.transform.position;
					guiPosition.y = loweredY;
					hero.ui.highScoresGUI.transform.position = guiPosition;
					hero.ui.highScoresGUI.ClearCache();
					hero.ui.highScoresGUI.ShowHighScores(hero.kittensSacrificed);
					i = 0;
					// Elite health bars are hidden so they don't sit over the high-score table.
					healthBars = GameObject.FindGameObjectsWithTag("EliteHealthBar");
					for (healthBarCount = healthBars.Length; i < healthBarCount; i++)
					{
						healthBars[i].SetActive(false);
					}
					ssh = SmoothStepHelper.CreateWithDuration(1.5f);
					phase = 2;
				}
			}
			else if (currentPhase == 2)
			{
				// Both elements share one 1.5 s curve: the death text rises from its origin to
				// origin+1 while the table rises from origin-1 to origin, so they move in step.
				deathTextY = Mathf.SmoothStep(youHaveDiedOrigY, youHaveDiedOrigY + 1, ssh.GetPercentage());
				deathTextPosition = transform.position;
				deathTextPosition.y = deathTextY;
				transform.position = deathTextPosition;
				guiY = Mathf.SmoothStep(highScoresGuiOrigY - 1, highScoresGuiOrigY, ssh.GetPercentage());
				risingGuiPosition = hero.ui.highScoresGUI.transform.position;
				risingGuiPosition.y = guiY;
				hero.ui.highScoresGUI.transform.position = risingGuiPosition;
				if (ssh.IsDone())
				{
					phase = 3;
				}
			}
			else if (currentPhase == 3 && PlayerPressedStart())
			{
				// On mobile, a generic press does nothing until a return-home or quick-restart
				// button has set its flag.
				if (hero.mobileButtonArea && !mobileDoReturnHome && !mobileDoQuickRestart)
				{
					return;
				}
				// Quick restart means the interact action on non-mobile input, or the mobile
				// quick-restart flag; any other press falls through to a plain new game.
				if ((!hero.mobileButtonArea && HeroInput.GetActionDown(MimAction.Interact, hero)) || hero.mobileButtonArea && mobileDoQuickRestart)
				{
					// The tagged object survives the scene load via DontDestroyOnLoad and carries
					// the kitten count into the next run.
					restartObject = new GameObject();
					restartObject.name = "QUICK_RESTART";
					restartObject.tag = "QUICK_RESTART";
					Object.DontDestroyOnLoad(restartObject);
					restartObject.AddComponent(typeof(QuickRestart));
					quickRestart = (QuickRestart)restartObject.GetComponent(typeof(QuickRestart));
					quickRestart.kittensToKill = hero.kittensSacrificed;
					hero.ui.vm.PlaySoundEffect(quickRestartSound);
				}
				((YouHaveDied)GetComponent(typeof(YouHaveDied))).enabled = false;
				CreateNewGame();
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless the level creator is idle, so repeated calls while a level is building
	/// are ignored. It resets time scale and audio pause, shows the black overlay, and loads the
	/// next level after the overlay's duration.
	/// </summary>
	public static void CreateNewGame()
	{
		LevelCreator levelCreator = LevelCreator.GetLevelCreator();
		if (levelCreator.state == LevelCreatorState.Idle)
		{
			Hero hero = Hero.GetHero();
			hero.ui.cameraContainer.enabled = false;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Object.Destroy(GameObject.FindGameObjectWithTag("LevelModifier"));
			levelCreator.state = LevelCreatorState.CreatingLevel;
			hero.ui.bigBlackScreenOverlay.ShowOverlay();
			PlayerPrefs.Save();
			// A score is submitted only for runs with zero kittens sacrificed, on mobile or when a
			// Steam manager exists, with cheats hidden, and with at least one room cleared by the
			// same formula ShowRoomsCleared uses.
			if (hero.kittensSacrificed == 0 && (hero.mobileButtonArea || hero.ui.steamManager) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2 > 0)
			{
				HighScoreSubmitter highScoreSubmitter = (HighScoreSubmitter)new GameObject().AddComponent(typeof(HighScoreSubmitter));
				highScoreSubmitter.gameObject.name = "HighScoreSubmitter";
				Object.DontDestroyOnLoad(highScoreSubmitter.gameObject);
				Debug.Log("Telling submitter to submit");
				highScoreSubmitter.SubmitScore(hero);
			}
			levelCreator.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration);
		}
	}
	
	/// <summary>
	/// First step of the reveal chain; each step fills one label and schedules the next 0.2 s
	/// later.
	/// </summary>
	public virtual void ShowRoomsCleared()
	{
		ssh = SmoothStepHelper.CreateWithDuration(1.2f);
		((YouHaveDied)GetComponent(typeof(YouHaveDied))).enabled = true;
		// Example: 0 rooms from a previous game and 5 rooms created gives 5 - 2 = 3; a negative
		// result is clamped to 0.
		int clearedCount = hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 2;
		if (clearedCount < 0)
		{
			clearedCount = 0;
		}
		score.roomsCleared = clearedCount;
		roomsCleared.text = RuntimeServices.op_Addition("Rooms cleared:  ", clearedCount);
		roomsCleared.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowSoulsAcquired", 0.2f);
	}
	
	public virtual void ShowSoulsAcquired()
	{
		score.soulsAcquired = hero.stats.soulsEarned;
		soulsAcquired.text = RuntimeServices.op_Addition("Souls acquired:  ", hero.stats.soulsEarned);
		soulsAcquired.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEnemiesSlain", 0.2f);
	}
	
	public virtual void ShowEnemiesSlain()
	{
		score.enemiesSlain = hero.stats.enemiesSlain;
		enemiesSlain.text = RuntimeServices.op_Addition("Enemies slain:  ", hero.stats.enemiesSlain);
		enemiesSlain.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEventsCompleted", 0.2f);
	}
	
	public virtual void ShowEventsCompleted()
	{
		eventsCompleted.text = RuntimeServices.op_Addition("Events completed:  ", hero.eventsCompleted);
		score.eventsCompleted = hero.eventsCompleted;
		eventsCompleted.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowTimePlayed", 0.2f);
	}
	
	public virtual void ShowTimePlayed()
	{
		// Includes time carried over from a loaded save. Example: 125 seconds gives minutes 2,
		// seconds 5, "Time played:  2 mins, 5 secs"; 61 gives "1 min, 1 sec".
		int secondsPlayed = Mathf.FloorToInt(hero.timeDied - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
		Debug.Log(RuntimeServices.op_Addition("Seconds played: ", secondsPlayed));
		score.secondsPlayed = secondsPlayed;
		int minutes = Mathf.FloorToInt(secondsPlayed / 60f);
		string minutesText = null;
		// Under a minute, no minutes text is built and only the seconds part follows the label.
		if (minutes > 0)
		{
			minutesText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(minutes.ToString(), " "), (minutes != 1) ? "mins, " : "min, ");
		}
		int seconds = secondsPlayed - minutes * 60;
		string secondsText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(seconds.ToString(), " "), (seconds == 1) ? "sec" : "secs");
		timePlayed.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Time played:  ", minutesText), secondsText);
		timePlayed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowKittensSacrificed", 0.2f);
	}
	
	public virtual void ShowKittensSacrificed()
	{
		score.kittensSacrificed = hero.kittensSacrificed;
		kittensSacrificed.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Kittens sacrificed:  ", hero.kittensSacrificed), " / 9");
		kittensSacrificed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowPunishmentsActivated", 0.2f);
	}
	
	/// <summary>
	/// Last step of the chain: coins are recorded after the final label, the score is saved, and
	/// phase 1 lets the player continue.
	/// </summary>
	public virtual void ShowPunishmentsActivated()
	{
		punishmentsActivated.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Punishments activated:  ", hero.ui.punisher.finalPunishments.activeCount), " / "), hero.ui.punisher.punishments.Count);
		score.punishmentsActivated = hero.ui.punisher.finalPunishments.activeCount;
		punishmentsActivated.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		score.coinsLeftover = hero.coins;
		SaveScore();
		phase = 1;
	}
	
	/// <summary>
	/// Skipped entirely when the cheat console is up. Otherwise it adds the new score to the list
	/// stored for its kitten count, rebuilds that list in ranked order keeping at most 11 entries,
	/// and writes it back to disk.
	/// </summary>
	public virtual void SaveScore()
	{
		if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			score.tallowmereVersion = hero.levelCreator.versionChecker.thisVersion;
			HighScoreList highScoreList = FileLoader.GetHighScoreList(score.kittensSacrificed);
			highScoreList.highScores.Add(score);
			HighScoreList sortedList = new HighScoreList();
			sortedList.kittensSacrificed = score.kittensSacrificed;
			HighScore bestScore = null;
			// A selection sort: each outer pass scans the remaining entries for the best one,
			// moves it to the sorted list and removes it, so the loop ends when the source empties
			// or 11 entries are kept.
			while (highScoreList.highScores.Count > 0 && sortedList.highScores.Count < 11)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(highScoreList.highScores);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is HighScore))
					{
						current = RuntimeServices.Coerce(current, typeof(HighScore));
					}
					HighScore candidate = (HighScore)current;
					// Ranking: more rooms cleared wins, then fewer seconds played, then more
					// events completed. Example: two entries with 5 rooms each, at 300 and 200
					// seconds, rank the 200-second one first.
					if (bestScore == null || candidate.roomsCleared > bestScore.roomsCleared || (candidate.roomsCleared == bestScore.roomsCleared && candidate.secondsPlayed < bestScore.secondsPlayed) || (candidate.roomsCleared == bestScore.roomsCleared && candidate.secondsPlayed == bestScore.secondsPlayed && candidate.eventsCompleted > bestScore.eventsCompleted))
					{
						bestScore = candidate;
						UnityRuntimeServices.Update(enumerator, candidate);
					}
				}
				highScoreList.highScores.Remove(bestScore);
				sortedList.highScores.Add(bestScore);
				// The highlighted row is the 1-based position where the new score landed; it is
				// set only while the row is still -1, so the first match wins.
				if (RuntimeServices.EqualityOperator(bestScore, score) && hero.ui.highScoresGUI.rowToHighlight == -1)
				{
					hero.ui.highScoresGUI.rowToHighlight = sortedList.highScores.Count;
				}
				bestScore = null;
			}
			// Each kitten count has its own file under the save path, named by that count.
			string path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GameSaver.GetSavePath(), "/HighScoreList_KittensSacrificed_"), score.kittensSacrificed.ToString()), ".tallowmere");
			if (!SaveLoad.SaveFile(path, sortedList))
			{
				Debug.LogWarning("Failed to save HighScoreList");
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
