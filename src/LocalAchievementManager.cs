using UnityEngine;
using System;
using System.Collections.Generic;

// The local achievements (on the object tagged LOCAL_ACHIEVEMENT_MANAGER, present only on platforms that use
// them); earned times are read back from the save folder when it wakes.
[System.Serializable]
public class LocalAchievementManager : MonoBehaviour {
	public List<LocalAchievement> achievements = new List<LocalAchievement>();

	public static LocalAchievementManager Get() {
		GameObject go = GameObject.FindWithTag("LOCAL_ACHIEVEMENT_MANAGER");
		if (!go) return null;
		return go.GetComponent(typeof(LocalAchievementManager)) as LocalAchievementManager;
	}

	public virtual void Awake() {
		SavedLocalAchievements saved = SaveLoad.LoadFile(GameSaver.GetSavePath() + "/LocalAchievements.tallowmere") as SavedLocalAchievements;
		// With no save file, every achievement keeps timeAchieved 0.
		if (saved == null) return;
		foreach (SavedLocalAchievement sla in saved.earnedAchievements) {
			foreach (LocalAchievement la in achievements) {
				// Saved titles with no matching entry are skipped.
				if (la.title == sla.title) la.timeAchieved = sla.timeAchieved;
			}
		}
	}

	public static DateTime GetDateTimeFromUnixTimestamp(double timestamp) {
		// Example: 86400 gives one day after the epoch in UTC, returned as local time.
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
	}

	public static double GetUnixTimestampFromDateTime(DateTime dateTime) {
		// Converts to UTC first, so local and UTC values for the same instant give the same
		// number.
		return (dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
