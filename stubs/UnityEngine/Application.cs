// Stand-in for Unity's Application: the save folder (set by the host) and levels by their index
// in the host's scene table.
namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; set; } = ".";

		public static int loadedLevel
		{
			get { return Engine.SceneIndex(Engine.CurrentScene); }
		}

		// Loads at the end of the frame.
		public static void LoadLevel(int _index)
		{
			Engine.RequestLoad(_index);
		}
	}
}
