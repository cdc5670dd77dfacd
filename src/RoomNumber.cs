using UnityEngine;

/// <summary>
/// Holds only a reference for the scene to set; no behaviour.
/// </summary>
[System.Serializable]
public class RoomNumber : MonoBehaviour {

	// The box drawn behind the HUD label; its width follows the label's text.
	public GUITexture background;
}
