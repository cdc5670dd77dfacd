using UnityEngine;

// Per-item extras shown or played by the menu: flavour text under the description, and the sound played on equip.
[System.Serializable]
public class RarityNames : MonoBehaviour {
	/// <summary>
	/// Starts empty, so an item without flavour text holds an empty string rather than null.
	/// </summary>
	public string flavourString = "";
	public AudioSource equipSound;
}
