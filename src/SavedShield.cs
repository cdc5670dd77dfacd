/*
 * Serializable shield entry that extends SavedWeapon with a text ID string.
 */
using System;

[Serializable]
public class SavedShield : SavedWeapon {
	public string textID;
}
