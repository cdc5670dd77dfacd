/*
 * Three vial kinds valued 1 to 3, so zero names no member.
 */
using System;

[Serializable]
public enum LevelUpVialType
{
	MaxHealth = 1,
	AttackPower = 2,
	Mystery = 3,
}
