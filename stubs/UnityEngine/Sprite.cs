// Stand-in for Unity's Sprite: a named placeholder.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
