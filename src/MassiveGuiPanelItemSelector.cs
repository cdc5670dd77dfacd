using UnityEngine;

// The highlight (this object's GUITexture) behind the selected item of the left panel; hidden while the
// selected item is not on the shown page or nothing is selected.
[System.Serializable]
public class MassiveGuiPanelItemSelector : MonoBehaviour {
	public MassiveGui massiveGui;

	public virtual void UpdatePosition() {
		GUITexture highlight = GetComponent(typeof(GUITexture)) as GUITexture;
		// Requires massiveGui.currentCategory to be set.
		MassiveGuiPanelItem item = massiveGui.currentCategory.selectedItem;
		// Items on other pages are deactivated by the left panel, so the highlight hides along
		// with them.
		bool show = item && item.gameObject.activeSelf;
		if (show) highlight.pixelInset = item.background.pixelInset;
		if (gameObject.activeSelf != show) gameObject.SetActive(show);
	}
}
