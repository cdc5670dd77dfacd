/*
 * Kinds of merchant, numbered from 1, so a default 0 matches neither.
 */
using System;

[Serializable]
public enum MerchantType
{
	Jail = 1,
	Home = 2,
}
