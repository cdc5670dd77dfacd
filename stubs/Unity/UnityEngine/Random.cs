// Stand-in for UnityEngine (Unity engine): UnityEngine.Random, a seedable xorshift128 generator.
using System;

namespace UnityEngine
{
	// Unity's ranges: Range(int, int) excludes max, Range(float, float) includes both ends.
	// Seeded from the clock at start; InitState(seed) or seed = n makes the sequence repeatable.
	public static class Random
	{
		static uint s0, s1, s2, s3;
		static int lastSeed;

		static Random()
		{
			InitState(Environment.TickCount);
		}

		public static void InitState(int seed)
		{
			lastSeed = seed;
			// Spread the seed over the four state words (never all zero).
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
			if ((s0 | s1 | s2 | s3) == 0u)
				s3 = 1u;
		}

		// Unity's older seeding API: setting it reseeds, reading gives the last seed.
		public static int seed
		{
			get { return lastSeed; }
			set { InitState(value); }
		}

		static uint NextUInt()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1;
			s1 = s2;
			s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (NextUInt() & 0x7FFFFFu) / 8388607f; }
		}

		// min..max, both ends included.
		public static float Range(float min, float max)
		{
			float t = value;
			return min + (max - min) * t;
		}

		// min..max-1 (max excluded); min when min == max; when min > max, values in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			if (min < max)
				return (int)(min + (long)(NextUInt() % (uint)((long)max - min)));
			return (int)(min - (long)(NextUInt() % (uint)((long)min - max)));
		}
	}
}
