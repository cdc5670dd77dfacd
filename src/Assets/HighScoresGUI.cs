/*
 * Shows a high-score table for one kitten count from 0 to 9 and lets the player flip between
 * counts until it is closed. ShowHighScores pauses time while the hero is alive and clones a
 * template row into the rows container on the first call. It loads each count's list from disk on
 * first view and caches it, then writes formatted stats into the rows and blanks any unused ones.
 * Update reads keyboard, mouse, controller and mobile buttons every frame: arrows wrap the count,
 * digit keys jump to it, and a close input restores time, the corner GUIs and prefabMaster before
 * deactivating the object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HighScoresGUI : MonoBehaviour {

	public Hero hero;
	/// <summary>
	/// Index of the list on screen, 0 to 9; Update wraps it at both ends and ShowHighScores
	/// overwrites it on every call.
	/// </summary>
	public int currentKittenNumber;
	public GUIText kittens;
	public string kittensFadedColor;
	public GameObject rowsContainer;
	/// <summary>
	/// Before the first show this must hold exactly one template row, which also serves as rank 1;
	/// the clones are appended after it.
	/// </summary>
	public List<HighScoreRow> highScoreRows = new List<HighScoreRow>();
	/// <summary>
	/// Indexed by kitten count, so it needs at least ten slots; a slot is filled from disk the
	/// first time that count is shown.
	/// </summary>
	public HighScoreList[] highScoreLists;
	/// <summary>
	/// Kitten counts whose slot in highScoreLists has already been loaded, so repeat views skip the
	/// disk.
	/// </summary>
	public List<int> kittenNumbersLoadedFromDisk = new List<int>();
	/// <summary>
	/// One-based rank to tint with highlightColor; any value of -1 or below turns highlighting off.
	/// </summary>
	public int rowToHighlight;
	public Color highlightColor;
	public GUIText quickRestart;
	public GUIText quickRestartShadow;
	public GameObject mobileQuickRestart;
	public List<GUIText> mobileButtonGUITexts;
	public List<GUITexture> mobileButtonGUITextures;
	public GameObject bottomRow;
	/// <summary>
	/// Keeps the small-screen shifts below from running twice, since each run moves the button text
	/// and textures down by another 50 pixels.
	/// </summary>
	public bool hasBeenResizedForSmallScreens;
	public GUIText rankColText;
	public GUIText roomsClearedHeaderA;
	public GUIText roomsClearedHeaderB;
	public GUIText roomsClearedColText;
	public GUIText timePlayedHeaderA;
	public GUIText timePlayedHeaderB;
	public GUIText timePlayedColText;
	public GUIText dateAchievedHeaderA;
	public GUIText dateAchievedHeaderB;
	public GUIText dateAchievedColText;

	/// <summary>
	/// Only forgets which counts were loaded, so the next show of each count reloads it from disk
	/// over the old slot.
	/// </summary>
	public void ClearCache() {
		kittenNumbersLoadedFromDisk.Clear();
	}
	
	public void
	ShowHighScores(int kittensSacrificed) {
		if (!hero) {
			hero = Hero.GetHero();
		}
		if (hero.isAlive) {
			Time.timeScale = 0;
		}
		hero.ui.prefabMaster.enabled = false;
		// Number of rows cloned beyond the template, so a normal screen gets 10 rows and a screen
		// 480 pixels tall or less gets 8.
		int numScores = 9;

		// Resize rows for smaller screens
		if (Screen.height <= 480) {
			numScores -= 2;
			
			// Resize rows and stuff
			if (!hasBeenResizedForSmallScreens) {
				hasBeenResizedForSmallScreens = true;
				// Lifts the whole panel to y = 0 to make up for the hidden bottom row.
				transform.position = new Vector3(transform.position.x, -0, transform.position.z);
				bottomRow.SetActive(false);
				
				// Move text for confirm/cancel buttons up
				foreach (GUIText buttonText in mobileButtonGUITexts) {
					buttonText.pixelOffset = new Vector2(buttonText.pixelOffset.x,
																					 buttonText.pixelOffset.y - 50);
				}
				foreach (GUITexture tex in mobileButtonGUITextures) {
					tex.pixelInset = new Rect(tex.pixelInset.x,
																		tex.pixelInset.y - 50,
																		tex.pixelInset.width,
																		tex.pixelInset.height);
				}
				
				// Move header text to the right to line things up
				rankColText.pixelOffset = new Vector2(-380,
																							rankColText.pixelOffset.y);
				roomsClearedHeaderA.pixelOffset = new Vector2(-322,
																											roomsClearedHeaderA.pixelOffset.y);
				roomsClearedHeaderB.pixelOffset = new Vector2(-322,
																											roomsClearedHeaderB.pixelOffset.y);
				roomsClearedColText.pixelOffset = new Vector2(-322,
																											roomsClearedColText.pixelOffset.y);

				timePlayedHeaderA.pixelOffset = new Vector2(-242,
																									 timePlayedHeaderA.pixelOffset.y);
				timePlayedHeaderB.pixelOffset = new Vector2(-242,
																									 timePlayedHeaderB.pixelOffset.y);
				timePlayedColText.pixelOffset = new Vector2(-242,
																										timePlayedColText.pixelOffset.y);

				dateAchievedHeaderA.pixelOffset = new Vector2(351,
																										 dateAchievedHeaderA.pixelOffset.y);
				dateAchievedHeaderB.pixelOffset = new Vector2(351,
																										 dateAchievedHeaderB.pixelOffset.y);
				dateAchievedColText.pixelOffset = new Vector2(351,
																										 dateAchievedColText.pixelOffset.y);
			}
		}

		// Create row GUI objects
		if (highScoreRows.Count == 1) {
			// Rows are built only while the template is alone, so the screen size on the first
			// call fixes the row count. yPos drops 30 before each row, placing rank 2 at -201,
			// rank 3 at -231 and rank 10 at -441.
			int yPos = -171;
			for (int i=1; i<=numScores; i++) {
				yPos += -30;
				HighScoreRow newRow = (HighScoreRow)Instantiate(
					highScoreRows[0].gameObject).GetComponent(typeof(HighScoreRow));
				newRow.transform.parent = rowsContainer.transform;
				newRow.transform.localPosition = new Vector3(.5f,
														   0,
														   1300);
				// The template holds rank 1, so clone i gets rank i+1.
				newRow.rowNumber = i+1;
				newRow.GetComponent<GUIText>().text = newRow.rowNumber + ".";

				newRow.GetComponent<GUIText>().pixelOffset = 
					new Vector2(newRow.GetComponent<GUIText>().pixelOffset.x,
											yPos);
				newRow.roomsCleared.pixelOffset =
					new Vector2(newRow.roomsCleared.pixelOffset.x,
											yPos);
				newRow.timePlayed.pixelOffset =
					new Vector2(newRow.timePlayed.pixelOffset.x,
											yPos);
				newRow.soulsAcquired.pixelOffset =
					new Vector2(newRow.soulsAcquired.pixelOffset.x,
											yPos);
				newRow.enemiesSlain.pixelOffset =
					new Vector2(newRow.enemiesSlain.pixelOffset.x,
											yPos);
				newRow.eventsCompleted.pixelOffset =
					new Vector2(newRow.eventsCompleted.pixelOffset.x,
											yPos);
				newRow.punishmentsActivated.pixelOffset =
					new Vector2(newRow.punishmentsActivated.pixelOffset.x,
											yPos);
				newRow.coinsLeftover.pixelOffset =
					new Vector2(newRow.coinsLeftover.pixelOffset.x,
											yPos);
				newRow.dateAchieved.pixelOffset =
					new Vector2(newRow.dateAchieved.pixelOffset.x,
											yPos);
				highScoreRows.Add(newRow);
			}
		}

		// show which kitten count is displayed
		currentKittenNumber = kittensSacrificed;
		// The selected count is written in the normal color and the others in kittensFadedColor.
		// For 3, the digits 0 to 2 and 4 to 9 are wrapped in color tags and 3 is plain, with
		// single spaces between them.
		kittens.text =
			"Kittens Sacrificed:  <color=" + Coin.fontColor + ">←</color>  ";
		for (int i=0; i<=9; i++) {
			if (i == kittensSacrificed) {
				kittens.text += i;
			}
			else {
				kittens.text += "<color=" + kittensFadedColor + ">" + i + "</color>";
			}
			if (i<9) {
				kittens.text += " ";
			}
		}
		kittens.text +=
			"  <color=" + Coin.fontColor + ">→</color>";

		// Get HighScoreList
		if (!kittenNumbersLoadedFromDisk.Contains(currentKittenNumber)) {
			// Loads only on a cache miss, so every later visit to this count reuses the stored
			// list.
			highScoreLists[currentKittenNumber] =
				FileLoader.GetHighScoreList(currentKittenNumber);
			kittenNumbersLoadedFromDisk.Add(currentKittenNumber);
		}
		HighScoreList highScoreList =
			highScoreLists[currentKittenNumber];

		// Reset Colors
		foreach (HighScoreRow scoreRow in highScoreRows) {
			((GUIText)scoreRow.GetComponent(typeof(GUIText))).color = Color.white;
		}
			
		// Overwrite rows
		int rowCount = 1;
		HighScoreRow scoreRowToDisplay = null;
		// Scores fill the rows in list order, so rank 1 shows the first entry.
		foreach (HighScore highScore in highScoreList.highScores) {
			// don't show more scores than there are rows
			if (rowCount == numScores+2) {
				// Stops once rowCount reaches numScores+2, which means all numScores+1 rows are
				// full; extra scores are never shown.
				break;
			}
			// rowCount is one-based and the row list is zero-based.
			scoreRowToDisplay = highScoreRows[rowCount-1];
			scoreRowToDisplay.roomsCleared.text =
				highScore.roomsCleared.ToString();

			// Time played can go beyond 99, so I need to convert it manually.
			// It's not 100% contiguous, but I'm going for a friendlier display.
			HoursMinsSecs hms =
				HoursMinsSecs.CreateFromFloat(highScore.secondsPlayed);
			// Hours are not padded or capped, so hours 1, mins 2, secs 5 become 1:02:05 and hours
			// 120 still print in full.
			int hours = hms.hours;
			int mins = hms.mins;
			int secs = hms.secs;
			string minsStr = mins.ToString();
			if (minsStr.Length == 1) {
				minsStr = "0" + minsStr;
			}
			string secsStr = secs.ToString();
			if (secsStr.Length == 1) {
				secsStr = "0" + secsStr;
			}
			scoreRowToDisplay.timePlayed.text =
				hours + ":" + minsStr+ ":" + secsStr;
			scoreRowToDisplay.soulsAcquired.text =
				NumberHelper.NumberFormat(highScore.soulsAcquired);
			scoreRowToDisplay.enemiesSlain.text =
				NumberHelper.NumberFormat(highScore.enemiesSlain);
			scoreRowToDisplay.eventsCompleted.text =
				NumberHelper.NumberFormat(highScore.eventsCompleted);
			scoreRowToDisplay.coinsLeftover.text =
				NumberHelper.NumberFormat(highScore.coinsLeftover);
			// Starts at "0" and is replaced only when the count is non-zero.
			scoreRowToDisplay.punishmentsActivated.text = "0";
			if (highScore.punishmentsActivated != 0) {
				scoreRowToDisplay.punishmentsActivated.text =
					highScore.punishmentsActivated.ToString();
			}

			// Get Date
			string day = highScore.dateTime.Day.ToString();

			string mm = null;
			// A month outside 1 to 12 leaves the month part empty.
			int monthInt = highScore.dateTime.Month;
			if (monthInt == 1)  mm="Jan";
			else if (monthInt == 2)  mm="Feb";
			else if (monthInt == 3)  mm="Mar";
			else if (monthInt == 4)  mm="Apr";
			else if (monthInt == 5)  mm="May";
			else if (monthInt == 6)  mm="Jun";
			else if (monthInt == 7)  mm="Jul";
			else if (monthInt == 8)  mm="Aug";
			else if (monthInt == 9)  mm="Sep";
			else if (monthInt == 10) mm="Oct";
			else if (monthInt == 11) mm="Nov";
			else if (monthInt == 12) mm="Dec";
			else                     mm=string.Empty;
			
			string yy = highScore.dateTime.Year.ToString();
			// A four-digit year keeps only its last two digits, behind an apostrophe.
			yy = "'" + yy.Substring(2,2);
			scoreRowToDisplay.dateAchieved.text =
				day + " " + mm + " " + yy;

			// Highlight Row
			Color colorToUse = Color.white;
			// The highlight applies only to the chosen rank, and only while viewing the same
			// kitten count the hero actually has.
			if (rowToHighlight > -1 &&
					rowToHighlight == rowCount &&
					hero.kittensSacrificed == kittensSacrificed) {
				colorToUse = highlightColor;
			}
			else {
				// Every row that gets a score is reset to white here, so a highlight from an
				// earlier view never carries over.
				colorToUse = Color.white;
			}
			((GUIText)scoreRowToDisplay.GetComponent(typeof(GUIText))).color =
				colorToUse;
			// The color goes to every column and to the rank label, so the whole row changes
			// together.
			scoreRowToDisplay.roomsCleared.color = colorToUse;
			scoreRowToDisplay.timePlayed.color = colorToUse;
			scoreRowToDisplay.soulsAcquired.color = colorToUse;
			scoreRowToDisplay.enemiesSlain.color = colorToUse;
			scoreRowToDisplay.eventsCompleted.color = colorToUse;
			scoreRowToDisplay.punishmentsActivated.color = colorToUse;
			scoreRowToDisplay.coinsLeftover.color = colorToUse;
			scoreRowToDisplay.dateAchieved.color = colorToUse;

			rowCount++;
		}
		
		// Clear out the blanks left over
		for (; rowCount<=(numScores+1); rowCount++) {
			// Clears the stat cells of rows below the last score but keeps their rank labels. With
			// 4 scores on a normal screen, rows 5 to 10 are blanked.
			scoreRowToDisplay = highScoreRows[rowCount-1];
			scoreRowToDisplay.roomsCleared.text = string.Empty;
			scoreRowToDisplay.timePlayed.text = string.Empty;
			scoreRowToDisplay.soulsAcquired.text = string.Empty;
			scoreRowToDisplay.enemiesSlain.text = string.Empty;
			scoreRowToDisplay.eventsCompleted.text = string.Empty;
			scoreRowToDisplay.punishmentsActivated.text = string.Empty;
			scoreRowToDisplay.coinsLeftover.text = string.Empty;
			scoreRowToDisplay.dateAchieved.text = string.Empty;
		}

		// Corner GUIs stay hidden until Update closes the panel and shows them again.
		hero.ui.HideCornerGUIs();

		gameObject.SetActive (true);

		// sound
		GetComponent<AudioSource>().pitch = 0.9f + kittensSacrificed * 0.02f;
		// The pitch set just before this rises 0.02 per kitten, from 0.9 at zero kittens to 1.08
		// at nine.
		hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
	}

	/// <summary>
	/// Runs every frame while the panel is active, and only then, because closing deactivates the
	/// object.
	/// </summary>
	public void Update() {
		if (!hero) {
			hero = Hero.GetHero();
		}
		bool leftDown=false, rightDown=false;
		// Mobile arrow states count only when a mobile button area exists; otherwise both stay
		// false.
		if (hero.mobileButtonArea) {
			leftDown = hero.mobileButtonArea.highScoreLeftDown;
			rightDown = hero.mobileButtonArea.highScoreRightDown;
		}

		// Closing needs a living hero and no mobile arrow held, so pressing an arrow only pages
		// the table.
		if (hero.isAlive &&
				!leftDown &&
				!rightDown) {

			if (Input.GetKeyDown (KeyCode.Escape) ||
					Input.GetMouseButtonDown(0) ||
					HeroInput.GetActionDown(MimAction.Pause, hero) ||
					HeroInput.GetActionDown(MimAction.GoBack, hero) ||
					HeroInput.GetActionDown(MimAction.Confirm, hero)) {
				// This frame's input is reset on gameInfo before play resumes.
				hero.ui.gameInfo.ResetInputForThisFrame();
				// The table set time scale to 0 when it opened, so 1 is restored here.
				TimeScaleHelper.SetTimeScale(1);
				hero.ui.prefabMaster.enabled = true;
				hero.ui.vm.PlaySoundEffect(hero.ui.editControlsCloseSound);
				hero.ui.ShowCornerGUIs();
				// The early return skips paging in the same frame the panel closes.
				gameObject.SetActive(false);
				return;
			}
		}

		// Right steps forward and wraps from 9 to 0, then redraws the whole table.
		if (Input.GetKeyDown (KeyCode.D) ||
				Input.GetKeyDown (KeyCode.RightArrow) ||
				HeroInput.GetActionDown(MimAction.MoveRight, hero) ||
				rightDown ||
				hero.inputAxisHelper.dpadRight_getKeyDown) {
			currentKittenNumber++;
			if (currentKittenNumber == 10) {
				currentKittenNumber = 0;
			}
			ShowHighScores(currentKittenNumber);
		}
		else if (Input.GetKeyDown (KeyCode.A) ||
				 Input.GetKeyDown (KeyCode.LeftArrow) ||
				 HeroInput.GetActionDown(MimAction.MoveLeft, hero) ||
				 leftDown ||
				 hero.inputAxisHelper.dpadLeft_getKeyDown) {
			// Left steps back and wraps from 0 to 9.
			currentKittenNumber--;
			if (currentKittenNumber == -1) {
				currentKittenNumber = 9;
			}
			ShowHighScores(currentKittenNumber);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha0)) {
			// Digit keys jump straight to a count, and ShowHighScores stores it as
			// currentKittenNumber for later paging.
			ShowHighScores(0);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha1)) {
			ShowHighScores(1);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2)) {
			ShowHighScores(2);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha3)) {
			ShowHighScores(3);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha4)) {
			ShowHighScores(4);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha5)) {
			ShowHighScores(5);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha6)) {
			ShowHighScores(6);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha7)) {
			ShowHighScores(7);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha8)) {
			ShowHighScores(8);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha9)) {
			ShowHighScores(9);
		}
	}

}
