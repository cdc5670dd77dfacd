// The death screen and the high-score table: the stat lines, the black background, the table's
// template row (cloned into the others), one list per kitten count and the quick-restart prompt.
using UnityEngine;

public static partial class Scenes
{
	static void BuildDeath(MyUI ui)
	{
		YouHaveDied death = ui.youHaveDied;
		((GUIText)Add(death.gameObject, typeof(GUIText))).text = "You have died.";
		Parts(death, "enemiesSlain", "soulsAcquired", "roomsCleared", "timePlayed", "kittensSacrificed", "eventsCompleted",
			"punishmentsActivated", "blackBackground", "detailSound", "quickRestartSound");
		foreach (GUIText line in new GUIText[] { death.enemiesSlain, death.soulsAcquired, death.roomsCleared, death.timePlayed,
			death.kittensSacrificed, death.eventsCompleted, death.punishmentsActivated })
			line.gameObject.SetActive(false);

		// the cheat lines show only while cheats are on; then no score is kept
		Part(ui.devConsole, "cheatLines").gameObject.SetActive(false);

		HighScoresGUI table = ui.highScoresGUI;
		Add(table.gameObject, typeof(AudioSource));
		table.kittensFadedColor = "#808080";
		table.highlightColor = new Color(1f, 0.85f, 0f);
		table.rowToHighlight = -1;
		table.highScoreLists = new HighScoreList[10];
		table.mobileButtonGUITexts = new System.Collections.Generic.List<GUIText>();
		table.mobileButtonGUITextures = new System.Collections.Generic.List<GUITexture>();
		Parts(table, "kittens", "rowsContainer", "quickRestart", "quickRestartShadow", "mobileQuickRestart", "bottomRow");
		// the kittens bar heads the table, at the top of the screen
		table.kittens.transform.position = new Vector3(0.5f, 1, 0);
		table.kittens.anchor = TextAnchor.UpperCenter;
		GameObject row = Child(table.rowsContainer, "HighScoreRow", typeof(GUIText), typeof(HighScoreRow));
		Get<GUIText>(row).text = "1.";
		HighScoreRow first = Get<HighScoreRow>(row);
		Parts(first, "roomsCleared", "timePlayed", "soulsAcquired", "enemiesSlain", "eventsCompleted", "punishmentsActivated", "coinsLeftover", "dateAchieved");
		table.highScoreRows.Add(first);
		table.quickRestart.gameObject.SetActive(false);
		table.mobileQuickRestart.SetActive(false);
	}
}
