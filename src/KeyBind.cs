using System;

// Which row of the edit-controls menu a KeybindOption is: a special row, or the pad binding it shows.
[Serializable]
public enum KeyBind
{
	/// <summary>
	/// Unity saves enum fields as numbers. Add new members at the end, because inserting one shifts
	/// every later value.
	/// </summary>
	None = 0,
	ResetToDefaults,
	SwitchInputType,
	SwitchInputDriver,
	Player1_Controller_MoveLeft,
	Player1_Controller_MoveRight,
	Player1_Controller_Jump,
	Player1_Controller_Interact,
	Player1_Controller_Attack,
	Player1_Controller_Block,
	Player1_Controller_SwitchWeaponUp,
	Player1_Controller_SwitchWeaponDown,
	Player1_Controller_SwitchInventoryType,
	Player1_Controller_ShowCombatLog,
	Player1_Controller_ShowInventory,
	Player1_Controller_ShowWeaponWheel,
	Player1_Controller_DevConsole,
}
