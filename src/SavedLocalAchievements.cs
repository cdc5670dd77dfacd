/*
 * Serializable list of earned achievements, created empty by the constructor so entries can be
 * added directly.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedLocalAchievements {
    public List<SavedLocalAchievement> earnedAchievements;
    public SavedLocalAchievements() {
        earnedAchievements = new List<SavedLocalAchievement>();
    }
}
