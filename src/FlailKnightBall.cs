/*
 * A component that only holds a reference to its FlailKnight.
 */
using UnityEngine;

[System.Serializable]
public class FlailKnightBall : MonoBehaviour {
	public FlailKnight flailKnight;
}
