using System;

// One attribute of an item (EquipmentAttributes.attributes), also kept in a SavedWeapon (and so in SavedShield, SavedHat, SavedOutfit).
[Serializable]
public class EquipmentAttribute {
    public EquipmentAttributeType type;
    /// <summary>
    /// A type rolled twice adds to one entry instead of making a second.
    /// </summary>
    public int value;
}
