// Stand-in for Unity's Time: frames of 1/30 s; time is counted from frames so it does not drift.
namespace UnityEngine
{
	public static class Time
	{
		public static float time
		{
			get { return Engine.frameCount / 30f; }
		}

		public static float deltaTime
		{
			get { return 1f / 30f; }
		}
	}
}
