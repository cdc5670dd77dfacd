using UnityEngine;

public class SmoothStepHelper
{
	public float startTime;
	public float endTime;

	public static SmoothStepHelper CreateWithDuration(float duration)
	{
		SmoothStepHelper ssh = new SmoothStepHelper();
		ssh.startTime = Time.time;
		ssh.endTime = Time.time + duration;
		return ssh;
	}

	public virtual float GetPercentage()
	{
		if (endTime <= startTime) return 1;
		return Mathf.Clamp01((Time.time - startTime) / (endTime - startTime));
	}

	public virtual bool IsDone()
	{
		return Time.time >= endTime;
	}
}
