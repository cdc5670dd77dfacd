/*
 * Named room prefabs the level creator can build, numbered from 1 with no zero value.
 */
using System;

[Serializable]
public enum LevelCreatorRoomPrefab
{
	Encampment = 1,
	Forest = 2,
	HydraLair = 3,
	CTF = 4,
	JazzaLair = 5,
	KidnappingRoom = 6,
	KidnappingBoss = 7,
	ScreenShotSaturday = 8,
	AttackOfTheZaeries = 9,
	TimeFlux = 10,
	Vials = 11,
	TreasureShop = 12,
	Finale = 13,
}
