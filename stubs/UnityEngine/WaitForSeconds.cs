// Stand-in for Unity's WaitForSeconds: a coroutine yielding it resumes once Time.time has passed.
namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float _seconds)
		{
			seconds = _seconds;
		}
	}
}
