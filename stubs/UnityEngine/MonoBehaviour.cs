// Stand-in for Unity's MonoBehaviour: Awake, Start and Update are found by name (see Engine) and
// coroutines are run by Engine's frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			return Engine.StartCoroutine(this, _routine);
		}

		public void StopCoroutine(IEnumerator _routine)
		{
			foreach (Coroutine _coroutine in Engine.coroutines)
			{
				if (_coroutine.owner == this && _coroutine.routine == _routine)
				{
					_coroutine.done = true;
				}
			}
		}
	}
}
