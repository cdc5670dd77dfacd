using UnityEngine;

// A short message over the menu ("Purchase complete.", "Insufficient funds."...), shown for a few seconds of
// real time (the menu also runs while the game is paused). MassiveGui hides it when the menu closes.
[System.Serializable]
public class MassiveGuiAlert : MonoBehaviour {
	public GUIText text;
	public GUIText textShadow;
	public float duration = 2f;
	public float hideTime;

	public virtual void ShowAlert(string message, AlertColor color, Hero hero) {
		string hex = "#05cb00";
		if (color == AlertColor.Orange) hex = "#e18400";
		else if (color == AlertColor.Red) hex = "#cb0000";
		text.text = "<color=" + hex + ">" + message + "</color>";
		textShadow.text = message;
		// Real time rather than game time, so the alert still expires while the game is paused.
		hideTime = Time.realtimeSinceStartup + duration;
		gameObject.SetActive(true);
	}

	public virtual void Update() {
		// Deactivating also stops Update, so nothing runs again until the next ShowAlert.
		if (Time.realtimeSinceStartup >= hideTime) gameObject.SetActive(false);
	}
}
