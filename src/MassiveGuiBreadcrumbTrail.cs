using UnityEngine;

// The "Main Menu › Options › Video" line above the menu's title (set by MassiveGuiCategory.SetAsCurrentCategory).
// MassiveGui places the text; the shadow follows it.
[System.Serializable]
public class MassiveGuiBreadcrumbTrail : MonoBehaviour {
	public GUIText text;
	public GUIText textShadow;

	public virtual void LateUpdate() {
		// LateUpdate, so the shadow follows the offset MassiveGui set this frame: 1 px right and 2
		// px down.
		textShadow.pixelOffset = new Vector2(text.pixelOffset.x + 1, text.pixelOffset.y - 2);
	}
}
