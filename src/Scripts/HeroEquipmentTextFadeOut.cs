/*
 * Fades the GUITexts on this object and its active children from their captured alphas to zero
 * over 1.5 seconds of game time, then deactivates the object and restores the alphas so a later
 * showing starts visible. FadeOut must run first, since it fills texts, startAlphas and ssh for
 * Update.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroEquipmentTextFadeOut : MonoBehaviour {
	public SmoothStepHelper ssh;
	public GUIText[] texts;
	public float[] startAlphas;

	public virtual void FadeOut() {
		texts = Array.ConvertAll(GetComponentsInChildren(typeof(GUIText)), c => (GUIText)c);
		startAlphas = new float[texts.Length];
		for (int i = 0; i < texts.Length; i++) startAlphas[i] = texts[i].color.a;
		ssh = SmoothStepHelper.CreateWithDuration(1.5f);
		enabled = true;
	}

	public virtual void StopFading() {
		RestoreAlphas();
		ssh = null;
		enabled = false;
	}

	public virtual void Update() {
		if (ssh == null) {
			enabled = false;
			return;
		}
		for (int i = 0; i < texts.Length; i++) {
			Color c = texts[i].color;
			// Example: start alpha 0.8 at percentage 0.5 gives SmoothStep(0.8, 0, 0.5) = 0.4.
			c.a = Mathf.SmoothStep(startAlphas[i], 0, ssh.GetPercentage());
			texts[i].color = c;
		}
		if (ssh.IsDone()) {
			gameObject.SetActive(false);
			StopFading();
		}
	}

	void RestoreAlphas() {
		if (texts == null) return;
		for (int i = 0; i < texts.Length; i++) {
			if (!texts[i]) continue;
			Color c = texts[i].color;
			c.a = startAlphas[i];
			texts[i].color = c;
		}
	}
}
