using UnityEngine;

/// <summary>
/// One row of the high score table; each text field is one column.
/// </summary>
[System.Serializable]
public class HighScoreRow : MonoBehaviour {
	// the rank ("1.") is the GUIText on this row's own GameObject
	public int rowNumber = 1;
	public GUIText roomsCleared;
	public GUIText timePlayed;
	public GUIText soulsAcquired;
	public GUIText enemiesSlain;
	public GUIText eventsCompleted;
	public GUIText punishmentsActivated;
	public GUIText coinsLeftover;
	public GUIText dateAchieved;
}
