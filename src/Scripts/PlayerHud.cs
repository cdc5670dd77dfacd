/*
 * Shows a damage glow that fades from half opacity to clear over half a second.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHud : MonoBehaviour {
	public PlayerHudIsShaking isShaking;
	public HeroEquipmentText itemPopUp;
	public GUITexture damageGlow;
	public SmoothStepHelper ssh;

	public virtual void ShowDamageGlow() {
		if (!damageGlow) return;
		// A new helper restarts the fade, so repeated hits reset it rather than stacking.
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		if (!damageGlow.gameObject.activeSelf) damageGlow.gameObject.SetActive(true);
	}

	public virtual void Update() {
		if (ssh == null || !damageGlow) return;
		Color c = damageGlow.color;
		c.a = Mathf.SmoothStep(0.5f, 0, ssh.GetPercentage());
		damageGlow.color = c;
		if (ssh.IsDone()) ssh = null;
	}
}
