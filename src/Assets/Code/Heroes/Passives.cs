/*
 * Holds a hero's passive bonuses in two sets. Permanent values are raised by UpgradeRandomPassive,
 * and the gear_ totals are rebuilt by UpdateGearAmounts from attributes on equipped gear. The
 * getters add both sets together. A Passives object finds its owner by scanning GameInfo.heroes
 * for the hero whose passives field references it, so it acts only for a hero that lists it.
 * UpdateGearAmounts has to run after equipment changes for the gear_ sums to be current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Passives
{
	public int critChance;
	public float rarityChance;
	public int extraCoins;
	public int extraHealthDropChance;
	public int extraSouls;
	public int reducedStunDuration;
	public int physicalResistance;
	public int fireResistance;
	public int lightningResistance;
	public int acidResistance;
	public int resistAll;
	public int healthRegen;
	public int healthOnKill;
	public int purpleSoulsToSpawn;

	public int gear_baseDamage;
	public int gear_critChance;
	public int gear_movementSpeed;
	public int gear_extraCoins;
	public int gear_extraHealthDropChance;
	public int gear_extraSouls;
	public int gear_reducedStunDuration;
	public int gear_physicalResistance;
	public int gear_fireResistance;
	public int gear_lightningResistance;
	public int gear_acidResistance;
	public int gear_resistAll;
	public int gear_healthRegen;
	public int gear_healthOnKill;
	public int gear_meleeDamage;
	public int gear_explosionDamage;
	public int gear_axeDamage;
	public int gear_grenadeDamage;
	public int gear_emeraldDaggerDamage;
	public int gear_flamethrowerDamage;
	public int gear_katanaDamage;
	public int gear_iceWandDamage;
	public int gear_rocketLauncherDamage;
	public int gear_spikedClubDamage;

	public virtual float GetReducedStunDuration(float duration)
	{
		// Percent points from both sets: 10 + 15 gives 0.25, so a 2s stun becomes 1.5s. Totals of
		// 100 or more give zero.
		float reduction = (reducedStunDuration + gear_reducedStunDuration) / 100f;
		return Mathf.Max(0, duration * (1 - reduction));
	}

	public virtual float GetExtraHealthDropChance()
	{
		// Returns a fraction: 3 + 2 points gives 0.05.
		return (extraHealthDropChance + gear_extraHealthDropChance) / 100f;
	}

	public virtual void GiveHealthOnHit()
	{
		// The heal is healthRegen plus gear_healthRegen; a total of zero or less does nothing.
		int amount = healthRegen + gear_healthRegen;
		if (amount <= 0) return;
		foreach (Hero h in MyUI.GetUI().gameInfo.heroes)
		{
			if (h.passives != this) continue;
			// A dead, empty or already full owner ends the search entirely, not just for this
			// hero.
			if (!h.isAlive || h.health <= 0 || h.health >= h.maxHealth) return;
			// Caps at max health: at 95 of 100 with amount 10 it heals 5, and healthRecovered
			// counts 5.
			if (h.health + amount > h.maxHealth) amount = h.maxHealth - h.health;
			h.health += amount;
			h.stats.healthRecovered += amount;
			if (h.healthRegenSound) h.ui.vm.PlaySoundEffect(h.healthRegenSound);
			return;
		}
	}

	public virtual void UpdateGearAmounts()
	{
		// Every gear_ total is reset first so bonuses from gear no longer worn don't carry over;
		// if no hero owns this object they stay zero.
		gear_baseDamage = gear_critChance = gear_movementSpeed = gear_extraCoins = gear_extraHealthDropChance = gear_extraSouls = 0;
		gear_reducedStunDuration = gear_physicalResistance = gear_fireResistance = gear_lightningResistance = gear_acidResistance = gear_resistAll = 0;
		gear_healthRegen = gear_healthOnKill = gear_meleeDamage = gear_explosionDamage = gear_axeDamage = gear_grenadeDamage = 0;
		gear_emeraldDaggerDamage = gear_flamethrowerDamage = gear_katanaDamage = gear_iceWandDamage = gear_rocketLauncherDamage = gear_spikedClubDamage = 0;
		foreach (Hero h in MyUI.GetUI().gameInfo.heroes)
		{
			if (h.passives != this) continue;
			// The equipped item, shield, outfit and hat are the only sources; empty slots are
			// skipped.
			List<Component> gear = new List<Component>();
			if (h.inventory && h.inventory.equippedItem) gear.Add(h.inventory.equippedItem);
			if (h.shield) gear.Add(h.shield);
			if (h.outfit) gear.Add(h.outfit);
			if (h.hat) gear.Add(h.hat);
			foreach (Component g in gear)
			{
				EquipmentAttributes ea = g.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
				// Gear without EquipmentAttributes adds nothing.
				if (!ea) continue;
				foreach (EquipmentAttribute a in ea.attributes)
				{
					// Each attribute's value adds to its matching total, so two pieces with
					// CritChance 3 and 4 give gear_critChance 7. Types not listed here add
					// nothing.
					switch (a.type)
					{
						case EquipmentAttributeType.BaseDamage: gear_baseDamage += a.value; break;
						case EquipmentAttributeType.CritChance: gear_critChance += a.value; break;
						case EquipmentAttributeType.MovementSpeed: gear_movementSpeed += a.value; break;
						case EquipmentAttributeType.ExtraCoins: gear_extraCoins += a.value; break;
						case EquipmentAttributeType.ExtraHealthDropChance: gear_extraHealthDropChance += a.value; break;
						case EquipmentAttributeType.ReducedStunDuration: gear_reducedStunDuration += a.value; break;
						case EquipmentAttributeType.PhysicalResistance: gear_physicalResistance += a.value; break;
						case EquipmentAttributeType.FireResistance: gear_fireResistance += a.value; break;
						case EquipmentAttributeType.LightningResistance: gear_lightningResistance += a.value; break;
						case EquipmentAttributeType.AcidResistance: gear_acidResistance += a.value; break;
						case EquipmentAttributeType.AllResistances: gear_resistAll += a.value; break;
						case EquipmentAttributeType.HealthRegen: gear_healthRegen += a.value; break;
						case EquipmentAttributeType.HealthOnKill: gear_healthOnKill += a.value; break;
						case EquipmentAttributeType.MeleeDamage: gear_meleeDamage += a.value; break;
						case EquipmentAttributeType.ExplosionDamage: gear_explosionDamage += a.value; break;
						case EquipmentAttributeType.AxeDamage: gear_axeDamage += a.value; break;
						case EquipmentAttributeType.GrenadeDamage: gear_grenadeDamage += a.value; break;
						case EquipmentAttributeType.EmeraldDaggerDamage: gear_emeraldDaggerDamage += a.value; break;
						case EquipmentAttributeType.FlamethrowerDamage: gear_flamethrowerDamage += a.value; break;
						case EquipmentAttributeType.KatanaDamage: gear_katanaDamage += a.value; break;
						case EquipmentAttributeType.IceWandDamage: gear_iceWandDamage += a.value; break;
						case EquipmentAttributeType.RocketLauncherDamage: gear_rocketLauncherDamage += a.value; break;
						case EquipmentAttributeType.SpikedClubDamage: gear_spikedClubDamage += a.value; break;
					}
				}
			}
			// Only the first matching hero is summed.
			return;
		}
	}

	public virtual string[] UpgradeRandomPassive()
	{
		string name = null;
		int amount = 1;
		string unit = "";
		// The int overload excludes 12, giving 0 to 11 with equal odds; 11 lands on the default
		// branch.
		switch (UnityEngine.Random.Range(0, 12))
		{
			case 0: critChance += amount; name = "Crit Chance"; unit = "%"; break;
			case 1: extraCoins += amount; name = "Extra Coins"; break;
			case 2: extraHealthDropChance += amount; name = "Extra Health Drop Chance"; unit = "%"; break;
			case 3: extraSouls += amount; name = "Extra Souls"; break;
			// Stun reduction is the one upgrade worth 5 rather than 1.
			case 4: amount = 5; reducedStunDuration += amount; name = "Reduced Stun Duration"; unit = "%"; break;
			case 5: physicalResistance += amount; name = "Physical Resistance"; break;
			case 6: fireResistance += amount; name = "Fire Resistance"; break;
			case 7: lightningResistance += amount; name = "Lightning Resistance"; break;
			case 8: acidResistance += amount; name = "Acid Resistance"; break;
			case 9: resistAll += amount; name = "All Resistances"; break;
			case 10: healthRegen += amount; name = "Health Regen"; break;
			default: healthOnKill += amount; name = "Health on Kill"; break;
		}
		// Set to 1 rather than incremented, so two upgrades in a row still leave it at 1.
		purpleSoulsToSpawn = 1;
		// Returns the name, the short bonus and the full line, e.g. "Crit Chance", "+1%", "+1%
		// Crit Chance".
		return new string[] { name, "+" + amount + unit, "+" + amount + unit + " " + name };
	}
}
