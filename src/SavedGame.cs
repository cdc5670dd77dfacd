/*
 * Serializable snapshot of a run: rooms cleared, the heroes, completed room sequences, elapsed
 * time, the challenge type, the rooms where enemy stats level up, and one MonsterStats for each
 * enemy or trap kind. The version number is stored alongside the rest of the data.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedGame {

    public int savedGameVersion;
    public int roomsCleared;
    public List<SavedHero> savedHeroes;
    public List<string> roomSequencesCompleted;
    public float timeElapsed;
    public List<int> roomNumbersToLevelUpEnemyStats;
    public ChallengeType challengeType;
    public MonsterStats archerStats;
    public MonsterStats conductorStats;
    public MonsterStats fireMageStats;
    public MonsterStats ogreStats;
    public MonsterStats zaerieStats;
    public MonsterStats leaperStats;
    public MonsterStats flailKnightStats;
    public MonsterStats hydraStats;
    public MonsterStats jazzaStats;
    public MonsterStats biggunsStats;
    public MonsterStats poisonTrapStats;
    public MonsterStats spikeTrapStats;
    public MonsterStats pinwheelStats;

    /// <summary>
    /// Every list and stats object is allocated here, so a freshly constructed instance can be
    /// filled in or serialized without null checks on these fields.
    /// </summary>
    public SavedGame() {
        savedHeroes = new List<SavedHero>();
        roomSequencesCompleted = new List<string>();
        roomNumbersToLevelUpEnemyStats = new List<int>();
        archerStats = new MonsterStats();
        conductorStats = new MonsterStats();
        fireMageStats = new MonsterStats();
        ogreStats = new MonsterStats();
        zaerieStats = new MonsterStats();
        leaperStats = new MonsterStats();
        flailKnightStats = new MonsterStats();
        hydraStats = new MonsterStats();
        jazzaStats = new MonsterStats();
        biggunsStats = new MonsterStats();
        poisonTrapStats = new MonsterStats();
        spikeTrapStats = new MonsterStats();
        pinwheelStats = new MonsterStats();
    }

}
