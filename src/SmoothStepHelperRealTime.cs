using UnityEngine;

// A SmoothStepHelper in real time, so it runs while the game is paused (timeScale 0).
public class SmoothStepHelperRealTime : SmoothStepHelper
{
	/// <summary>
	/// Hides the base factory so the helper it returns times itself with the real-time Now below.
	/// </summary>
	public static new SmoothStepHelperRealTime CreateWithDuration(float duration)
	{
		SmoothStepHelperRealTime ssh = new SmoothStepHelperRealTime();
		ssh.Begin(duration);
		return ssh;
	}

	public override float Now()
	{
		return Time.realtimeSinceStartup;
	}
}
