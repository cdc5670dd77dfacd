/*
 * Keeps the list of enabled Punishment objects and answers the game's questions about each rule by
 * matching descriptions. Each query checks a fixed index into descriptions. Reordering or renaming
 * an entry therefore changes which rule a query sees.
 */
using System;
using System.Collections.Generic;

// The punishments the player has switched on.
[Serializable]
public class Punishments {

	/// <summary>
	/// The Punisher makes one item per entry in this order; indices 0 to 13 are tied to the queries
	/// below.
	/// </summary>
	public static string[] descriptions = new string[] {
		"No treasure chests",
		"No merchants",
		"No hearts from slain enemies",
		"No health globes from slain enemies",
		"No coins from slain enemies",
		"No healing potions",
		"No anti-stun potions",
		"No red level-up vials",
		"No green level-up vials",
		"No purple level-up vials",
		"Rooms contain double enemies",
		"Enemies attack twice as fast",
		"Enemies deal double damage",
		"Resistances are nulled",
	};

	public List<Punishment> active = new List<Punishment>();
	/// <summary>
	/// Mirrors active.Count and is set only by TogglePunishment.
	/// </summary>
	public int activeCount;

	// The item's isEnabled was just flipped; the active set follows it.
	public virtual void TogglePunishment(Punishment punishment) {
		if (punishment.isEnabled) {
			// The Contains check keeps a punishment from being listed twice.
			if (!active.Contains(punishment)) active.Add(punishment);
		}
		else active.Remove(punishment);
		activeCount = active.Count;
	}

	bool IsActive(int index) {
		foreach (Punishment punishment in active) {
			// Matching is by text, not reference, so a Punishment built elsewhere with the same
			// description also counts.
			if (punishment.description == descriptions[index]) return true;
		}
		return false;
	}

	public virtual bool NoTreasureChests() { return IsActive(0); }
	public virtual bool NoMerchants() { return IsActive(1); }
	public virtual bool NoHeartsFromSlainEnemies() { return IsActive(2); }
	public virtual bool NoHealthGlobesFromSlainEnemies() { return IsActive(3); }
	public virtual bool NoCoinsFromSlainEnemies() { return IsActive(4); }
	public virtual bool NoHealingPotions() { return IsActive(5); }
	public virtual bool NoAntiStunPotions() { return IsActive(6); }
	public virtual bool NoRedLevelUpVials() { return IsActive(7); }
	public virtual bool NoGreenLevelUpVials() { return IsActive(8); }
	public virtual bool NoPurpleLevelUpVials() { return IsActive(9); }
	public virtual bool RoomsContainDoubleEnemies() { return IsActive(10); }
	public virtual bool EnemiesAttackTwiceAsFast() { return IsActive(11); }
	public virtual bool EnemiesDealDoubleDamage() { return IsActive(12); }
	public virtual bool ResistancesAreNulled() { return IsActive(13); }
}
