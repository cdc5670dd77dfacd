/*
 * Stages of local co-op setup, ending with loading the dungeon.
 */
using System;

[Serializable]
public enum LocalCoopSetupStep
{
	HowManyPlayers,
	PlayerEnterName,
	PlayerChooseInputType,
	PlayerMapButtons,
	LoadingDungeon,
}
