using System;
using UnityEngine;

[Serializable]
public class IconGlow : MonoBehaviour {
	public SmoothStepHelper ssh;

	public virtual void Execute() {
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		enabled = true;
	}

	public virtual void Update() {
		GUITexture glow = GetComponent<GUITexture>();
		if (ssh == null || !glow) {
			enabled = false;
			return;
		}
		Color c = glow.color;
		c.a = Mathf.SmoothStep(0.5f, 0, ssh.GetPercentage());
		glow.color = c;
		if (ssh.IsDone()) {
			ssh = null;
			enabled = false;
		}
	}
}
