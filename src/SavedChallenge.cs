/*
 * Serializable record of one challenge's type, time achieved and highest room reached.
 */
using System;

[Serializable]
public class SavedChallenge {
    public ChallengeType challengeType;
    public double timeAchieved;
    public int highestRoomReached;
}
