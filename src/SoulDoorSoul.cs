using UnityEngine;

// Declared as a RoomCreator field (soulDoorSoul); nothing uses it.
[System.Serializable]
public class SoulDoorSoul : MonoBehaviour {
}
