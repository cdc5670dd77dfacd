/*
 * Serializable consumable entry whose weapon wheel slot index is set to -1 on construction.
 */
using System;

[Serializable]
public class SavedConsumable {

    public string consumableType;
    public int quantity;
    public bool isEquipped;
    public int weaponWheelSlotIndex;

    public SavedConsumable() {
        weaponWheelSlotIndex = -1;
    }

}
