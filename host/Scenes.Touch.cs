// The on-screen touch controls of a phone build: the MobileButtonArea (the right-hand panel of jump,
// attack and shield boxes, the interact button, the bottom icon strip, the menu's triangles and its
// confirm/cancel buttons) and, inside it, the MobileMovementArea of the left part. The scene carries
// them on every platform; they are active only on a phone, and elsewhere Hero.Awake turns them off.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildTouchControls(MyUI ui)
	{
		GameObject go = Root("MobileButtonArea", typeof(MobileButtonArea));
		MobileButtonArea area = Get<MobileButtonArea>(go);

		GameObject movement = Child(go, "MobileMovementArea", typeof(BoxCollider2D));
		MobileMovementArea move = (MobileMovementArea)Add(movement, typeof(MobileMovementArea));
		move.inputMode = 1;
		move.thumbRollThreshold = 0.05f;
		move.movementTriangles = (RectTransform)Child(movement, "movementTriangles", typeof(RectTransform)).transform;
		move.movementTriangles.gameObject.SetActive(false);

		area.panel = Child(go, "panel", typeof(RectTransform));
		area.top = Ui<Image>(area.panel, "top");
		area.bottomLeft = Ui<Image>(area.panel, "bottomLeft");
		area.bottomRight = Ui<Image>(area.panel, "bottomRight");
		area.bottomLeftText = Ui<Text>(area.panel, "bottomLeftText");
		area.shieldText = Ui<Text>(area.panel, "shieldText");
		area.shieldText.text = "Raise Shield";
		area.interactPanel = (RectTransform)Child(go, "interactPanel", typeof(RectTransform)).transform;
		area.interactImage = Ui<Image>(area.interactPanel.gameObject, "interactImage");
		area.interactPanel.gameObject.SetActive(false);
		area.interactImage.gameObject.SetActive(false);

		area.iconsContainer = Child(go, "iconsContainer", typeof(RectTransform));
		area.changeItemIcon = Ui<Image>(area.iconsContainer, "changeItemIcon");
		area.inventoryIcon = Ui<Image>(area.iconsContainer, "inventoryIcon");
		area.pauseText = Ui<Text>(area.iconsContainer, "pauseText");
		area.pauseText.gameObject.SetActive(false);
		area.wheelIcon = Ui<Image>(area.iconsContainer, "wheelIcon");
		area.wheelIconGlow = Ui<Image>(area.iconsContainer, "wheelIconGlow");

		area.trianglePanel = Child(go, "trianglePanel", typeof(RectTransform));
		area.triangleUpImage = Ui<Image>(area.trianglePanel, "triangleUpImage");
		area.triangleDownImage = Ui<Image>(area.trianglePanel, "triangleDownImage");
		area.massiveGuiButtonsContainer = Child(go, "massiveGuiButtonsContainer", typeof(RectTransform));
		area.escapeImage = Ui<Image>(area.massiveGuiButtonsContainer, "escapeImage");
		area.confirmImage = Ui<Image>(area.massiveGuiButtonsContainer, "confirmImage");
		area.massiveGuiCancelObject = Child(area.massiveGuiButtonsContainer, "massiveGuiCancel", typeof(RectTransform));
		area.massiveGuiCancelText = Ui<Text>(area.massiveGuiCancelObject, "massiveGuiCancelText");
		area.massiveGuiConfirmObject = Child(area.massiveGuiButtonsContainer, "massiveGuiConfirm", typeof(RectTransform));
		area.massiveGuiConfirmText = Ui<Text>(area.massiveGuiConfirmObject, "massiveGuiConfirmText");
		area.trianglePanel.SetActive(false);
		area.massiveGuiButtonsContainer.SetActive(false);

		go.SetActive(Application.isMobilePlatform);
		// the menu rows' backgrounds are placed by their pixel insets alone (scale 0), as a touch finds them
		Get<MassiveGuiPanelItem>(ui.massiveGui.leftPanel.itemPrefab).background.transform.localScale = Vector3.zero;
	}

	// A UI graphic on its own child object (a RectTransform, as every UI element has).
	static T Ui<T>(GameObject parent, string name) where T : Component
	{
		return Get<T>(Child(parent, name, typeof(RectTransform), typeof(T)));
	}
}
