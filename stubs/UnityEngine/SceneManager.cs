// Stand-in for Unity's SceneManager: a scene of the host's table loads at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string _sceneName)
		{
			Engine.RequestLoad(_sceneName);
		}
	}
}
