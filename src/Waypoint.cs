using UnityEngine;

[System.Serializable]
public class Waypoint : InteractiveObject {

	public static float swirlDuration = 1;
	public Vector2 heroSpawnVector;
	public AudioSource arrivalSound;
	public AudioSource departureSound;

	// The first waypoint built becomes waypointA (RoomCreator.InitWaypoint); the newest one becomes its pair.
	public virtual void Start() {
		LevelCreator lc = LevelCreator.GetLevelCreator();
		WaypointManager manager = lc.hero.ui.GetComponent(typeof(WaypointManager)) as WaypointManager;
		// Any waypoint other than waypointA that is built later becomes B, with the current level
		// container as its room.
		if (manager.waypointA && manager.waypointA != this) {
			manager.waypointB = this;
			manager.roomB = lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom;
		}
	}
}
