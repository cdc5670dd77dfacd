// Stand-in for UnityEngine (Unity engine): Screen, Resolution and Cursor.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;

		public override string ToString()
		{
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}

	// The window the game draws into: 1280 x 720 windowed unless the host sets otherwise.
	public static class Screen
	{
		static Resolution[] available =
		{
			Make(800, 600), Make(1024, 768), Make(1280, 720), Make(1280, 800),
			Make(1366, 768), Make(1600, 900), Make(1920, 1080)
		};

		// Size in pixels. Settable by the host (not in Unity); SetResolution changes it too.
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;

		public static bool fullScreen { get; set; }

		// Screen modes the monitor offers, smallest first. Settable by the host (not in Unity).
		public static Resolution[] resolutions
		{
			get { return (Resolution[])available.Clone(); }
			set { available = value == null ? new Resolution[0] : (Resolution[])value.Clone(); }
		}

		public static Resolution currentResolution
		{
			get { return Make(width, height); }
		}

		public static void SetResolution(int newWidth, int newHeight, bool newFullScreen)
		{
			SetResolution(newWidth, newHeight, newFullScreen, 0);
		}

		public static void SetResolution(int newWidth, int newHeight, bool newFullScreen, int preferredRefreshRate)
		{
			if (newWidth > 0)
				width = newWidth;
			if (newHeight > 0)
				height = newHeight;
			fullScreen = newFullScreen;
		}

		static Resolution Make(int w, int h)
		{
			Resolution r = new Resolution();
			r.width = w;
			r.height = h;
			r.refreshRate = 60;
			return r;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
