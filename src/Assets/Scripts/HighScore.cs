/*
 * One run's results as stored in a high score list, from rooms cleared to coins left over.
 */
using System;

[Serializable]
public class HighScore {
	public DateTime dateTime;
	public int roomsCleared;
	public int soulsAcquired;
	public int enemiesSlain;
	public int eventsCompleted;
	public int secondsPlayed;
	public int kittensSacrificed;
	public int punishmentsActivated;
	public int coinsLeftover;
	public int tallowmereVersion;
}
