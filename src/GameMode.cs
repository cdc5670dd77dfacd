/*
 * Game modes; local co-op is the only one, numbered 1.
 */
using System;

[Serializable]
public enum GameMode
{
	LocalCoop = 1,
}
