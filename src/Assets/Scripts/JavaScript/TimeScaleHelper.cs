using System;
using UnityEngine;

public static class TimeScaleHelper
{
	// Sets Time.timeScale; the Double Speed challenge runs the whole game twice as fast.
	public static void SetTimeScale(float newTimeScale)
	{
		float multiplier = 1;
		ChallengeManager challengeManager = ChallengeManager.Get();
		if (challengeManager != null && challengeManager.currentChallenge != null && challengeManager.currentChallenge.type == ChallengeType.DoubleSpeedChallenge)
		{
			multiplier = 2;
		}
		Time.timeScale = newTimeScale * multiplier;
	}
}
