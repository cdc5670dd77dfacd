using UnityEngine;

// One line of the menu's left panel (made from leftPanel.itemPrefab by MassiveGuiPanelLeft.CreateItem):
// its texts and background, what confirming it does, and the data that action needs.
[System.Serializable]
public class MassiveGuiPanelItem : MonoBehaviour {
	public GUIText text;
	public GUIText textShadow;
	public GUITexture background;
	public GUITexture icon;
	public GUITexture iconShadow;
	public string textOrig = "";
	public string textColor = "";
	public string defaultTextString = "";
	public string subtextString = "";
	public string detailText = "";
	public string actionText = "";
	public string mobileActionText = "";
	public MassiveGuiPanelItemAction action = MassiveGuiPanelItemAction.None;
	public MassiveGuiCategory categoryToActivate;
	public GameObject correspondingGameObject;
	public Challenge challenge = new Challenge();
	/// <summary>
	/// -1 means the item is not tied to a local achievement. The left panel checks for &gt;= 0.
	/// </summary>
	public int localAchievementIndex = -1;
	public Hero keyboardCoopHero;
	public Resolution resolution;
	public int antiAliasingAmount;
	public EquipmentAttributeType autoEquip_EquipmentAttributeType;
	public int heroIndexForControllerAssignment;
	public float descriptionLineSpacing;
	public Punishment punishment;
	public string newsUpdateId = "";
	public int page;
	public int stars;
	/// <summary>
	/// Rewritten on every layout pass. 1 shows ▲, -1 shows ▼, 2 shows an orange dash, and 0 or -10
	/// show nothing.
	/// </summary>
	public int betterOrWorseValue;

	// The left panel re-reads textOrig every frame and wraps it in textColor.
	public virtual void SetText(string newText, string hexColor) {
		textOrig = newText;
		textColor = hexColor;
		text.text = newText;
		textShadow.text = newText;
	}

	// Equipment items are two lines high (name, then stars or [Equipped]); the left panel lays out
	// items whose text has line spacing 1.05 as such.
	public virtual void ResizeForEquipment() {
		// Returning here stops the background from growing by 1.6x again on each call.
		if (text.lineSpacing == 1.05f) return;
		text.lineSpacing = 1.05f;
		textShadow.lineSpacing = 1.05f;
		Rect rect = background.pixelInset;
		// Example: a 30 px tall background becomes 48 px.
		rect.height = Mathf.RoundToInt(rect.height * 1.6f);
		background.pixelInset = rect;
	}

	public static string GetAspectRatioFromResolution(Resolution res) {
		// Zero or negative sizes give "?" instead of dividing by zero.
		if (res.width <= 0 || res.height <= 0) return "?";
		float ratio = res.width / (float)res.height;
		// Ratios are matched within 0.01, so 1366x768 (1.7786) reads as 16:9.
		if (Mathf.Abs(ratio - 4f / 3f) < 0.01f) return "4:3";
		if (Mathf.Abs(ratio - 16f / 9f) < 0.01f) return "16:9";
		if (Mathf.Abs(ratio - 16f / 10f) < 0.01f) return "16:10";
		if (Mathf.Abs(ratio - 5f / 4f) < 0.01f) return "5:4";
		if (Mathf.Abs(ratio - 3f / 2f) < 0.01f) return "3:2";
		int a = res.width;
		int b = res.height;
		// Otherwise both sides are reduced by their greatest common divisor. Example: 2560x1080
		// has gcd 40, giving 64:27.
		while (b != 0) {
			int t = a % b;
			a = b;
			b = t;
		}
		return (res.width / a) + ":" + (res.height / a);
	}
}
