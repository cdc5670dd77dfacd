using UnityEngine;

// Times an eased transition: how far through its duration it is, in game time.
public class SmoothStepHelper
{
	public float startTime;
	public float endTime;

	public static SmoothStepHelper CreateWithDuration(float duration)
	{
		SmoothStepHelper ssh = new SmoothStepHelper();
		ssh.Begin(duration);
		return ssh;
	}

	public virtual float Now()
	{
		return Time.time;
	}

	public virtual void Begin(float duration)
	{
		startTime = Now();
		endTime = startTime + duration;
	}

	public virtual float GetPercentage()
	{
		if (endTime <= startTime) return 1;
		return Mathf.Clamp01((Now() - startTime) / (endTime - startTime));
	}

	public virtual bool IsDone()
	{
		return Now() >= endTime;
	}
}
