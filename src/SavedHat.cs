/*
 * Serializable hat entry that adds nothing to SavedShield's fields.
 */
using System;

[Serializable]
public class SavedHat : SavedShield {}
