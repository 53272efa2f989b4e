// Stand-in for Unity's SpriteRenderer: sprite and size are recorded, nothing is drawn.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public Vector2 size { get; set; }
	}
}
