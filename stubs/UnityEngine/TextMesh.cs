// Stand-in for Unity's TextMesh: text and characterSize are recorded, nothing is drawn.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public float characterSize { get; set; } = 1f;
	}
}
