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

	// Single player: the wheel shows while ShowWeaponWheel is held after a press (on the phone until MobileButtonArea
	// clears mobileShowWheel), and hides (hiding, then off) on release. While it shows, the slot pointed at is chosen:
	// its item is equipped, or in the edit mode it is given the equipped item.
	public virtual void Update() {
		Hero hero = ui.hero;
		if (hiding || ui.gameInfo.heroes.Count != 1) return;
		if (!IsActive()) {
			if (hero.CanDoStuff() && HeroInput.GetActionDown(MimAction.ShowWeaponWheel, hero)) {
				hasPressedDownToOpen = true;
				mobileShowWheel = hero.mobileButtonArea;
				mobileTouchPosition = Vector2.zero;
				wheelObjectRectTransform.gameObject.SetActive(true);
			}
		}
		else if (!hasPressedDownToOpen || !(HeroInput.GetAction(MimAction.ShowWeaponWheel, hero) || mobileShowWheel)) {
			hiding = true;
			Invoke("FinishHiding", hideDuration);
		}
		else {
			WeaponWheelSlot slot = GetPointedSlot(hero);
			InventoryItem equipped = hero.inventory.equippedItem;
			if (!slot || slot.correspondingInventoryItem == equipped) return;
			if (mode == WeaponWheelMode.Edit) {
				RemoveInventoryItemFromWheel(equipped);
				AddInventoryItemToWheel(equipped, slot);
			}
			else if (slot.correspondingInventoryItem) hero.inventory.Equip(slot.correspondingInventoryItem.gameObject, true);
		}
	}

	// The slot pointed at by the touch on the phone, else by the keys that move or the pad's stick or d-pad:
	// the first slot up, the next ones clockwise.
	public virtual WeaponWheelSlot GetPointedSlot(Hero hero) {
		Vector2 d = mobileTouchPosition;
		if (!hero.mobileButtonArea) d = new Vector2((HeroInput.GetAction(MimAction.MoveRight, hero) ? 1 : 0) - (HeroInput.GetAction(MimAction.MoveLeft, hero) ? 1 : 0), (HeroInput.GetAction(MimAction.MoveUp, hero) ? 1 : 0) - (HeroInput.GetAction(MimAction.MoveDown, hero) ? 1 : 0));
		if (d == Vector2.zero) return null;
		int i = Mathf.RoundToInt(Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg * slots.Count / 360f);
		return slots[(i + slots.Count) % slots.Count];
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
