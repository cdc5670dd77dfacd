// A challenge run offered by Samuel, Keeper of Challenges (listed in ChallengeManager.challenges), with the
// player's best result. type None means "no challenge" (the default of ChallengeManager.currentChallenge).
[System.Serializable]
public class Challenge {
	public ChallengeType type = ChallengeType.None;
	public string title = "";
	public string titleHexColor = "#ffffff";
	public string description = "";
	/// <summary>
	/// Both results start at zero until a saved result or a run sets them.
	/// </summary>
	public int highestRoomReached;
	public double timeAchieved;
}
