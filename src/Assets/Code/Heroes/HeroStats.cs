/*
 * Plain serializable integer tallies for one hero, with no logic; Passives.GiveHealthOnHit adds to
 * healthRecovered.
 */
using System;

[Serializable]
public class HeroStats
{
	public int coinsEarned;
	public int coinsSpent;
	public int jumps;
	public int itemsGainedFromChests;
	public int damageTaken;
	public int healthRecovered;
	public int enemiesSlain;
	public int attacksPerformed;
	public int damageDealt;
	public int itemsPurchased;
	public int itemsSold;
	public int shieldBlocks;
	public int soulsEarned;
	public int treasureChestsOpened;
}
