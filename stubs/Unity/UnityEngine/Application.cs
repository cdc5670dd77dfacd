// Stand-in for UnityEngine (Unity engine): Application (platform, data folder, quit) and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
	// Unity's values for the platforms named here.
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	// Scene loading (LoadLevel) lives in another part of this class.
	public static partial class Application
	{
		static string dataPath;

		// Host side, not Unity: set by Quit(); the host stops running frames when it sees it.
		public static bool quitRequested;

		// Where PlayerPrefs and saves go. Settable (host and tests). Default: the folder named by
		// the environment variable TALLOWMERE_DATA, else "tallowmere-data" in the user's local
		// application data folder (or the temp folder when there is none).
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = DefaultDataPath();
				return dataPath;
			}
			set { dataPath = value; }
		}

		static string DefaultDataPath()
		{
			string fromEnvironment = Environment.GetEnvironmentVariable("TALLOWMERE_DATA");
			if (!string.IsNullOrEmpty(fromEnvironment))
				return fromEnvironment;
			string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if (string.IsNullOrEmpty(root))
				root = Path.GetTempPath();
			return Path.Combine(root, "tallowmere-data");
		}

		// The platform the game believes it runs on. Settable by the host; a desktop player by default.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor; }
		}

		// Asks the host to stop (sets quitRequested).
		public static void Quit()
		{
			quitRequested = true;
		}
	}
}
