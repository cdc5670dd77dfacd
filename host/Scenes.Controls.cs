// The edit-controls screen: a row per bindable action (its text shows the binding, a child text the pad
// icon; blank on the Reset row), the Dev Console row's label, the arrow and the screen's sounds. It starts hidden.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void BuildEditControls(MyUI ui)
	{
		EditControls ec = ui.editControls;
		foreach (string field in new string[] { "title", "arrow", "moveArrowSound", "preChangeSound", "cancelSound", "applySound", "resetSound", "switchInputTypeSound", "errorSound", "visitIxreNex" })
			Own(ec, field);
		ec.title.text = "Edit controls";
		ec.devConsole1 = Child(ec.gameObject, "Dev Console", typeof(GUIText));
		Get<GUIText>(ec.devConsole1).text = "Dev Console";
		MimAction[] actions = { MimAction.MoveLeft, MimAction.MoveRight, MimAction.Jump, MimAction.Interact, MimAction.Attack, MimAction.ShieldBlock,
			MimAction.PrevItem, MimAction.NextItem, MimAction.ShowInventory, MimAction.CombatLog, MimAction.ShowWeaponWheel, MimAction.DevConsole };
		KeyBind[] binds = { KeyBind.Player1_Controller_MoveLeft, KeyBind.Player1_Controller_MoveRight, KeyBind.Player1_Controller_Jump,
			KeyBind.Player1_Controller_Interact, KeyBind.Player1_Controller_Attack, KeyBind.Player1_Controller_Block, KeyBind.Player1_Controller_SwitchWeaponUp,
			KeyBind.Player1_Controller_SwitchWeaponDown, KeyBind.Player1_Controller_ShowInventory, KeyBind.Player1_Controller_ShowCombatLog,
			KeyBind.Player1_Controller_ShowWeaponWheel, KeyBind.Player1_Controller_DevConsole };
		for (int i = 0; i <= actions.Length; i++)
		{
			KeybindOption row = (KeybindOption)Child(ec.gameObject, i < actions.Length ? actions[i].ToString() : "ResetToDefaults", typeof(GUIText), typeof(KeybindOption)).GetComponent(typeof(KeybindOption));
			row.editControls = ec;
			row.keyBind = i < actions.Length ? binds[i] : KeyBind.ResetToDefaults;
			if (i < actions.Length)
			{
				row.mimAction = actions[i];
				row.player1ControllerKeyBind = binds[i];
			}
			row.buttonIcon = (GUIText)Child(row.gameObject, "ButtonIcon", typeof(GUIText)).GetComponent(typeof(GUIText));
			ec.keybindOptions.Add(row);
		}
		ec.devConsole2 = ec.keybindOptions[actions.Length - 1].gameObject;
	}

	// A child of the owner carrying the type of the owner's field of that name, set on that field (and,
	// unlike Part, not shared with the rest of the scene).
	static void Own(Component owner, string field)
	{
		FieldInfo f = owner.GetType().GetField(field);
		f.SetValue(owner, Child(owner.gameObject, field, f.FieldType).GetComponent(f.FieldType));
	}
}
