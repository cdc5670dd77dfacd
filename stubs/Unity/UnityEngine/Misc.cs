// Stand-in for UnityEngine (Unity engine): AudioListener (global volume), QualitySettings and LayerMask.
using System;

namespace UnityEngine
{
	// Only the listener's global settings; nothing is heard here.
	public static partial class AudioListener
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public static class QualitySettings
	{
		// Multisample count: 0, 2, 4 or 8 (other values become the nearest lower one).
		static int antiAliasingSamples;

		public static int antiAliasing
		{
			get { return antiAliasingSamples; }
			set
			{
				if (value >= 8) antiAliasingSamples = 8;
				else if (value >= 4) antiAliasingSamples = 4;
				else if (value >= 2) antiAliasingSamples = 2;
				else antiAliasingSamples = 0;
			}
		}
	}

	// A set of layers as a bit mask (bit n = layer n); converts to and from int.
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] layerNames = BuiltInNames();

		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		// The layer number of a named layer, -1 when there is none.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			for (int i = 0; i < layerNames.Length; i++)
				if (layerNames[i] == layerName)
					return i;
			return -1;
		}

		// The name of layer (0..31), "" when it has none.
		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= layerNames.Length)
				return "";
			return layerNames[layer] ?? "";
		}

		// The mask of the named layers (unknown names are skipped).
		public static int GetMask(params string[] names)
		{
			if (names == null)
				throw new ArgumentNullException("names");
			int mask = 0;
			foreach (string n in names)
			{
				int layer = NameToLayer(n);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}

		// Host side, not Unity: names a layer, as the project's tag manager would.
		public static void SetLayerName(int layer, string layerName)
		{
			if (layer < 0 || layer >= layerNames.Length)
				throw new ArgumentOutOfRangeException("layer");
			layerNames[layer] = layerName ?? "";
		}

		static string[] BuiltInNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++)
				names[i] = "";
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}
	}
}
