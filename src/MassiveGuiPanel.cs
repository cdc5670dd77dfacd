using UnityEngine;

// Base of the menu's left (item list) and right (details) panels: the panel's frame textures, which
// MassiveGui.UpdatePositions lays out, and the hooks the two panels override.
[System.Serializable]
public class MassiveGuiPanel : MonoBehaviour {
	public MassiveGui massiveGui;
	public GUITexture background;
	public GUITexture borderTop;
	public GUITexture borderRight;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture shadowTop;
	public GUITexture shadowRight;
	public GUITexture shadowBottom;
	public GUITexture shadowLeft;

	/// <summary>
	/// These are no-op defaults. MassiveGuiPanelLeft overrides UpdateItemPositions and CreateItem.
	/// </summary>
	public virtual void UpdateItemPositions() {
	}

	public virtual MassiveGuiPanelItem CreateItem(string itemName, string itemNameColor, string detailText, UnityEngine.GameObject correspondingObject, MassiveGuiCategory category, Hero cgoBelongsToHero) {
		// The base returns null, so a panel without an override creates no item.
		return null;
	}

	public virtual void OnDisable () {
	}

	public virtual void OnEnable () {
	}

	public virtual void UpdateDetails (Hero newHero) {
	}
}
