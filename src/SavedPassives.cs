/*
 * Serializable set of integer passive bonuses, such as crit chance, extra drops, resistances and
 * health regeneration, each starting at zero.
 */
using System;

[Serializable]
public class SavedPassives {
	public int critChance;
	public int extraCoins;
	public int extraHealthDropChance;
	public int extraSouls;
	public int reducedStunDuration;
	public int acidResistance;
	public int fireResistance;
	public int lightningResistance;
	public int physicalResistance;
	public int resistAll;
	public int healthRegen;
	public int healthOnKill;
}
