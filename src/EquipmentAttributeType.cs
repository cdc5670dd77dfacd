using UnityEngine;

//the attributes an item can roll; stored as an int in PlayerPrefs "ChosenItemComparisonAttributeType" (default 501).
[System.Serializable]
public enum EquipmentAttributeType {
	/// <summary>
	/// Saved as ints and rolled as the range BaseDamage..SpikedClubDamage. Reorder nothing, and add
	/// rollable types inside that range.
	/// </summary>
	BaseDamage,
	CritChance,
	MaxHealth,
	MovementSpeed,
	AllResistances,
	AcidResistance,
	FireResistance,
	LightningResistance,
	PhysicalResistance,
	ExplosionDamage,
	MeleeDamage,
	HealthRegen,
	ExtraCoins,
	ExtraHealthDropChance,
	ReducedStunDuration,
	HealthOnKill,
	AxeDamage,
	EmeraldDaggerDamage,
	FlamethrowerDamage,
	GrenadeDamage,
	IceWandDamage,
	KatanaDamage,
	RocketLauncherDamage,
	SpikedClubDamage,
	//not attributes an item has: ways to compare items.
	INTERNAL_ItemRarity = 500,
	INTERNAL_TotalAttributePoints = 501
}
