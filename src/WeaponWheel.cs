using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WeaponWheel : MonoBehaviour {
	public RectTransform wheelObjectRectTransform;
	public List<WeaponWheelSlot> slots = new List<WeaponWheelSlot>();
	public WeaponWheelMode mode;
	public bool hiding;
	public bool hasPressedDownToOpen;
	public bool mobileShowWheel;
	public Vector2 mobileTouchPosition;
	public Text normalModeText;
	public Text editModeText;

	public MyUI ui;
	public float hideDuration = 0.15f;

	public virtual bool IsActive() {
		return wheelObjectRectTransform && wheelObjectRectTransform.gameObject.activeSelf && !hiding;
	}

	// Single player: the wheel shows while ShowWeaponWheel is held after a press, and hides (hiding, then off) on release.
	public virtual void Update() {
		Hero hero = ui.hero;
		if (hiding || ui.gameInfo.heroes.Count != 1) return;
		if (!IsActive()) {
			if (hero.CanDoStuff() && HeroInput.GetActionDown(MimAction.ShowWeaponWheel, hero)) {
				hasPressedDownToOpen = true;
				wheelObjectRectTransform.gameObject.SetActive(true);
			}
		}
		else if (!hasPressedDownToOpen || !HeroInput.GetAction(MimAction.ShowWeaponWheel, hero)) {
			hiding = true;
			Invoke("FinishHiding", hideDuration);
		}
	}

	public virtual void FinishHiding() {
		hiding = false;
		hasPressedDownToOpen = false;
		wheelObjectRectTransform.gameObject.SetActive(false);
	}

	public virtual void AddInventoryItemToWheel(InventoryItem item, WeaponWheelSlot slot) {
		if (slot == null) {
			foreach (WeaponWheelSlot s in slots) {
				if (!s.correspondingInventoryItem) {
					slot = s;
					break;
				}
			}
		}
		if (slot != null) slot.correspondingInventoryItem = item;
	}

	public virtual void RemoveInventoryItemFromWheel(InventoryItem item) {
		foreach (WeaponWheelSlot s in slots) {
			if (s.correspondingInventoryItem == item) s.correspondingInventoryItem = null;
		}
	}

	public virtual void ActivateEditMode() {
		mode = WeaponWheelMode.Edit;
		if (normalModeText) normalModeText.gameObject.SetActive(false);
		if (editModeText) editModeText.gameObject.SetActive(true);
	}

	public virtual void ExitEditMode() {
		mode = WeaponWheelMode.Normal;
		if (editModeText) editModeText.gameObject.SetActive(false);
		if (normalModeText) normalModeText.gameObject.SetActive(true);
	}
}
