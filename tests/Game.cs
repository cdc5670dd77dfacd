// Starts the game as the console program does, on a fresh engine, seeded random numbers and empty
// settings, and runs its frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Errors and the engine are shared by all tests, which is why parallel runs are turned off for the
/// assembly.
/// </summary>
public static class Game
{
	public static readonly List<string> Errors = new List<string>();

	static Game()
	{
		Scenes.Register();
		// Only errors and exceptions are kept, and each test ends by asserting the list is empty.
		Debug.logged += (type, message) => {
			if (type == LogType.Exception || type == LogType.Error)
				Errors.Add(message);
		};
	}

	// Loads scene 0 and runs a second of frames, in which the home room is built.
	public static Hero Start(int seed = 1)
	{
		EngineHost.Reset();
		Errors.Clear();
		UnityEngine.Random.InitState(seed);
		// A new folder on every start, so data one test saves never reaches the next.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tallowmere-tests", Guid.NewGuid().ToString());
		EngineHost.LoadScene(0);
		Frames(60);
		return Hero.GetHero();
	}

	/// <summary>
	/// Each step is 1/60 s, so 60 frames make a second. The keys stay down for the whole run and
	/// are released after it.
	/// </summary>
	public static void Frames(int count, params KeyCode[] keys)
	{
		foreach (KeyCode k in keys)
			Input.SetKey(k, true);
		for (int i = 0; i < count; i++)
			EngineHost.Step(1f / 60f);
		foreach (KeyCode k in keys)
			Input.SetKey(k, false);
	}

	// A pad button pressed for one frame, then released for one.
	public static void PadPress(InControl.InputDevice pad, InControl.InputControlType control)
	{
		pad.SetControl(control, 1);
		Frames(1);
		pad.SetControl(control, 0);
		Frames(1);
	}

	public static List<string> LogLines(Hero hero)
	{
		return hero.ui.combatLog.events.ConvertAll(e => e.description);
	}
}
