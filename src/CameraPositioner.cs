using UnityEngine;

// Declared as a RoomCreator field (vialsCameraPositioner); nothing in src uses it.
[System.Serializable]
public class CameraPositioner : MonoBehaviour {
}
