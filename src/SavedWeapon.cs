using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SavedWeapon {

    public string weaponType;
    public string equipmentName;
    public int rarity;
    public List<EquipmentAttribute> attributes;
    public bool isEquipped; // normally I don't set these values unless they are false, but I do here because SavedWeapons are also used for SavedShields
    public int weaponWheelSlotIndex;

    public SavedWeapon() {
        attributes = new List<EquipmentAttribute>();
        // -1 marks equipment that is not placed on the weapon wheel.
        weaponWheelSlotIndex = -1;
    }
}
