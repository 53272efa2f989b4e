// Stand-in for Unity's Mathf.
namespace UnityEngine
{
	public static class Mathf
	{
		public static int Abs(int _value)
		{
			return System.Math.Abs(_value);
		}

		public static float Abs(float _value)
		{
			return System.Math.Abs(_value);
		}
	}
}
