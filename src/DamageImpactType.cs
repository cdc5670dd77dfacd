/*
 * How a hit was delivered: melee, ranged or explosion.
 */
using System;

[Serializable]
public enum DamageImpactType
{
	Melee,
	Ranged,
	Explosion,
}
