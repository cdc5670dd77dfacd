// Stand-in for UnityEngine (Unity engine): Time, the game clock advanced by the host's frame loop.

namespace UnityEngine
{
	// All times are simulated: they move only when the host calls Advance(), so a test that runs
	// 60 frames of 1/60 s sees exactly one second pass, however fast it really runs.
	public static class Time
	{
		static float scaledTime;
		static float scaledDeltaTime;
		static float realTime;
		static float realDeltaTime;
		static float fixedStepTime;
		static float scale = 1f;
		static int frames;
		static bool fixedStep;

		// Game time of this frame's start (scaled).
		public static float time { get { return fixedStep ? fixedStepTime : scaledTime; } }

		// Length of this frame in game time (realSeconds * timeScale); during a fixed step, fixedDeltaTime.
		public static float deltaTime { get { return fixedStep ? fixedDeltaTime : scaledDeltaTime; } }

		public static float unscaledTime { get { return realTime; } }
		public static float unscaledDeltaTime { get { return realDeltaTime; } }

		// Real seconds since start (the sum of the frame lengths given to Advance).
		public static float realtimeSinceStartup { get { return realTime; } }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		// Game time of the last fixed step.
		public static float fixedTime { get { return fixedStepTime; } }

		public static bool inFixedTimeStep { get { return fixedStep; } }

		// Game time since the current scene was loaded.
		public static float timeSinceLevelLoad { get { return time - timeSinceLevelLoadStart; } }

		public static int frameCount { get { return frames; } }

		public static float timeScale
		{
			get { return scale; }
			set
			{
				// Out of range (Unity allows 0..100): ignored, as Unity does.
				if (value >= 0f && value <= 100f)
					scale = value;
			}
		}

		// Host side, not Unity: starts the next frame, realSeconds long. deltaTime becomes
		// realSeconds * timeScale, time grows by it, the unscaled clocks by realSeconds, and
		// frameCount by one.
		public static void Advance(float realSeconds)
		{
			if (realSeconds < 0f)
				realSeconds = 0f;
			realDeltaTime = realSeconds;
			realTime += realSeconds;
			scaledDeltaTime = realSeconds * scale;
			scaledTime += scaledDeltaTime;
			frames++;
		}

		// Host side, not Unity: starts the next fixed step if one is due (fixedTime +
		// fixedDeltaTime has not passed time yet) and returns true; the loop calls FixedUpdate
		// while this returns true, then EndFixedStep(). Inside a step time is fixedTime and
		// deltaTime is fixedDeltaTime, as in Unity.
		public static bool NextFixedStep()
		{
			if (fixedDeltaTime <= 0f || fixedStepTime + fixedDeltaTime > scaledTime + 1E-06f)
			{
				fixedStep = false;
				return false;
			}
			fixedStepTime += fixedDeltaTime;
			fixedStep = true;
			return true;
		}

		// Host side, not Unity: leaves the fixed step (time and deltaTime are the frame's again).
		public static void EndFixedStep()
		{
			fixedStep = false;
		}

		// Host side, not Unity: a scene was loaded now (timeSinceLevelLoad starts again from 0).
		public static void ResetForNewScene()
		{
			timeSinceLevelLoadStart = scaledTime;
		}

		// Host side, not Unity: game time at which the current scene was loaded.
		public static float timeSinceLevelLoadStart { get; set; }

		// Host side, not Unity: back to the start state (all clocks 0, timeScale 1,
		// fixedDeltaTime 0.02); for tests that start over in the same process.
		public static void Reset()
		{
			scaledTime = 0f;
			scaledDeltaTime = 0f;
			realTime = 0f;
			realDeltaTime = 0f;
			fixedStepTime = 0f;
			timeSinceLevelLoadStart = 0f;
			scale = 1f;
			frames = 0;
			fixedStep = false;
			fixedDeltaTime = 0.02f;
		}
	}
}
