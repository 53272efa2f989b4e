// Stand-in for Unity's UI.Image: the sprite is recorded, nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite { get; set; }
	}
}
