using UnityEngine;

// Declared as a RoomCreator field (vialsCameraPositioner); nothing uses it.
[System.Serializable]
public class CameraPositioner : MonoBehaviour {
}
