// Stand-in for Unity's RemoteSettings: no remote values here, so every int is 0.
namespace UnityEngine
{
	public static class RemoteSettings
	{
		public static int GetInt(string _key)
		{
			return 0;
		}
	}
}
