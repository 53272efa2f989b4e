// Stand-in for Unity's UI.Text: text and fontSize are recorded, nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}
}
