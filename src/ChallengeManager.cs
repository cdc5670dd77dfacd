/*
 * A single instance that survives scene loads. Get finds or creates it, and Awake destroys any
 * duplicate and merges saved results into the challenge list. SaveToDisk writes each challenge's
 * type, best time and highest room to Challenges.tallowmere, which the next Awake reads back.
 */
using UnityEngine;
using System.Collections.Generic;

// Keeps the list of challenges and the one being played (kept across level loads; destroyed when a new
// game is created). Results are saved to the save folder and read back when it wakes.
[System.Serializable]
public class ChallengeManager : MonoBehaviour {
	static ChallengeManager instance;
	public List<Challenge> challenges = new List<Challenge>();
	public Challenge currentChallenge = new Challenge();

	public static ChallengeManager Get() {
		if (!instance) {
			// The leading slash limits Find to root-level objects, so a nested object of that name
			// is not picked up.
			GameObject go = GameObject.Find("/ChallengeManager");
			if (!go) go = new GameObject("ChallengeManager");
			ChallengeManager cm = go.GetComponent(typeof(ChallengeManager)) as ChallengeManager;
			if (!cm) cm = go.AddComponent(typeof(ChallengeManager)) as ChallengeManager;
			instance = cm;
		}
		return instance;
	}

	public virtual void Awake() {
		if (instance && instance != this) {
			// The duplicate returns here, before loading, so it never reads the save.
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (currentChallenge == null) currentChallenge = new Challenge();
		SavedChallenges saved = SaveLoad.LoadFile(GameSaver.GetSavePath() + "/Challenges.tallowmere") as SavedChallenges;
		if (saved == null) return;
		// Results are matched by type. Saved entries whose type is not in the list are ignored,
		// and challenges without a saved entry keep their values.
		foreach (SavedChallenge sc in saved.savedChallenges) {
			foreach (Challenge ch in challenges) {
				if (ch.type == sc.challengeType) {
					ch.timeAchieved = sc.timeAchieved;
					ch.highestRoomReached = sc.highestRoomReached;
				}
			}
		}
	}

	public virtual void SaveToDisk(Hero hero) {
		// Nothing is written while the cheat lines text is active.
		if (hero.ui.devConsole.cheatLines.gameObject.activeSelf) return;
		SavedChallenges saved = new SavedChallenges();
		foreach (Challenge ch in challenges) {
			SavedChallenge sc = new SavedChallenge();
			sc.challengeType = ch.type;
			sc.timeAchieved = ch.timeAchieved;
			sc.highestRoomReached = ch.highestRoomReached;
			saved.savedChallenges.Add(sc);
		}
		if (!SaveLoad.SaveFile(GameSaver.GetSavePath() + "/Challenges.tallowmere", saved)) Debug.LogWarning("Failed to save Challenges");
	}
}
