using UnityEngine;

[System.Serializable]
public class Player {
	// 1-based player slot: indexes GameInfo.playerNames / playerInputTypes and makes the "P1 " prefix.
	public int number = 1;
}
