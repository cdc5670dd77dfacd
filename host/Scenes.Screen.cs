// What the screen says: the combat log's controller and icon rows, the corner HUD it hides, the
// interaction prompt's button glyph, and the floating-text prefab of the pool manager.
using UnityEngine;

public static partial class Scenes
{
	static void BuildScreen(MyUI ui)
	{
		// the corner HUD that the full-screen log (and the menus) hide
		GameObject corner = Child(ui.gameObject, "cornerGUIs");
		ui.cornerGUIs = corner;
		foreach (GameObject g in new GameObject[] { ui.roomName, ui.challengeInfo, ui.collectablesText.gameObject })
			g.transform.parent = corner.transform;

		// the combat log: lines on its own GUIText, a times column, a background and 50 icon rows
		CombatLog log = ui.combatLog;
		log.times = (GUIText)Child(log.gameObject, "times", typeof(GUIText)).GetComponent(typeof(GUIText));
		log.background = (GUITexture)Child(log.gameObject, "background", typeof(GUITexture)).GetComponent(typeof(GUITexture));
		log.iconGroupContainer = Child(log.gameObject, "iconGroupContainer");
		log.iconGroupPrefab = Prefab("CombatLogIconGroup", typeof(CombatLogIconGroup));
		CombatLogIconGroup group = Get<CombatLogIconGroup>(log.iconGroupPrefab);
		group.icon1 = (GUITexture)Child(log.iconGroupPrefab, "icon1", typeof(GUITexture)).GetComponent(typeof(GUITexture));
		group.icon2 = (GUITexture)Child(log.iconGroupPrefab, "icon2", typeof(GUITexture)).GetComponent(typeof(GUITexture));
		group.icon3 = (GUITexture)Child(log.iconGroupPrefab, "icon3", typeof(GUITexture)).GetComponent(typeof(GUITexture));
		CombatLogController controller = (CombatLogController)Child(ui.gameObject, "CombatLogController", typeof(CombatLogController)).GetComponent(typeof(CombatLogController));
		controller.combatLog = log;

		// the interaction prompt's pad-button glyph, beside its text
		ui.interactionText.controllerButton = (GUIText)Child(ui.interactionText.gameObject, "controllerButton", typeof(GUIText)).GetComponent(typeof(GUIText));

		// floating text: a GUIText handed out by the pool manager, thrown up on a rigidbody anchor
		GameObject text = Prefab("FloatingText", typeof(GUIText), typeof(FloatingText), typeof(PooledObject));
		FloatingText floating = Get<FloatingText>(text);
		floating.text = Get<GUIText>(text);
		floating.rigidbodyPrefab = Prefab("FloatingTextAnchor", typeof(Rigidbody2D));
		EngineHost.LeaveUnset(floating, "anchor");
		ui.poolManager.floatingTextPrefab = text;
	}
}
