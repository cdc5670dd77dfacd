using System;
using UnityEngine;

[Serializable]
public class DamageIndicator : MonoBehaviour {
	public SmoothStepHelper ssh;

	public virtual void Indicate() {
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		enabled = true;
	}

	public virtual void Update() {
		GUITexture indicator = GetComponent<GUITexture>();
		if (ssh == null || !indicator) {
			enabled = false;
			return;
		}
		Color c = indicator.color;
		c.a = Mathf.SmoothStep(0.5f, 0, ssh.GetPercentage());
		indicator.color = c;
		if (ssh.IsDone()) {
			ssh = null;
			enabled = false;
		}
	}
}
