/*
 * Kinds of room the level creator makes, numbered from 1.
 */
using System;

[Serializable]
public enum LevelCreatorRoomType
{
	PoisonTest = 1,
	HomeTown = 2,
	DrunkenWalk = 3,
}
