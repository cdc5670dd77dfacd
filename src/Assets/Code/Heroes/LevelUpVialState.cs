/*
 * Serializable enum with a single state, Idle, valued one.
 */
using System;

[Serializable]
public enum LevelUpVialState
{
	Idle = 1,
}
