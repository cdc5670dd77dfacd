/*
 * A saved list of high scores for one kittens-sacrificed count; the constructor starts it empty,
 * never null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HighScoreList {
	public List<HighScore> highScores;
	public int kittensSacrificed;

	public HighScoreList() {
		highScores = new List<HighScore>();
	}
}
