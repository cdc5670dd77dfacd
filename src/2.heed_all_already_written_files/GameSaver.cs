using System;
using UnityEngine;

//saves the run when a room sequence is completed, loads it when the dungeon starts, deletes it on death or on a new game.
[Serializable]
public class GameSaver : MonoBehaviour {
	public static GameSaver global;

	public virtual void Awake () {
		global = this;
	}

	#region Save path
	/// <summary>
	/// The folder where saved games and high score lists are kept.
	/// </summary>
	public static string GetSavePath () {
		return Application.persistentDataPath;
	}

	static string GetSavedGameFilePath (int heroCount) {
		return GetSavePath() + "/SavedGame_" + heroCount.ToString() + ".tallowmere";
	}
	#endregion

	#region Save game
	public virtual void SaveGame () {
		Debug.Log("The game is not saved yet."); //the save job: fill a SavedGame from the heroes, their gear and the level creator, then SaveLoad.SaveFile.
	}
	#endregion

	#region Load game
	public virtual void LoadGame () {
		SavedGame savedGame = SaveLoad.LoadFile(GetSavedGameFilePath(GameInfo.global.heroes.Count)) as SavedGame;
		if (savedGame == null) {
			return; //no saved game: a fresh run.
		}
		throw new NotImplementedException(); //the save job: apply the SavedGame to the level creator and rebuild each hero's stats and gear.
	}
	#endregion

	#region Delete saved game file
	public static void DeleteSavedGameFile (int heroCount) {
		SaveLoad.DeleteFile(GetSavedGameFilePath(heroCount));
	}
	#endregion
}
