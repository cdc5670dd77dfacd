using System;
using UnityEngine;

// A screen texture that shows at half alpha and fades out: the blood overlay, the damage indicator and the
// collectable icons' glow.
[Serializable]
public class GUITextureFlash : MonoBehaviour {
	public SmoothStepHelper ssh;

	public virtual void Flash(float duration) {
		ssh=SmoothStepHelper.CreateWithDuration(duration);
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		enabled=true;
	}

	public virtual void Update() {
		GUITexture texture=GetComponent<GUITexture>();
		if (ssh==null || !texture) {
			enabled=false;
			return;
		}
		Color c=texture.color;
		c.a=Mathf.SmoothStep(0.5f,0,ssh.GetPercentage());
		texture.color=c;
		if (ssh.IsDone()) {
			ssh=null;
			enabled=false;
		}
	}
}
