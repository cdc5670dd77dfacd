using UnityEngine;

// Made by YouHaveDied.CreateNewGame on a DontDestroyOnLoad object when a run may count for the
// leaderboard. There is no online leaderboard here: the best run is kept in PlayerPrefs
// ("highScoreRoomNumber", which the Scorekeeper NPC reads), then the object removes itself.
[System.Serializable]
public class HighScoreSubmitter : MonoBehaviour {
	public int roomsCleared;

	public virtual void SubmitScore(Hero hero) {
		roomsCleared = hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2;
		if (roomsCleared > PlayerPrefs.GetInt("highScoreRoomNumber")) {
			PlayerPrefs.SetInt("highScoreRoomNumber", roomsCleared);
			PlayerPrefs.Save();
		}
		Debug.Log("Submitted score: " + roomsCleared + " rooms cleared");
		Destroy(gameObject);
	}
}
