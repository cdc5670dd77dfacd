/*
 * Player input actions, from movement and combat to menu navigation.
 */
using System;

[Serializable]
public enum MimAction
{
	MoveLeft,
	MoveRight,
	MoveUp,
	MoveDown,
	Jump,
	Attack,
	ShieldBlock,
	Interact,
	PrevItem,
	NextItem,
	ShowInventory,
	ShowWeaponWheel,
	CombatLog,
	DevConsole,
	Pause,
	Confirm,
	GoBack,
}
