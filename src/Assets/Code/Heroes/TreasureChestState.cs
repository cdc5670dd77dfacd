/*
 * The two states a treasure chest can be in: closed or open.
 */
using UnityEngine;

[System.Serializable]
public enum TreasureChestState {
	Closed,
	Open
}
