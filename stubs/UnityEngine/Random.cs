// Stand-in for Unity's Random, on System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int _seed)
		{
			generator = new System.Random(_seed);
		}

		// In [0, 1).
		public static float value
		{
			// Unity's value can also be exactly 1; this one never reaches 1.
			get { return generator.Next(1 << 24) / (float)(1 << 24); }
		}

		public static float Range(float _min, float _max)
		{
			return _min + value * (_max - _min);
		}

		// The max is excluded.
		public static int Range(int _min, int _max)
		{
			return _max <= _min ? _min : generator.Next(_min, _max);
		}
	}
}
