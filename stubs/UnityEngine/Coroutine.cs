// Stand-in for Unity's Coroutine: a running IEnumerator of a MonoBehaviour, stepped by Engine.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int steppedAt;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal bool done;

		internal Coroutine()
		{
		}
	}
}
