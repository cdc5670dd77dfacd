using System;
using UnityEngine;

[Serializable]
public class BloodOverlay : MonoBehaviour {
	public SmoothStepHelper ssh;

	public virtual void Enable() {
		ssh=SmoothStepHelper.CreateWithDuration(1f);
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		enabled=true;
	}

	public virtual void Update() {
		GUITexture overlay=GetComponent<GUITexture>();
		if (ssh==null || !overlay) {
			enabled=false;
			return;
		}
		Color c=overlay.color;
		c.a=Mathf.SmoothStep(0.5f,0,ssh.GetPercentage());
		overlay.color=c;
		if (ssh.IsDone()) {
			ssh=null;
			enabled=false;
		}
	}
}
