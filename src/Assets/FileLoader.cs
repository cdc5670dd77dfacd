using UnityEngine;

//reads the game's files from the save folder.
public static class FileLoader {

	/// <summary>
	/// The high score list kept for a number of sacrificed kittens; a new, empty one when there is no file yet.
	/// </summary>
	public static HighScoreList GetHighScoreList (int kittensSacrificed) {
		string path = GameSaver.GetSavePath() + "/HighScoreList_KittensSacrificed_" + kittensSacrificed.ToString() + ".tallowmere";
		HighScoreList highScoreList = SaveLoad.LoadFile(path) as HighScoreList;
		if (highScoreList == null) {
			highScoreList = new HighScoreList();
			highScoreList.kittensSacrificed = kittensSacrificed;
		}
		return highScoreList;
	}
}
