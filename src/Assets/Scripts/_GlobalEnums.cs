/*
 * Defines serializable enumerations shared across the program. Most start at 1, so a default zero
 * value matches no named member; ChallengeType instead uses zero for None.
 */
using Boo.Lang;
using System;

[Serializable]
public enum AlertColor
{
	Green = 1,
	Orange = 2,
	Red = 3,
}

[Serializable]
public enum ArmToUse
{
	Left = 1,
	Right = 2,
}

[Serializable]
public enum AudiophileMood
{
	Happy = 1,
	Sad = 2,
	Depressed = 3,
}

[Serializable]
public enum BigBlackScreenOverlayState
{
	HidingOverlay = 1,
	ShowingOverlay = 2,
}

[Serializable]
public enum ChallengeType
{
	None = 0,
	/// <summary>
	/// Zen shares the value 0 with None, so the two names are interchangeable, and converting 0 to
	/// text may yield either name.
	/// </summary>
	Zen = None,
	/// <summary>
	/// Remaining values fall in blocks by hundreds (101–105, 201–208, 301–306, 401–402), so the
	/// hundreds digit separates the groups.
	/// </summary>
	ShieldChallenge = 101,
	OneHundredHealthChallenge = 102,
	StunnableChallenge = 103,
	EliteChallenge = 104,
	DoubleSpeedChallenge = 105,
	IceWandChallenge = 201,
	AxeChallenge = 202,
	SpikedClubChallenge = 203,
	FlamethrowerChallenge = 204,
	RocketLauncherChallenge = 205,
	EmeraldDaggerChallenge = 206,
	KatanaChallenge = 207,
	GrenadeChallenge = 208,
	OgreChallenge = 301,
	FireMageChallenge = 302,
	ZaerieChallenge = 303,
	FlailKnightChallenge = 304,
	LeaperChallenge = 305,
	ArcherChallenge = 306,
	AcidTrapChallenge = 401,
	SpikeChallenge = 402,
}
