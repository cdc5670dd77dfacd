/*
 * Holds fixed action-name strings and helpers for cycling weapons. Each helper accepts either the
 * mapped item action or, for heroes that can use the keyboard, the mouse scroll wheel.
 */
using System;
using UnityEngine;

[Serializable]
public class UserInput : MonoBehaviour
{
	[NonSerialized]
	public static string MoveLeft = "Move Left";
	[NonSerialized]
	public static string MoveRight = "Move Right";
	[NonSerialized]
	public static string Jump = "Jump";
	[NonSerialized]
	public static string Attack = "Attack";
	[NonSerialized]
	public static string Block = "Block";
	[NonSerialized]
	public static string Interact = "Interact";
	[NonSerialized]
	public static string EquipWeapon1 = "Equip Weapon #1";
	[NonSerialized]
	public static string EquipWeapon2 = "Equip Weapon #2";
	[NonSerialized]
	public static string EquipWeapon3 = "Equip Weapon #3";
	[NonSerialized]
	public static string EquipWeapon4 = "Equip Weapon #4";

	public UserInput()
	{
	}

	public static float Wheel()
	{
		// Reads Unity's scroll axis. A positive value means scrolling up, a negative value
		// scrolling down, and 0 no scroll.
		return Input.GetAxis("Mouse ScrollWheel");
	}

	public static bool CycleWeaponUp(Hero hero)
	{
		// Cycling up is tied to PrevItem. The wheel is checked only when that action was not
		// pressed and the hero can use the keyboard.
		bool cycleUp = HeroInput.GetActionDown(MimAction.PrevItem, hero);
		if (!cycleUp)
		{
			cycleUp = hero.CanUseKeyboard();
			if (cycleUp)
			{
				cycleUp = Wheel() > 0;
			}
		}
		return cycleUp;
	}

	public static bool CycleWeaponDown(Hero hero)
	{
		// This mirrors CycleWeaponUp: NextItem, or a negative wheel value.
		bool cycleDown = HeroInput.GetActionDown(MimAction.NextItem, hero);
		if (!cycleDown)
		{
			cycleDown = hero.CanUseKeyboard();
			if (cycleDown)
			{
				cycleDown = Wheel() < 0;
			}
		}
		return cycleDown;
	}

	public virtual void Main()
	{
	}
}
