/*
 * Inventory categories; Weapons is the only value defined.
 */
using UnityEngine;

[System.Serializable]
public enum InventoryType {
	Weapons
}
