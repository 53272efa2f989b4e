// Stand-in for Unity's RectTransform: a Transform with an anchoredPosition (recorded only).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition { get; set; }
	}
}
