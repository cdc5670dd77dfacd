/*
 * Whether the level creator is idle or building a level; the values start at 1.
 */
using System;

[Serializable]
public enum LevelCreatorState
{
	Idle = 1,
	CreatingLevel = 2,
}
