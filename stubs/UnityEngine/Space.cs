// Stand-in for Unity's Space: the space Transform.Translate moves in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
