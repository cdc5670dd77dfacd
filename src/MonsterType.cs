/// <summary>
/// Every kind of monster, numbered from 0 in declaration order.
/// </summary>
[System.Serializable]
public enum MonsterType {
	Bat,
	Slime,
	Archer,
	Ogre,
	Conductor,
	FireMage,
	FlailKnight,
	Leaper,
	Zaerie
}
