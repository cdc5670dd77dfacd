/*
 * Holds a flail's ball and the chain link objects leading to it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FlailKnightSpinner : MonoBehaviour {
	public FlailKnightBall ball;
	public List<GameObject> links = new List<GameObject>();
}
