using UnityEngine;

// An achievement kept on this computer (listed in LocalAchievementManager.achievements).
// timeAchieved: Unix time it was earned, 0 while not yet earned.
[System.Serializable]
public class LocalAchievement {
	/// <summary>
	/// The manager matches saved records to this entry by title.
	/// </summary>
	public string title = "";
	public string description = "";
	public double timeAchieved;
	public Sprite sprite;
}
