/*
 * Serializable snapshot of one hero: a flat block of integer stats and run counters, the passive
 * bonuses, the consumables, and separate lists for weapons, shields, hats and outfits.
 * SavedShield, SavedHat and SavedOutfit all derive from SavedWeapon, so every equipment entry
 * carries the same type, name, rarity, attribute list, equipped flag and wheel slot. The
 * constructor allocates all the nested objects, so nothing is null on a fresh instance.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedHero {

    // Stats

    public int baseDamage;
    public int smallKeys;
    public int health;
    public int maxHealth;
    public int kittensSacrificed;
    public int eventsCompleted;
    public int coins;
    public int souls;
    public int maxSouls;
    public int jumps;
    public int coinsEarned;
    public int coinsSpent;
    public int enemiesSlain;
    public int treasureChestsOpened;
    public int damageTaken;
    public int damageDealt;
    public int attacksPerformed;
    public int healthRecovered;
    public int shieldBlocks;
    public int itemsGainedFromChests;
    public int itemsPurchased;
    public int itemsSold;
    public int soulsEarned;
    public int soulGroupsTurnedIn;
    public int soulGroups;

    // Passives
    public SavedPassives savedPassives;

    // Inventory
    public List<SavedConsumable> savedConsumables;

    // Equipment
    public List<SavedWeapon> savedWeapons;
    public List<SavedShield> savedShields;
    public List<SavedHat> savedHats;
    public List<SavedOutfit> savedOutfits;

    public SavedHero() {
        savedPassives = new SavedPassives();
        savedConsumables = new List<SavedConsumable>();
        savedWeapons = new List<SavedWeapon>();
        savedShields = new List<SavedShield>();
        savedHats = new List<SavedHat>();
        savedOutfits = new List<SavedOutfit>();
    }
}
