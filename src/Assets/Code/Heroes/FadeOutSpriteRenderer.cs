/*
 * Start reads the sprite's alpha and starts a timer of duration seconds. Each Update smooth-steps
 * the alpha from there to 0; when done, it deactivates the object, restores the alpha and removes
 * the component.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeOutSpriteRenderer : MonoBehaviour {
	public float duration;
	public SmoothStepHelper ssh;
	public float startAlpha;

	public virtual void Start() {
		ssh=SmoothStepHelper.CreateWithDuration(duration);
		SpriteRenderer s=GetComponent<SpriteRenderer>();
		if (s) startAlpha=s.color.a;
	}

	public virtual void Update() {
		SpriteRenderer s=GetComponent<SpriteRenderer>();
		if (!s) {
			Destroy(this);
			return;
		}
		Color c=s.color;
		c.a=Mathf.SmoothStep(startAlpha,0,ssh.GetPercentage());
		s.color=c;
		if (ssh.IsDone()) {
			gameObject.SetActive(false);
			c.a=startAlpha;
			s.color=c;
			Destroy(this);
		}
	}
}
