/*
 * Serializable record of an earned achievement's title and the time it was achieved.
 */
using System;

[Serializable]
public class SavedLocalAchievement {
    public string title;
    public double timeAchieved;
}
