using UnityEngine;

// A full-screen black GUITexture that fades in while a level is being (re)built and fades out
// when the room is revealed. The object is active while the overlay shows or fades.
[System.Serializable]
public class BigBlackScreenOverlay : MonoBehaviour {
	public static float duration = 0.5f;

	public BigBlackScreenOverlayState state;
	public GUITexture overlay;
	public Hero hero;
	public SmoothStepHelper ssh;
	public float startAlpha;
	public float endAlpha;

	public virtual void ShowOverlay() {
		state = BigBlackScreenOverlayState.ShowingOverlay;
		FadeTo(1f);
	}

	public virtual void HideOverlay(Hero newHero) {
		hero = newHero;
		state = BigBlackScreenOverlayState.HidingOverlay;
		FadeTo(0f);
	}

	public virtual void FadeTo(float alpha) {
		if (!overlay) overlay = (GUITexture)GetComponent(typeof(GUITexture));
		// When the overlay is already showing, the fade continues from its current alpha, so
		// reversing a fade mid-way does not jump. When it is hidden, the fade starts from the
		// opposite end: fading in starts at 0, fading out at 1.
		startAlpha = gameObject.activeSelf ? overlay.color.a : 1f - alpha;
		endAlpha = alpha;
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		gameObject.SetActive(true);
		// Applied at once so the first frame already shows the start alpha.
		UpdateOverlay();
	}

	public virtual void Update() {
		UpdateOverlay();
	}

	public virtual void UpdateOverlay() {
		if (ssh == null) return;
		// Refitted every frame so a resized screen stays covered.
		overlay.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		Color color = overlay.color;
		color.a = Mathf.SmoothStep(startAlpha, endAlpha, ssh.GetPercentage());
		overlay.color = color;
		// Only hiding switches the object off; after showing it stays black.
		if (ssh.IsDone() && state == BigBlackScreenOverlayState.HidingOverlay) {
			ssh = null;
			gameObject.SetActive(false);
		}
	}
}
