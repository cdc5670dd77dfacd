/*
 * Holds only a slime's death sound clip; no behaviour here.
 */
using UnityEngine;

[System.Serializable]
public class Slime : MonoBehaviour {
	public AudioClip deathSound;
}
