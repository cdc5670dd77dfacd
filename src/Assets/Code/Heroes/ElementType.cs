/*
 * Damage elements; Creature.DealDamage takes one along with the amount.
 */
using System;

[Serializable]
public enum ElementType
{
	Physical,
	Fire,
	Lightning,
	Acid,
	SacrificialKittens,
}
