using UnityEngine;

// Menu name and icon of an item object that has no EquipmentAttributes (potions...).
[System.Serializable]
public class MassiveGuiPanelItemVars : MonoBehaviour {
	public string itemName = "";
	/// <summary>
	/// CreateItem shows this texture as the item's icon and turns the icon on.
	/// </summary>
	public Texture iconTexture;
}
