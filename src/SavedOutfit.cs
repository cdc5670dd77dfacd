/*
 * Serializable outfit entry that inherits every SavedShield field and adds none.
 */
using System;

[Serializable]
public class SavedOutfit : SavedShield {}
