/*
 * Serializable list of challenge records, which the constructor creates empty rather than null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedChallenges {
    public List<SavedChallenge> savedChallenges;
    public SavedChallenges() {
        this.savedChallenges = new List<SavedChallenge>();
    }
}
