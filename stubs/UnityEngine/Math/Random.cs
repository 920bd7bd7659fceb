// Stand-in for UnityEngine's Random (engine not available here): only the members the game calls.
namespace UnityEngine
{
	/// <summary>Seedable pseudo-random numbers (xorshift128); the same seed gives the same run.</summary>
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random()
		{
			InitState(0);
		}

		/// <summary>Restarts the sequence from the seed.</summary>
		public static void InitState(int seed)
		{
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value => (Next() & 0x7FFFFFu) / (float)0x7FFFFF;

		/// <summary>A float between min and max, both included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>An int from min (included) towards max (excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + Next() % (uint)(max - min));
			if (min > max) return (int)(min - Next() % (uint)(min - max));
			return min;
		}
	}
}
