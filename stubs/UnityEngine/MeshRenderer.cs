// Stand-in for Unity's MeshRenderer: the material is recorded, nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Component
	{
		public Material material { get; set; }
	}
}
