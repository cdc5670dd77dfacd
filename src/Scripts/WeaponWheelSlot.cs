using UnityEngine;

//one slot of the weapon wheel, bound to the inventory item it selects (null when empty).
[System.Serializable]
public class WeaponWheelSlot : MonoBehaviour {
	public InventoryItem correspondingInventoryItem;
}
