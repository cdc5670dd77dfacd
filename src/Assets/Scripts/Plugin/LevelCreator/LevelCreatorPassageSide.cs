/*
 * Which side of a room a passage is on, left or right, numbered from 1.
 */
using System;

[Serializable]
public enum LevelCreatorPassageSide
{
	Left = 1,
	Right = 2,
}
