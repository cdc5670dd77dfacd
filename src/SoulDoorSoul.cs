using UnityEngine;

// Declared as a RoomCreator field (soulDoorSoul); nothing in src uses it.
[System.Serializable]
public class SoulDoorSoul : MonoBehaviour {
}
