// Stand-in for Unity's Input: a key is down during the frame after Engine.PressKey.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKeyDown(KeyCode _key)
		{
			return Engine.downKeys.Contains(_key);
		}
	}
}
