/*
 * Holds the two paired waypoints and the room of each.
 */
using UnityEngine;

[System.Serializable]
public class WaypointManager : MonoBehaviour {

	public Waypoint waypointA;
	public LevelCreatorRoom roomA;
	public Waypoint waypointB;
	public LevelCreatorRoom roomB;
}
