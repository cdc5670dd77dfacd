/*
 * ApplyToGameObject adds or reuses the component and calls Begin, which saves the alpha of every
 * GUIText and GUITexture under the text and the background. Update then eases them all to zero
 * over duration seconds through a SmoothStepHelper. Finish hides both objects and puts the saved
 * alphas back, so the next showing starts fully visible.
 */
using UnityEngine;

// Fades out a HUD text (and the collectables-instruction background behind it), then hides
// them and restores their colours. Added to the text's GameObject by ApplyToGameObject.
[System.Serializable]
public class FadeOutTextAndBackground : MonoBehaviour {
	/// <summary>
	/// Read in Begin, so a change affects only fades started afterwards.
	/// </summary>
	public static float duration = 1f;

	public GameObject requester;
	public GameObject background;
	public SmoothStepHelper ssh;
	public Component[] guiElements;
	public float[] startAlphas;

	public static void ApplyToGameObject(GameObject target, GameObject requester) {
		FadeOutTextAndBackground fade = (FadeOutTextAndBackground)target.GetComponent(typeof(FadeOutTextAndBackground));
		// A fade already running on this object (ssh set) is left alone rather than restarted.
		if (!fade) fade = (FadeOutTextAndBackground)target.AddComponent(typeof(FadeOutTextAndBackground));
		else if (fade.ssh != null) return;
		fade.requester = requester;
		Hero hero = Hero.GetHero();
		if (hero && hero.ui.heroCollectablesInstructions) fade.background = hero.ui.heroCollectablesInstructions.gameObject;
		fade.Begin();
	}

	public virtual void Begin() {
		System.Collections.Generic.List<Component> elements = new System.Collections.Generic.List<Component>();
		elements.AddRange(gameObject.GetComponentsInChildren(typeof(GUIElement)));
		// The background is skipped when it is the text's own object, so no element is collected
		// twice.
		if (background && background != gameObject) elements.AddRange(background.GetComponentsInChildren(typeof(GUIElement)));
		guiElements = elements.ToArray();
		startAlphas = new float[guiElements.Length];
		for (int i = 0; i < guiElements.Length; i++) startAlphas[i] = GetAlpha(guiElements[i]);
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		enabled = true;
	}

	public virtual void Update() {
		if (ssh == null) return;
		// the NPC that asked for the fade is gone: finish at once
		bool finishNow = !requester || !requester.activeInHierarchy;
		// A percentage of 1 makes SmoothStep give 0 at once, so an abandoned fade ends this frame.
		float percentage = finishNow ? 1f : ssh.GetPercentage();
		for (int i = 0; i < guiElements.Length; i++) {
			if (guiElements[i]) SetAlpha(guiElements[i], Mathf.SmoothStep(startAlphas[i], 0f, percentage));
		}
		if (finishNow || ssh.IsDone()) Finish();
	}

	public virtual void Finish() {
		ssh = null;
		if (background) background.SetActive(false);
		// Alphas are restored only after hiding, so the reset never shows on screen.
		gameObject.SetActive(false);
		for (int i = 0; i < guiElements.Length; i++) {
			if (guiElements[i]) SetAlpha(guiElements[i], startAlphas[i]);
		}
	}

	public virtual float GetAlpha(Component element) {
		if (element is GUIText) return ((GUIText)element).color.a;
		if (element is GUITexture) return ((GUITexture)element).color.a;
		// Any other element type counts as fully opaque, and SetAlpha leaves it unchanged.
		return 1f;
	}

	public virtual void SetAlpha(Component element, float alpha) {
		if (element is GUIText) {
			GUIText t = (GUIText)element;
			Color c = t.color;
			c.a = alpha;
			t.color = c;
		}
		else if (element is GUITexture) {
			GUITexture t = (GUITexture)element;
			Color c = t.color;
			c.a = alpha;
			t.color = c;
		}
	}
}
