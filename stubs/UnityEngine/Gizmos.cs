// Stand-in for Unity's Gizmos: draws nothing.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 _from, Vector3 _to)
		{
		}

		public static void DrawWireSphere(Vector3 _center, float _radius)
		{
		}

		public static void DrawWireCube(Vector3 _center, Vector3 _size)
		{
		}
	}
}
