/*
 * Mirrors an object horizontally by easing localScale.x to the opposite sign over 0.1 seconds
 * while keeping its magnitude. Each request goes through StartFlip, which records start and target
 * and enables the component. Update then eases each frame and disables itself when done.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectIsFlipping : MonoBehaviour {
	public SmoothStepHelper ssh;
	public float startScaleX;
	public float targetScaleX;

	public virtual void FlipToNegative() {
		// While a flip is running, the magnitude comes from the target rather than the mid-ease
		// scale, which may be near zero.
		StartFlip(-Mathf.Abs(ssh!=null && enabled ? targetScaleX : transform.localScale.x));
	}

	public virtual void FlipToPositive() {
		StartFlip(Mathf.Abs(ssh!=null && enabled ? targetScaleX : transform.localScale.x));
	}

	public virtual void FlipTowardsX(float x) {
		if (x<transform.position.x) FlipToNegative();
		else FlipToPositive();
	}

	void StartFlip(float newScaleX) {
		// Skipped if already at that scale or already heading there, so repeated calls don't
		// restart the ease.
		if (transform.localScale.x==newScaleX || (ssh!=null && enabled && targetScaleX==newScaleX)) return;
		startScaleX=transform.localScale.x;
		targetScaleX=newScaleX;
		ssh=SmoothStepHelper.CreateWithDuration(0.1f);
		enabled=true;
	}

	public virtual void Update() {
		if (ssh==null) {
			enabled=false;
			return;
		}
		Vector3 s=transform.localScale;
		s.x=Mathf.SmoothStep(startScaleX,targetScaleX,ssh.GetPercentage());
		if (ssh.IsDone()) {
			s.x=targetScaleX;
			enabled=false;
		}
		transform.localScale=s;
	}
}
