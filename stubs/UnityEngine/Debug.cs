// Stand-in for Unity's Debug: Log writes to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object _message)
		{
			System.Console.WriteLine(_message);
		}
	}
}
