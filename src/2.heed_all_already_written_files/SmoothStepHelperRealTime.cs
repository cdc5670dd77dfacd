using UnityEngine;

public class SmoothStepHelperRealTime
{
	public float startTime;
	public float endTime;

	public static SmoothStepHelperRealTime CreateWithDuration(float duration)
	{
		SmoothStepHelperRealTime ssh = new SmoothStepHelperRealTime();
		ssh.startTime = Time.realtimeSinceStartup;
		ssh.endTime = Time.realtimeSinceStartup + duration;
		return ssh;
	}

	public virtual float GetPercentage()
	{
		if (endTime <= startTime) return 1;
		return Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / (endTime - startTime));
	}

	public virtual bool IsDone()
	{
		return Time.realtimeSinceStartup >= endTime;
	}
}
