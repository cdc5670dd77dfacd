/*
 * Switches the menu to this page: it hides the previous page, fills the shared title, icon and
 * breadcrumb, and keeps a valid selected item. Changing the selection refreshes the menu's action
 * line. Items are removed all at once or one at a time, and the selection moves to a neighbour.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// One page of the menu (made from MassiveGui.categoryPrefab by MassiveGui.CreateCategory): its items are
// child objects, shown by the left panel while this is the current category.
[System.Serializable]
public class MassiveGuiCategory : MonoBehaviour {
	public MassiveGui massiveGui;
	public List<MassiveGuiPanelItem> items = new List<MassiveGuiPanelItem>();
	public MassiveGuiPanelItem selectedItem;
	public MassiveGuiCategory parentCategory;
	public string categoryName = "";
	public string breadcrumbName = "";
	public Texture iconTexture;
	public float titleTextXOffset;
	public float titleIconXOffset;
	public Merchant merchant;

	public virtual void SetAsCurrentCategory() {
		MassiveGuiCategory previous = massiveGui.currentCategory;
		// Only a different previous page is hidden, so re-selecting the current page keeps it
		// active.
		if (previous && previous != this) previous.gameObject.SetActive(false);
		massiveGui.currentCategory = this;
		gameObject.SetActive(true);

		massiveGui.titleText.text = categoryName;
		massiveGui.titleTextShadow.text = categoryName;
		if (iconTexture) {
			massiveGui.titleIcon.texture = iconTexture;
			massiveGui.titleIcon.gameObject.SetActive(true);
		}
		else massiveGui.titleIcon.gameObject.SetActive(false);

		string trail = breadcrumbName;
		// Walks up the parents, prepending each name; Options under Main Menu gives "Main Menu ›
		// Options".
		for (MassiveGuiCategory cat = parentCategory; cat; cat = cat.parentCategory) trail = cat.breadcrumbName + " › " + trail;
		massiveGui.breadcrumbTrail.text.text = trail;
		massiveGui.breadcrumbTrail.textShadow.text = trail;

		// A missing or stale selection falls back to the first item; on an empty page the old
		// value is left as it is.
		if ((!selectedItem || !items.Contains(selectedItem)) && items.Count > 0) selectedItem = items[0];
		SetSelectedItem(selectedItem);
	}

	public virtual void SetSelectedItem(MassiveGuiPanelItem item) {
		selectedItem = item;
		// The action line is refreshed only for the shown page with a hero set; otherwise only the
		// field changes.
		if (massiveGui && massiveGui.currentCategory == this && massiveGui.hero) {
			massiveGui.UpdateActionsText();
			// The shadow gets the same text with color tags stripped, so "<color=#fff>Buy</color>"
			// becomes "Buy".
			massiveGui.actionsShadow.text = Regex.Replace(massiveGui.actions.text, "</?color[^>]*>", "");
		}
	}

	public virtual MassiveGuiCategory GetRootCategory() {
		MassiveGuiCategory root = this;
		while (root.parentCategory) root = root.parentCategory;
		return root;
	}

	public virtual void DestroyPanelItems() {
		foreach (MassiveGuiPanelItem item in items) {
			// Already destroyed entries are skipped, but the list is still cleared.
			if (item) Destroy(item.gameObject);
		}
		items.Clear();
		SetSelectedItem(null);
	}

	public virtual void DestroySelectedItem() {
		DestroyItem(selectedItem);
	}

	public virtual void DestroyPanelItemBelongingToGameObject(GameObject go) {
		foreach (MassiveGuiPanelItem item in items) {
			if (item && item.correspondingGameObject == go) {
				DestroyItem(item);
				// Only the first item tied to the object is removed.
				return;
			}
		}
	}

	// Removes the item; if it was selected, its neighbour (the next one, else the last) becomes selected.
	protected virtual void DestroyItem(MassiveGuiPanelItem item) {
		int index = items.IndexOf(item);
		// An item not on this page is ignored.
		if (index < 0) return;
		items.RemoveAt(index);
		Destroy(item.gameObject);
		// Removing selected index 2 of 4 selects the new index 2; removing the last of 3 selects
		// index 1.
		if (item == selectedItem) SetSelectedItem(items.Count > 0 ? items[Mathf.Min(index, items.Count - 1)] : null);
	}
}
