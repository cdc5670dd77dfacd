/*
 * Modes of the weapon wheel: normal use or editing.
 */
using System;

[Serializable]
public enum WeaponWheelMode
{
	Normal,
	Edit,
}
