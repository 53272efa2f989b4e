// Stand-in for Unity's KeyCode: the keys the host can press (Unity's values).
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97,
		B = 98,
		RightArrow = 275,
		LeftArrow = 276
	}
}
